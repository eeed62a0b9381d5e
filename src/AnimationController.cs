/*
 * Plays the player's sprite animations on one of several PackedSprite bodies, which Start picks
 * from the stored "Character" preference. The movement methods record the requested animation in
 * mystate and call PlayAnim only when it changes. Once mystate is Death, they call Death again
 * instead. Hit runs a coroutine that keeps the hit flag set for a given time, and while it is set
 * Update blinks the body red. Update also keeps the body placed under this object every frame.
 */
using UnityEngine;
using System.Collections;

public class AnimationController : MonoBehaviour {
	
	public PackedSprite SpriteBody;
	public PackedSprite MagicianSpriteBody;
	public PackedSprite MajorSpriteBody;
	public PackedSprite HunterSpriteBody;
	public PackedSprite DragonSpriteBody;
	public PackedSprite KingSpriteBody;
	public float hangTimeUntilFallingAnimation = 0.05f;

	private bool jumping;
	/// <summary>
	/// Current animation; a request that matches it does not call PlayAnim again.
	/// </summary>
	public GameEnums.PlayerAnimEnum mystate;
	public Transform SpriteTransform ;
	/// <summary>
	/// Length of the red half of each blink. HitPlayer sets ResetPoint to twice this, so one cycle
	/// is 0.1 s red and then 0.1 s normal.
	/// </summary>
	private float WaitTime = 0.1f;
	private Color thisColor;
	private	float timer;
	private float ResetPoint;
	private WeaponSelected myWeapon;
	private bool hit = false;
	
	
	void Start(){
		
		// Original color, captured once and written back to SpriteBody when a blink phase or the
		// whole hit ends.
		thisColor = SpriteTransform.renderer.material.color;
		myWeapon = (WeaponSelected) gameObject.GetComponentInChildren(typeof(WeaponSelected));
		
		// A value of 1 keeps the Magician body, while 2, 3, 4 and 6 hide it and show another body.
		// Any other value, including the 0 GetInt returns for a missing key, keeps the body
		// assigned in the inspector.
		if(PlayerPrefs.GetInt("Character")==1){
			SpriteBody = MagicianSpriteBody;
		}
		else if(PlayerPrefs.GetInt("Character")==2){
			MagicianSpriteBody.renderer.enabled = false;
			MajorSpriteBody.renderer.enabled = true;
			SpriteBody = MajorSpriteBody;
		}
		else if(PlayerPrefs.GetInt("Character")==3){
			MagicianSpriteBody.renderer.enabled = false;
			HunterSpriteBody.renderer.enabled = true;
			SpriteBody = HunterSpriteBody;
		}
		else if(PlayerPrefs.GetInt("Character")==4){
			MagicianSpriteBody.renderer.enabled = false;
			DragonSpriteBody.renderer.enabled = true;
			SpriteBody = DragonSpriteBody;
		}
			else if(PlayerPrefs.GetInt("Character")==6){
			MagicianSpriteBody.renderer.enabled = false;
			KingSpriteBody.renderer.enabled = true;
			SpriteBody = KingSpriteBody;
		}
		
	
	}

	public void IdleAni(){
		if(mystate == GameEnums.PlayerAnimEnum.Death){

			Death();
			
		}else if(mystate != GameEnums.PlayerAnimEnum.Idle){
			mystate = GameEnums.PlayerAnimEnum.Idle;
			SpriteBody.PlayAnim(GameEnums.PlayerAnimEnum.Idle.ToString());	
		}
	}
	void Update(){
		
		if(hit == true){
			timer += Time.deltaTime;
			
			// Example: at timer 0.05 the body is red, at 0.15 it is normal, and past 0.2 the timer
			// wraps to 0. The timer is not cleared when the hit ends.
			if(timer < WaitTime)
				SpriteBody.renderer.material.color =Color.red;
			if(timer > WaitTime)
				SpriteBody.renderer.material.color = thisColor;
			if(timer > ResetPoint)
				timer = 0;		
		}
		// The body sits 2.85 below this object. On a ladder its z is one less than the object's,
		// otherwise one more.
		if(mystate == GameEnums.PlayerAnimEnum.Ladder)
		{
			Transform spriteTransform = SpriteBody.transform;
			spriteTransform.transform.position = new Vector3(transform.position.x,transform.position.y-2.85f, transform.position.z-1);
		}
		else
		{
			Transform spriteTransform = SpriteBody.transform;
		    spriteTransform.transform.position = new Vector3(transform.position.x,transform.position.y-2.85f, transform.position.z+1);
		}
	}

	/// <summary>
	/// 0 is right and 1 is left; any other value changes nothing.
	/// </summary>
	public void MoveAni(int Direction){
		if(mystate == GameEnums.PlayerAnimEnum.Death){
			Death();
			
		}else if( Direction == 0 && mystate != GameEnums.PlayerAnimEnum.RunR){
			mystate = GameEnums.PlayerAnimEnum.RunR;
			SpriteBody.PlayAnim(GameEnums.PlayerAnimEnum.RunR.ToString());	
			
		}else if(Direction == 1 && mystate != GameEnums.PlayerAnimEnum.RunL){
			mystate = GameEnums.PlayerAnimEnum.RunL;
			SpriteBody.PlayAnim(GameEnums.PlayerAnimEnum.RunL.ToString());
		}
	}
	
	public void LadderAni(){
		if(mystate == GameEnums.PlayerAnimEnum.Death){
			Death();
			
		}else if(mystate != GameEnums.PlayerAnimEnum.Ladder){
			mystate = GameEnums.PlayerAnimEnum.Ladder;
			SpriteBody.PlayAnim(GameEnums.PlayerAnimEnum.Ladder.ToString());	
		}
	}

	/// <summary>
	/// Direction 2 is a straight jump, 1 is left and 0 is right.
	/// </summary>
	public void JumpAni(int Direction){
		if(mystate == GameEnums.PlayerAnimEnum.Death){
			Death();
			
		}else if(mystate != GameEnums.PlayerAnimEnum.Jump && Direction == 2){
			mystate = GameEnums.PlayerAnimEnum.Jump;
			SpriteBody.PlayAnim(GameEnums.PlayerAnimEnum.Jump.ToString());	
			
		}else if(Direction == 1 && mystate != GameEnums.PlayerAnimEnum.JumpL){
			mystate = GameEnums.PlayerAnimEnum.JumpL;
			SpriteBody.PlayAnim(GameEnums.PlayerAnimEnum.JumpL.ToString());
			
		}else if(Direction == 0 && mystate != GameEnums.PlayerAnimEnum.JumpR){
			mystate = GameEnums.PlayerAnimEnum.JumpR;
			SpriteBody.PlayAnim(GameEnums.PlayerAnimEnum.JumpR.ToString());
		}
	}

	
	public void Death(){
		// This guard makes TotalDeaths rise only once per death, even though the movement methods
		// keep calling Death.
		if(mystate != GameEnums.PlayerAnimEnum.Death){
			int TotalDeaths = PlayerPrefs.GetInt("TotalDeaths");
			int NewDeaths = TotalDeaths+1;
			PlayerPrefs.SetInt("TotalDeaths",NewDeaths);
			mystate = GameEnums.PlayerAnimEnum.Death;
			SpriteBody.PlayAnim(GameEnums.PlayerAnimEnum.Death.ToString());
		}
	}


	public void Disapear(){
		SpriteBody.renderer.enabled = false;
		myWeapon.DisapearGun();
	}
	
	/// <summary>
	/// Repeated hits while already in Hit do not start another flash coroutine, and a hit leaves
	/// the death state be.
	/// </summary>
	public void Hit(float HitTime){

		if(mystate != GameEnums.PlayerAnimEnum.Hit && mystate != GameEnums.PlayerAnimEnum.Death){
			mystate = GameEnums.PlayerAnimEnum.Hit;
			hit = true;
			StartCoroutine(HitPlayer(HitTime));
		}
	}
	
	/// <summary>
	/// mystate stays Hit after this, so further Hit calls are ignored until another animation
	/// method changes it.
	/// </summary>
	IEnumerator HitPlayer(float _HitTime){
		ResetPoint = WaitTime*2;	
		
		yield return new WaitForSeconds(_HitTime);
		
		hit = false;
		SpriteBody.renderer.material.color = thisColor;
	}
	
	/// <summary>
	/// Leaves mystate unchanged, so a later IdleAni skips PlayAnim if mystate already reads Idle.
	/// </summary>
	public void SetBodyIdle(){
		SpriteBody.PlayAnim((GameEnums.PlayerAnimEnum.Idle).ToString());	
	}
	
	
	void DidLand () //needed!!
	{
	}
}
