/*
 * Runs an enemy that chases the player horizontally, flees the nearest Explosive within 10 units,
 * floats in liquid, jumps on a timer and shoots when close. The logic runs at most once per frame,
 * once 0.01 seconds have passed. Health is stored on a separate Healthbar object. Dying from zero
 * health, or from being more than 15 units from the player, drops gold, removes the enemy from the
 * GameManager's list, swaps its collider and hands the body to RagdollTimer before removing this
 * script.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyScript : MonoBehaviour
{
    GameObject GameManager;
    public GameObject GoldPickupPrefab;
    public GameObject Healthbar;
    GameObject Player;
    public float speed = 200;
    private float TerminalVelocity = 10;
    private float AirResistance;

    bool IsJump;
    private float EnemyRegainJumpTimer = 2.0f;

    public GameObject GrenadePrefab;
    public GameObject BulletPrefab;
    public int EnemyVariant; // 0 = Basic, 1 = Grenadier
    public List<Color32> EnemyVariantColours;
    private float ShootTimer = 2.0f;

    private float EnemyLogicTimer = 0.01f;

    // Start is called before the first frame update
    void Start()
    {
        GameManager = GameObject.FindGameObjectWithTag("GameManager");
        if (EnemyVariant == 0)
        {
            ShootTimer = 2f;
        }

        if (EnemyVariant == 1)
        {
            ShootTimer = 1f;
        }

        // EnemyVariant indexes this list directly, so it needs an entry for every variant used.
        GetComponent<SpriteRenderer>().color = EnemyVariantColours[EnemyVariant];
    }

    void EnemyLogic() // Runs every 0.01f
    {
        if (Player == null)
        {
            Player = GameObject.FindGameObjectWithTag("Player");
        }
        else
        {
            GameObject[] AllExplosives = GameObject.FindGameObjectsWithTag("Explosive");
            GameObject NearestExplosive = null;
            // Large sentinels: with no Explosive present, AwayFromExplosiveDirection keeps a
            // magnitude of about 141421, fails the under-10 check and leaves the enemy chasing the
            // player.
            float NearestExplosiveDistance = 100000;
            Vector3 ExplosiveDirection;
            Vector3 AwayFromExplosiveDirection = new Vector3(100000, 100000);
            for (int i = 0; i < AllExplosives.Length; i++)
            {
                ExplosiveDirection = transform.position - AllExplosives[i].transform.position;
                if (ExplosiveDirection.magnitude < NearestExplosiveDistance)
                {
                    NearestExplosiveDistance = ExplosiveDirection.magnitude;
                    NearestExplosive = AllExplosives[i];
                }
            }
            
            if (NearestExplosive != null)
            {
                AwayFromExplosiveDirection = transform.position - NearestExplosive.transform.position;

            }

            // Types 4 and 12 are water and lava in Block's list; upward force is added only while
            // the vertical velocity is under 1, which limits how fast the enemy rises.
            if (GameManager.GetComponent<GameManager>().IsInLiquid(transform.position, 4) || GameManager.GetComponent<GameManager>().IsInLiquid(transform.position, 12))
            {
                if (GetComponent<Rigidbody2D>().velocity.y < 1)
                {
                    GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 7));
                }
            }

            if (GameManager.GetComponent<GameManager>().IsInLiquid(transform.position, 12))
            {
                // Lava costs 2 health on every logic tick the enemy spends in it.
                Healthbar.GetComponent<HealthbarScript>().Health -= 2;
            }
            
            Vector3 PlayerDirection = Player.transform.position - transform.position;
            // More than 15 units from the player counts as a death, so gold still drops.
            if (PlayerDirection.magnitude > 15)
            {
                DestroyThisObject();
            }

            Vector2 MoveDirection = new Vector2(PlayerDirection.x, 0);
            if (AwayFromExplosiveDirection.magnitude < 10)
            {
                MoveDirection = new Vector2(AwayFromExplosiveDirection.x, 0);
            }
            
            transform.GetComponent<Rigidbody2D>().AddForce(MoveDirection.normalized * Time.deltaTime * speed);

            // Drag opposes x motion with 4 times the full speed, so a velocity of 2 gives a push
            // of 8; the fallback matters only at zero velocity, where neither branch below
            // applies.
            AirResistance = GetComponent<Rigidbody2D>().velocity.magnitude * 4;
            if (AirResistance <= 0)
            {
                AirResistance = 0.05f;
            }

            if (GetComponent<Rigidbody2D>().velocity.x > 0)
            {
                GetComponent<Rigidbody2D>().AddForce(new Vector2(-AirResistance, 0));
            }
            if (GetComponent<Rigidbody2D>().velocity.x < 0)
            {
                GetComponent<Rigidbody2D>().AddForce(new Vector2(AirResistance, 0));
            }

            if (GetComponent<Rigidbody2D>().velocity.magnitude < TerminalVelocity)
            {
                GetComponent<Rigidbody2D>().AddForce(new Vector2(0, -4)); // Gravity smth
            }

            // The enemy jumps whenever the player is more than 0.5 units away and no jump is
            // pending; any collision, or the 2 second timer, clears IsJump.
            if (PlayerDirection.magnitude > 0.5f)
            {
                if (IsJump == false)
                {
                    GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 120));
                    IsJump = true;
                }
            }

            if (PlayerDirection.magnitude < 5)
            {
                // The countdown runs only within 5 units; after the first shot, variant 0 waits 1
                // second and variant 1 waits 2, the reverse of their starting values.
                ShootTimer -= Time.deltaTime;
            }
            

            if (ShootTimer <= 0)
            {
                if (EnemyVariant == 0)
                {
                    ShootTimer = 1.0f;
                    // The bullet spawns 0.2 units toward the player and moves at speed 5; its tag
                    // and damage are set after it is instantiated.
                    GameObject EnemyBullet = Instantiate(BulletPrefab, PlayerDirection.normalized * 0.2f + transform.position, Quaternion.identity);
                    EnemyBullet.tag = "EnemyProjectile";
                    EnemyBullet.GetComponent<SimpleProjectileScript>().ProjectileDamage = 1;
                    EnemyBullet.GetComponent<Rigidbody2D>().velocity = PlayerDirection.normalized * 5f;
                }
                if (EnemyVariant == 1)
                {
                    ShootTimer = 2.0f;
                    GameObject EnemyGrenade = Instantiate(GrenadePrefab, PlayerDirection.normalized * 0.2f + transform.position, Quaternion.identity);
                    EnemyGrenade.GetComponent<Rigidbody2D>().velocity = PlayerDirection.normalized * 5f;
                }
            }
        }

        if (IsJump == true)
        {
            EnemyRegainJumpTimer -= Time.deltaTime;
        }
        if (EnemyRegainJumpTimer <= 0)
        {
            EnemyRegainJumpTimer = 2.0f;
            IsJump = false;
        }

        if (Healthbar.GetComponent<HealthbarScript>().Health <= 0)
        {
            GameManager.GetComponent<GameManager>().SpawnExplosionParticles(0.2f, transform.position);
            DestroyThisObject();
        }
    }

    // Update is called once per frame
    void Update()
    {
        EnemyLogicTimer -= Time.deltaTime;
        if (EnemyLogicTimer <= 0)
        {
            EnemyLogicTimer = 0.01f;
            EnemyLogic();
        }
    }

    void DestroyThisObject()
    {
        // Integer Random.Range excludes its maximum, so this gives 1 to 3, and the <= loop adds
        // one more, spawning 2 to 4 pickups.
        int RandomGoldAmount = Random.Range(1, 4);

        for (int i = 0; i <= RandomGoldAmount; i++)
        {
            Instantiate(GoldPickupPrefab, transform.position, Quaternion.identity);
        }

        GameManager.GetComponent<GameManager>().AllEnemies.Remove(gameObject);
        GameManager.GetComponent<GameManager>().RemoveAllEmptyIndexFromAllEnemiesList();
        Destroy(GetComponent<BoxCollider2D>());
        gameObject.AddComponent<CapsuleCollider2D>();
        Healthbar.transform.localScale = new Vector3(0, 0, 0);
        // Only this script is destroyed; the GameObject stays behind as a ragdoll with a capsule
        // collider and a hidden healthbar.
        GetComponent<RagdollTimer>().EnableRagdollTimer();
        Destroy(this);
    }

    public void DamageEnemy(float amount)
    {
        Healthbar.GetComponent<HealthbarScript>().Health -= amount;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Any collision resets the jump, not only landing on ground.
        EnemyRegainJumpTimer = 2f;
        IsJump = false;
    }
}
