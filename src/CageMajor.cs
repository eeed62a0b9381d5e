/*
 * Unlocks a secret when a collider tagged "bomb" enters this trigger. The "SecretMajor" preference
 * is stored right away. After two seconds a coroutine sets the unlock message, instantiates the
 * text at the cage with z fixed at -2 and plays "Free". Each bomb hit triggers it anew.
 */
using UnityEngine;
using System.Collections;

public class CageMajor : MonoBehaviour {
	
	public PackedSprite CageSprite;
	
	private ScoreController myScoreController;
	
	public GameObject UnlockText;
	private SpriteText UnlockSpriteText;
	
	// Use this for initialization
	void Start () {
		myScoreController = SpawnController.ThisSpawnController.ScoreControllerObject;
	}
	
	void OnTriggerEnter(Collider colliderObject) {
	
		if(colliderObject.tag.CompareTo("bomb")==0)
		{
			StartCoroutine(Wait());
			PlayerPrefs.SetInt("SecretMajor", 1);
		}
		
	}
	
	IEnumerator Wait()
	{
		yield return new WaitForSeconds(2.0f);
		
		UnlockSpriteText = (SpriteText)UnlockText.GetComponent(typeof(SpriteText));
		UnlockSpriteText.text = "You unlocked the Major";
		Instantiate(UnlockText, new Vector3(transform.position.x,transform.position.y,-2),transform.rotation);
		
		CageSprite.PlayAnim("Free");
	}
	
}
