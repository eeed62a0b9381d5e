/*
 * Carries a projectile's damage and on-hit behaviour: critical doubling at spawn, breaking Earth,
 * DisWall and Rock objects, bounce counting with extra bullets, bubble capture, freeze and poison
 * on enemies and bosses, and range limits. Start rolls the crit and sets up timed destruction;
 * OnCollisionEnter and OnTriggerEnter apply effects according to the flags; Update ends or floats
 * the bullet once it passes RangeDis. Bosses read EnemyDamage from this component when struck, so
 * the crit roll changes what they subtract. Destroy takes effect at the end of the frame, so later
 * checks in the same hit handler still run.
 */
using UnityEngine;

public class WeaponDamage : MonoBehaviour
{

    public bool Rock = false;
    public bool Earth = false;

    /// <summary>
    /// Read by targets on hit; Start may double it.
    /// </summary>
    public int EnemyDamage;
    public bool protector = false;

    public bool Bounce = false;
    public int NumberOfBounces = 0;
    private int bounceCount = 0;
    public bool Range = false;
    public int RangeDis = 0;
    private Vector3 startPos;

    public bool DestroyOnImpact = false;
    public GameObject Bang;
    public GameObject SelfDestruct;

    public bool DestroyAfterTime = false;

    public float TimeToDestroy = 0.0f;

    public bool bubbleGunBullet = false;
    public GameObject BubbleSprite;
    private GameObject spawnedBub;

    public bool Freezer = false;
    public float Freezetime;

    public bool Posion = false;
    public float PosionDMG;
    public int myDMGprSec;

    public bool ExtraBullet = false;
    public bool OnStart = false;
    public int NumberOfBullets;
    public Rigidbody TheExtraBullet;
    public float bulletforce;
    public Vector3 Angle;

    /// <summary>
    /// Crit threshold compared against the 0 to 9 roll in Start.
    /// </summary>
    public int ChangeOfCritDMg = 0;

    void Start()
    {
        // Random.Range(0, 10) returns 0 to 9, so damage doubles with chance (ChangeOfCritDMg + 1)
        // in 10: 0 gives 10%, 4 gives 50%, 9 or more always, and below 0 never.
        int myCrit = Random.Range(0, 10);
        if (ChangeOfCritDMg >= myCrit)
        {
            EnemyDamage = EnemyDamage * 2;
        }
        startPos = transform.position;
        if (DestroyAfterTime)
        {
            Destroy(gameObject, TimeToDestroy);
        }
        if (OnStart)
        {
            // One extra bullet is fired at spawn along Angle times bulletforce in the bullet's
            // local frame, and the count goes down; OnStart also keeps the bounce path from firing
            // more.
            NumberOfBullets -= 1;
            ExtraBullet = false;
            Rigidbody newBullet = Instantiate(TheExtraBullet, transform.position, transform.rotation) as Rigidbody;
            newBullet.velocity = transform.TransformDirection(Angle * bulletforce);
        }
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.GetComponent(typeof(Earth)) != null && Earth == true)
        {
            Earth earth = (Earth)other.gameObject.GetComponent(typeof(Earth));
            earth.Destroy();
        }
        if (other.gameObject.GetComponent(typeof(DisWall)) != null && Earth == true)
        {
            DisWall disWall = (DisWall)other.gameObject.GetComponent(typeof(DisWall));
            disWall.Destroy();
        }
        if (other.gameObject.GetComponent(typeof(Rock)) != null && Rock == true)
        {
            // Rock bullets call the rock's Destroy and then remove its whole object.
            Rock rock = (Rock)other.gameObject.GetComponent(typeof(Rock));
            rock.Destroy();
            Destroy(other.gameObject);
        }
        if (other.gameObject.CompareTag("enemy"))
        {
            if (protector)
            {
                Instantiate(Bang, transform.position, transform.rotation);
            }
        }
        // Bouncing bullets skip this, so only the bounce count ends them on collisions.
        if (DestroyOnImpact && !Bounce)
        {
            if (Bang != null)
            {
                Instantiate(Bang, transform.position, transform.rotation);
            }
            Destroy(gameObject);
        }

        if (Bounce)
        {
            // bounceCount starts at 0, so NumberOfBounces 2 allows three bounces and the fourth
            // hit destroys the bullet; each bounce fires an extra bullet while NumberOfBullets
            // lasts.
            if (bounceCount <= NumberOfBounces)
            {
                if (NumberOfBullets > 0 && !OnStart)
                {
                    NumberOfBullets -= 1;
                    ExtraBullet = false;
                    Rigidbody newBullet = Instantiate(TheExtraBullet, transform.position, transform.rotation) as Rigidbody;
                    newBullet.velocity = transform.TransformDirection(Angle * bulletforce);
                }
                bounceCount++;
            }
            else
            {
                if (Bang != null)
                {
                    Instantiate(Bang, transform.position, transform.rotation);
                }
                Destroy(gameObject);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.GetComponent(typeof(Portal)) != null)
        {
        }

        // A bubble bullet wraps a bomb not already in a bubble, parenting the bubble sprite so it
        // follows the bomb, and is used up either way.
        if (other.gameObject.GetComponent(typeof(Bomb)) != null && bubbleGunBullet)
        {
            Bomb bomb = (Bomb)other.gameObject.GetComponent(typeof(Bomb));
            if (!bomb.InBubble)
            {
                spawnedBub = Instantiate(BubbleSprite, transform.position, Quaternion.identity) as GameObject;
                spawnedBub.transform.parent = other.transform;
                spawnedBub.transform.position = other.transform.position;

                 
                bomb.StartBubble();
            }
            Destroy(gameObject);
        }

        // On simple enemies, a bubble bullet may poison and bubble the enemy; the freeze, poison,
        // bounce and protector checks below still run, because the destroy is deferred.
        if (other.gameObject.GetComponent(typeof(SimpleEnemy)) != null)
        {
            if (bubbleGunBullet)
            {
                SimpleEnemy simpleEnemy = (SimpleEnemy)other.gameObject.GetComponent(typeof(SimpleEnemy));
                
                if (Posion)
                {
                    simpleEnemy.StartPoison(PosionDMG,myDMGprSec);
                    Debug.Log("start posion");
                }

                if (!simpleEnemy.InBubble)
                {
                    spawnedBub = Instantiate(BubbleSprite, transform.position, Quaternion.identity) as GameObject;
                    spawnedBub.transform.parent = other.transform;
                    spawnedBub.transform.position = other.transform.position;
                    simpleEnemy.StartBubble();
                }
                Destroy(gameObject);
            }
            if (Freezer)
            {
                SimpleEnemy simpleEnemy = (SimpleEnemy)other.gameObject.GetComponent(typeof(SimpleEnemy));
                simpleEnemy.StartFreeze(Freezetime);
            }
            if (Posion)
            {
                SimpleEnemy simpleEnemy = (SimpleEnemy)other.gameObject.GetComponent(typeof(SimpleEnemy));
                simpleEnemy.StartPoison(PosionDMG,myDMGprSec);
            }
            // Bouncing bullets end on any enemy or boss trigger instead of bouncing.
            if (Bounce)
            {
                if (Bang != null)
                {
                    Instantiate(Bang, transform.position, transform.rotation);
                }
                Destroy(gameObject);
            }
            // Protector shots spawn their Bang effect but are not removed here.
            if (protector)
            {
                Instantiate(Bang, transform.position, transform.rotation);
            }
        }
        // Bosses take only freeze and poison from this component; poison passes PosionDMG alone,
        // without myDMGprSec.
        if (other.gameObject.GetComponent(typeof(BossScript)) != null)
        {

            if (Freezer)
            {
                BossScript boss = (BossScript)other.gameObject.GetComponent(typeof(BossScript));
                boss.StartFreeze(Freezetime);
            }
            if (Posion)
            {
                BossScript boss = (BossScript)other.gameObject.GetComponent(typeof(BossScript));
                boss.StartPoison(PosionDMG);
            }
            if (Bounce)
            {
                if (Bang != null)
                {
                    Instantiate(Bang, transform.position, transform.rotation);
                }
                Destroy(gameObject);
            }
            if (protector)
            {
                Instantiate(Bang, transform.position, transform.rotation);
            }
        }

        if (other.gameObject.GetComponent(typeof(Earth)) != null && Earth == true)
        {
            Earth earth = (Earth)other.gameObject.GetComponent(typeof(Earth));
            earth.Destroy();
        }
        if (other.gameObject.GetComponent(typeof(DisWall)) != null && Earth == true)
        {
            DisWall disWall = (DisWall)other.gameObject.GetComponent(typeof(DisWall));
            disWall.Destroy();
        }
        // Because of the else, a rock-breaking hit skips the DestroyOnImpact branch, so the bullet
        // is not removed there.
        if (other.gameObject.GetComponent(typeof(Rock)) != null && Rock == true)
        {
            Rock rock = (Rock)other.gameObject.GetComponent(typeof(Rock));
            rock.Destroy();
            Destroy(other.gameObject);
        }
        else if (DestroyOnImpact && !Bounce)
        {
            if (Bang != null)
            {
                Instantiate(Bang, transform.position, transform.rotation);
            } 
            Destroy(gameObject);
        }

    }

    void Update()
    { 
        // Normal bullets past RangeDis from their spawn point spawn SelfDestruct, if set, and are
        // removed.
        if (Range == true && !bubbleGunBullet)
        {
            if (Vector3.Distance(startPos, transform.position) >= RangeDis)
            {
                if (SelfDestruct != null)
                {
                    Instantiate(SelfDestruct, transform.position, transform.rotation);
                }
                Destroy(gameObject);
            }
        }
        if (Range && bubbleGunBullet)
        {
            if (Vector3.Distance(startPos, transform.position) >= RangeDis)
            {
                // Bubble bullets past range stop physics and drift upward at 4 units per second;
                // resetting the rotation makes local up match world up from the next frame.
                if (rigidbody.isKinematic == false) rigidbody.isKinematic = true;
                transform.Translate(Vector3.up * Time.deltaTime * 4, Space.Self);
                transform.rotation = Quaternion.identity;
            }
        } 

    }
}
