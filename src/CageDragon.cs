/*
 * Unlocks a secret when a collider tagged "bomb" enters this trigger. The saved flag is set at
 * once. Two seconds later a coroutine writes the unlock message, spawns a copy of the text object
 * at the cage and plays the cage's "Free" animation. Each bomb that enters starts another
 * coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class CageDragon : MonoBehaviour {
	
	public PackedSprite CageSprite;
	
	public GameObject UnlockText;
	SpriteText UnlockSpriteText;
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnTriggerEnter(Collider colliderObject) {
	
		if(colliderObject.tag.CompareTo("bomb")==0)
		{
			StartCoroutine(Wait());
			PlayerPrefs.SetInt("SecretDragon", 1);
		}
		
	}
	
	IEnumerator<WaitForSeconds> Wait()
	{
		yield return new WaitForSeconds(2.0f);
		
		// The message is written onto the referenced object itself, so the instantiated copy
		// carries it.
		UnlockSpriteText = (SpriteText)UnlockText.GetComponent(typeof(SpriteText));
		UnlockSpriteText.text = "You unlocked the Dragon";
		Instantiate(UnlockText, new Vector3(transform.position.x,transform.position.y,-2),transform.rotation);
		
		CageSprite.PlayAnim("Free");
	}
	
}
