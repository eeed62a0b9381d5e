/*
 * Acts as an explosion body: on start it spawns the ExplosioAni sprite, and on collision it
 * applies effects to whatever it touched. Earth, DisWall and Rock targets are destroyed when the
 * matching flag is set. A SimpleEnemy is marked dead, each listed boss type loses 200 health with
 * its text and bar updated, and a Player takes a hit. It then removes its own collider and
 * destroys itself two seconds later.
 */
using UnityEngine;
using System.Collections;

public class Explosion : MonoBehaviour {
	
	public bool Rock;
	public bool Earth;
	public PackedSprite ExplosioAni;
	
	// Use this for initialization
	void Start(){
		Instantiate(ExplosioAni, transform.position, Quaternion.identity);
	}
	void OnCollisionEnter(Collision other) {
		
		
		if (other.gameObject.GetComponent(typeof(Earth)) != null && Earth == true){
			Earth Dest = (Earth)other.gameObject.GetComponent(typeof(Earth));
			Dest.Destroy();
		}
		if (other.gameObject.GetComponent(typeof(DisWall)) != null && Earth == true){
			DisWall Dest = (DisWall)other.gameObject.GetComponent(typeof(DisWall));
			Dest.Destroy();
			// Only the DisWall case also destroys the touched game object; Earth and Rock just
			// have their own Destroy method called.
			Destroy(other.gameObject);
		}
		if (other.gameObject.GetComponent(typeof(Rock)) != null && Rock == true){
			Rock Dest = (Rock)other.gameObject.GetComponent(typeof(Rock));
			Dest.Destroy();
		}
		// Comparing the GetComponent result with false uses UnityEngine.Object's implicit bool
		// conversion, so this branch runs when the component exists.
		if (other.gameObject.GetComponent(typeof(SimpleEnemy)) != false){
			SimpleEnemy enemyScript = (SimpleEnemy)other.gameObject.GetComponent(typeof(SimpleEnemy));
			enemyScript.Dead = true;
		}
		if (other.gameObject.GetComponent(typeof(BossScript)) != false){
			BossScript enemyScript = (BossScript)other.gameObject.GetComponent(typeof(BossScript));
			// Health is reduced first, then copied into a float before dividing, so the ratio
			// stays fractional even if Health and StartHealth are integers. With StartHealth 1000
			// and Health 800 after the hit, HealthValue becomes 0.8, which then drives the bar.
			enemyScript.Health -= 200;
			enemyScript.HealthWrite.Text = enemyScript.Health.ToString();
			float health = enemyScript.Health;
			enemyScript.HealthValue = health / enemyScript.StartHealth;
			enemyScript.HealthBar.Value = enemyScript.HealthValue;
		}
		if (other.gameObject.GetComponent(typeof(BossScriptNoMovement)) != false){
			BossScriptNoMovement enemyScript = (BossScriptNoMovement)other.gameObject.GetComponent(typeof(BossScriptNoMovement));
			// This boss type takes the 200 damage only while CanTakeDammage is true; otherwise its
			// health and display are left untouched.
			if (enemyScript.CanTakeDammage == true){
				enemyScript.Health -= 200;
				enemyScript.HealthWrite.Text = enemyScript.Health.ToString();
				float health = enemyScript.Health;
				enemyScript.HealthValue = health / enemyScript.StartHealth;
				enemyScript.HealthBar.Value = enemyScript.HealthValue;
			}
		}
		if (other.gameObject.GetComponent(typeof(BossScriptVersion02)) != false){
			BossScriptVersion02 enemyScript = (BossScriptVersion02)other.gameObject.GetComponent(typeof(BossScriptVersion02));
			enemyScript.Health -= 200;
			enemyScript.HealthWrite.Text = enemyScript.Health.ToString();
			float health = enemyScript.Health;
			enemyScript.HealthValue = health / enemyScript.StartHealth;
			enemyScript.HealthBar.Value = enemyScript.HealthValue;
		}
		if (other.gameObject.GetComponent(typeof(BossScriptVersion03)) != false){
			BossScriptVersion03 enemyScript = (BossScriptVersion03)other.gameObject.GetComponent(typeof(BossScriptVersion03));
			enemyScript.Health -= 200;
			enemyScript.HealthWrite.Text = enemyScript.Health.ToString();
			float health = enemyScript.Health;
			enemyScript.HealthValue = health / enemyScript.StartHealth;
			enemyScript.HealthBar.Value = enemyScript.HealthValue;
		}
		if (other.gameObject.GetComponent(typeof(BossScriptVersion04)) != false){
			BossScriptVersion04 enemyScript = (BossScriptVersion04)other.gameObject.GetComponent(typeof(BossScriptVersion04));
			enemyScript.Health -= 200;
			enemyScript.HealthWrite.Text = enemyScript.Health.ToString();
			float health = enemyScript.Health;
			enemyScript.HealthValue = health / enemyScript.StartHealth;
			enemyScript.HealthBar.Value = enemyScript.HealthValue;
		}
		if (other.gameObject.GetComponent(typeof(BossScriptVersion05)) != false){
			BossScriptVersion05 enemyScript = (BossScriptVersion05)other.gameObject.GetComponent(typeof(BossScriptVersion05));
			enemyScript.Health -= 200;
			enemyScript.HealthWrite.Text = enemyScript.Health.ToString();
			float health = enemyScript.Health;
			enemyScript.HealthValue = health / enemyScript.StartHealth;
			enemyScript.HealthBar.Value = enemyScript.HealthValue;
		}
		if (other.gameObject.GetComponent(typeof(ShootBoss)) != false){
			ShootBoss enemyScript = (ShootBoss)other.gameObject.GetComponent(typeof(ShootBoss));
			enemyScript.Health -= 200;
			enemyScript.HealthWrite.Text = enemyScript.Health.ToString();
			float health = enemyScript.Health;
			enemyScript.HealthValue = health / enemyScript.StartHealth;
			enemyScript.HealthBar.Value = enemyScript.HealthValue;
		}
		
		
		
		if (other.gameObject.GetComponent(typeof(Player)) != false){
			Player player = (Player)other.gameObject.GetComponent(typeof(Player));
				player.TakeHit();
		}
		// Removing the collider at once stops further collision callbacks while the coroutine
		// keeps the object alive for two more seconds before the final Destroy.
		Destroy (gameObject.collider);
		StartCoroutine(Wait());
	
	}
	
	IEnumerator Wait() {
        yield return new WaitForSeconds (2f);
		Destroy(gameObject);
    }
}
