/*
 * Drives one of two players: each frame it turns that player's stick axes into a Rigidbody2D
 * velocity and keeps the player inside a box around the other player. It also copies health and
 * mana into two UI sliders, adds regeneration about once a second, and loads the GameOver scene at
 * zero health. Every stat comes from DataManager.i.p1 or p2, chosen by playersID, so playersID
 * must be set before Awake. Start must run before Update, because it caches the rigidbody and
 * Health and calls setStats to fill both pools. Trigger hits from enemy swords and projectiles
 * subtract damage reduced by armor, unless a dodge roll succeeds.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerMovement : MonoBehaviour {
    public PlayerID playersID;
    public float speedMultiplier;
    /// <summary>
    /// Half-size of the allowed box around the other player, set to (19, 10) in Start; ProcessInput
    /// compares against its absolute values.
    /// </summary>
    private Vector2 maxDistFromOther;
    private Rigidbody2D rigidBody;
    private GameObject otherPlayer;
    public Health health;
    /// <summary>
    /// Seconds left until the next regen call; regen resets it to 1.
    /// </summary>
    public float regenTick;
    public Slider hpSlider;
    public Slider manaSlider;
    void Awake()
    {
        if (playersID == PlayerID.Player2)
        {
            otherPlayer = GameObject.Find("Player1");
            speedMultiplier = 2f + DataManager.i.p2.speed / 2f;
        }
        else
        {
            otherPlayer = GameObject.Find("Player2");
            speedMultiplier = 2f + DataManager.i.p1.speed / 2f;
        }
    }
	// Use this for initialization
	void Start () {
        rigidBody = GetComponent<Rigidbody2D>();
        health = GetComponent<Health>();
        // setStats writes into the Health component, so health must be assigned on the line above
        // first.
        setStats();
        regenTick = 1f;
        if (playersID == PlayerID.Player2)
        {
            otherPlayer = GameObject.Find("Player1");
            // Start runs after Awake and assigns otherPlayer and speedMultiplier again, so
            // ProcessInput uses this 5 + speed / 3 value; for speed 6 that is 7 units per second
            // at full stick.
            speedMultiplier = 5f + DataManager.i.p2.speed / 3f;
        }
        else
        {
            otherPlayer = GameObject.Find("Player2");
            speedMultiplier = 5f + DataManager.i.p1.speed / 3f;
        }
        maxDistFromOther = new Vector2(19f, 10f);
	}

	// Update is called once per frame
	void Update () {
        ProcessInput();
        hpSlider.value = health.currentHealth;
        manaSlider.value = health.currentMana;
        // This check runs before the decrement below, so regen fires on the first frame after the
        // countdown goes negative and then restarts it at 1, giving about one regen per second.
        if(regenTick < 0f)
        {
            regen();
        }
        if(health.currentHealth <= 0)
        {
            // Application.LoadLevel replaces the current scene by name, which ends play for both
            // players.
            Application.LoadLevel("GameOver");
        }
        regenTick -= Time.deltaTime;
	}

    void regen()
    {
        if (playersID == PlayerID.Player1)
        {
            // These additions can push either pool past its maximum; the clamps below cut both
            // back, which also trims any excess left by FlashHeal or ManaLink.
            health.currentHealth += (DataManager.i.p1.hpRegen/2);
            health.currentMana += (DataManager.i.p1.manaRegen/2);
        }
        else
        {
            health.currentHealth += (DataManager.i.p2.hpRegen / 2);
            health.currentMana += (DataManager.i.p2.manaRegen / 2);
        }
        if (health.currentHealth > health.maxHealth) {
            health.currentHealth = health.maxHealth;
        }
        if (health.currentMana > health.maxMana) {
            health.currentMana = health.maxMana;
        }
        regenTick = 1f;
    }

    void ProcessInput()
    {
        Vector2 velocity = new Vector2(0f, 0f);

        if(playersID == PlayerID.Player1)
        {
            velocity.x += Input.GetAxis("P1Horizontal");
            velocity.y += Input.GetAxis("P1Vertical");
        }
        else
        {
            velocity.x += Input.GetAxis("P2Horizontal");
            velocity.y += Input.GetAxis("P2Vertical");
        }
        // The Vector3 difference is narrowed to Vector2, which drops z; it points from the other
        // player to this one.
        Vector2 distFromOther = transform.position - otherPlayer.transform.position;
        // Outside the box on an axis, only input that would widen the gap on that axis is zeroed;
        // with dx = 20, a push of +0.8 stops, while -0.5 still moves the player back toward the
        // other.
        if (Mathf.Abs(distFromOther.x) > Mathf.Abs(maxDistFromOther.x))
        {
            if(distFromOther.x > 0 && velocity.x > 0)
            {
                velocity.x = 0;
            }
            else if(distFromOther.x < 0 && velocity.x < 0)
            {
                velocity.x = 0;
            }
        }
        if (Mathf.Abs(distFromOther.y) > Mathf.Abs(maxDistFromOther.y))
        {
            if (distFromOther.y > 0 && velocity.y > 0)
            {
                velocity.y = 0;
            }
            else if (distFromOther.y < 0 && velocity.y < 0)
            {
                velocity.y = 0;
            }
        }
        // The velocity is replaced, not added to, so with no input the player stops at once.
        rigidBody.velocity = (velocity * speedMultiplier);
    }

    void setStats()
    {
        if(playersID == PlayerID.Player1)
        {
            // Both pools start full at 100 plus the stat, so hp 20 gives 120 for both maximum and
            // current health.
            health.maxHealth = 100 + DataManager.i.p1.hp;
            health.currentHealth = health.maxHealth;
            health.maxMana = 100 + DataManager.i.p1.mana;
            health.currentMana = health.maxMana;
        }
        else
        {
            health.maxHealth = 100 + DataManager.i.p2.hp;
            health.currentHealth = health.maxHealth;
            health.maxMana = 100 + DataManager.i.p2.mana;
            health.currentMana = health.maxMana;

        }
        // The slider ranges match the pools, so the values written in Update fill them in
        // proportion.
        hpSlider.maxValue = health.maxHealth;
        manaSlider.maxValue = health.maxMana;
    }
    void OnTriggerEnter2D(Collider2D coll)
    {
        int damageReduce;
        if (playersID == PlayerID.Player1)
        {
            // damageReduce is an int, so the division truncates: armor 45 gives 2, which makes a
            // sword hit cost 8 and a projectile hit cost 3.
            damageReduce = DataManager.i.p1.armor /20;
        }
        else
        {
            damageReduce = DataManager.i.p2.armor /20;
        }

        bool dodged = false;
        if (coll.transform.tag == "EnemySword" || coll.transform.tag == "EnemyProjectile")
        {
            float dodge = 0f;
            if (playersID == PlayerID.Player1)
                dodge = DataManager.i.p1.dodge;
            else
                dodge = DataManager.i.p2.dodge;

            // The int overload of Range excludes 100, so probability runs 0..99; a dodge stat of
            // 25 dodges on rolls 0..24, a 25 percent chance.
            int probability = UnityEngine.Random.Range(0, 100);
            if (probability < dodge)
                dodged = true;
        }

        if (coll.transform.tag == "EnemySword" && !dodged)
            health.currentHealth -= (10 - damageReduce);

        if (coll.transform.tag == "EnemyProjectile" && !dodged)
        {
            health.currentHealth -= (5 - damageReduce);
            // Enemy projectiles are destroyed whether they hit or were dodged; enemy swords are
            // not.
            Destroy(coll.gameObject); 
        }
        else if(coll.transform.tag == "EnemyProjectile")
        {
            Destroy(coll.gameObject);
        }
    }
}
