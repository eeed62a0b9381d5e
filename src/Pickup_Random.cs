/*
 * A breakable container. Start shows a random vessel animation. When an object tagged bullet or
 * bomb hits it, by trigger or by collision, it drops either a random item or gold, spawns an
 * explosion and destroys itself.
 */
using UnityEngine;

public class Pickup_Random : LevelPrefab
{
    public PackedSprite Vessel;
    public GameObject Explosion;

    [System.Serializable]
    public class PickupPickUp
    {
        public GameObject[] Pickup;
    }
    public PickupPickUp SpawnPickup;
    private GameObject ChosenPickup;

    private int randValue;

    public GameObject Gold;

    bool Triggered;
	// Use this for initialization
	void Start ()
    {
        SellectVessel();
	}

    void RandPickup()
    {
        // A roll of 0 or 1 out of 0 to 19 gives a 2 in 20 (10%) item drop; otherwise gold.
        int roll = Random.Range(0, 20);
        // A null or empty Pickup array falls back to gold.
        if (SpawnPickup.Pickup != null && SpawnPickup.Pickup.Length != 0 && roll <= 1)
        {
            int PickUpChoise = Random.Range(0, SpawnPickup.Pickup.Length);
            ChosenPickup = SpawnPickup.Pickup[PickUpChoise];
        }
        else
        {
            GoldPickUP();
        }
    }

    void GoldPickUP()
    {
        ChosenPickup = Gold;
    }
    public void SellectVessel()
    {
        // Random.Range with ints excludes the upper bound, so every index of the vessel's
        // animations can come up.
        int RandVessel = Random.Range(0, Vessel.animations.Length);
        Vessel.PlayAnim(RandVessel);
    }

    public void DestroyMe()
    {
        RandPickup();
        // Destroy takes effect at the end of the frame, so a second hit in the same frame can
        // still reach this point; Triggered stops it from spawning a second drop. The roll above
        // still runs on every call.
        if (!Triggered)
        {
            Triggered = true;
            Instantiate(ChosenPickup, this.transform.position, transform.rotation);
            Instantiate(Explosion, this.transform.position, transform.rotation);
            Destroy(this.gameObject);
        }
    }
    void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.CompareTag("bullet") || collision.gameObject.CompareTag("bomb"))
        {
            DestroyMe();
        }
    }
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("bullet") || collision.gameObject.CompareTag("bomb"))
        {
            DestroyMe();
        }
    }
}
