/*
 * When activated, plays the sprite's "open" animation and destroys its own game object half a
 * second later; the playing flag makes any repeat activation do nothing.
 */
using UnityEngine;

public class DoorTriggerTarget : TriggerTarget {
	
	public bool open;
	public bool close;
	
	
	private PackedSprite thisSprite;
	private bool playing;
	public GameAudio MyGameAudio;
	
	Transform thisTransform;
	
	
	void Start(){
		playing = false;
		thisSprite = (PackedSprite)gameObject.GetComponent(typeof(PackedSprite));
		thisTransform = transform;
	}

	protected override void initValues(){}
	
	internal override void Activate() {
		if (!playing) {
			playing = true;
			thisSprite.PlayAnim("open");
			Destroy(gameObject, 0.5f);
		}
	}
}
