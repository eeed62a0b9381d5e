/*
 * Fetches url once on start and shows the response text in guiText1, or a single space if the
 * request reports an error.
 */
using UnityEngine;
using System.Collections;

public class Webtext : MonoBehaviour {
	
	public string url;
	public SpriteText guiText1;
	
	IEnumerator Start(){
		WWW guiwww = new WWW (url);
		yield return guiwww;
		
		if (guiwww.error == null){
			guiText1.Text=guiwww.text;
		} else{
			guiText1.Text=" ";
		}
	}
	
	void Update (){
	
	}
}
