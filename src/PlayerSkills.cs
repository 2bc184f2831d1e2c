/*
 * Turns each player's two fire buttons into skill casts and tracks the timed buffs those skills
 * switch on. For each slot, Update needs the button past 0.5, at least 25 mana and the slot's
 * cooldown below zero. It then dispatches on the skill name string stored in DataManager.i.p1 or
 * p2, charges 25 mana and sets a 2-second cooldown. After the casts it counts down both cooldowns,
 * turns the sword in Attack, and expires the stealth, bloodlust, heroic strength and chilling
 * touch flags; PlayerSword reads heroicStr and cTouch, and Attack reads bloodlust. Start must run
 * first, since it copies the player id from PlayerMovement and caches Health.
 */
using UnityEngine;

public class PlayerSkills : MonoBehaviour {

    public Skill skillOne;
    /// <summary>
    /// Seconds until slot one can cast again; a slot is ready only below zero, so a value of
    /// exactly 0 waits one frame for the decrement in Update.
    /// </summary>
    public float skillOneCD;
    public Skill skillTwo;
    public float skillTwoCD;

    public PlayerID id;

    private Health health;

    //prefabs
    public GameObject swordPivot;
    public GameObject fireball;
    public GameObject icePath;
    public GameObject flameWall;

    /// <summary>
    /// Each buff is a flag plus the seconds left on it; its skill sets the flag and 4 seconds, a
    /// recast resets the timer to 4, and Update clears the flag once the timer drops below zero.
    /// </summary>
    public bool stealthed;
    public float stealthTimer;

    public bool bloodlust;
    public float blTimer;

    public bool heroicStr;
    public float hStrengthTimer;

    public bool cTouch;
    public float ctTimer;
    // Use this for initialization
    void Start () {
        // Needs a PlayerMovement on the same object; its playersID decides which input axes and
        // DataManager stats this component uses.
        id = GetComponent<PlayerMovement>().playersID;
        health = GetComponent<Health>();
        stealthTimer = 0f;
        blTimer = 0f;
        hStrengthTimer = 0f;
        ctTimer = 0f;
	}
	// Update is called once per frame
	void Update () {
        // The two slots are tested one after another in the same frame, each against the mana the
        // other left; with 40 mana, a slot-one cast leaves 15 and slot two stays idle.
        if(id == PlayerID.Player1 && Input.GetAxis("P1Fire1") > 0.5f && health.currentMana >= 25 && skillOneCD < 0f)
        {
            // Names are matched exactly; a name with no case falls to default and casts nothing.
            switch (DataManager.i.p1.skill1)
            {
                case "Blink":
                    Blink(PlayerID.Player1);
                    break;
                case "Fireball":
                    Fireball(PlayerID.Player1);
                    break;
                case "Stealth":
                    Stealth();
                    break;
                case "Bloodlust":
                    Bloodlust();
                    break;
                case "FrostNova":
                    FrostNova(PlayerID.Player1);
                    break;
                case "HeroicStrength":
                    HeroicStrength();
                    break;
                case "FlashHeal":
                    FlashHeal();
                    break;
                case "ChillingTouch":
                    ChillingTouch();
                    break;
                case "IcePath":
                    IcePath(PlayerID.Player1);
                    break;
                case "FlameWall":
                    FlameWall(PlayerID.Player1);
                    break;
                case "ManaLink":
                    ManaLink();
                    break;
                default:
                    break;
            }
            // Mana and cooldown are charged whatever the switch did, including the default case
            // and casts that skip their effect because the stick is centered.
            skillOneCD = 2.0f;
            health.currentMana -= 25;
            
        }
        if (id == PlayerID.Player1 && Input.GetAxis("P1Fire2") > 0.5f && health.currentMana >= 25 && skillTwoCD < 0f)
        {
            switch (DataManager.i.p1.skill2)
            {
                case "Blink":
                    Blink(PlayerID.Player1);
                    break;
                case "Fireball":
                    Fireball(PlayerID.Player1);
                    break;
                case "Stealth":
                    Stealth();
                    break;
                case "Bloodlust":
                    Bloodlust();
                    break;
                case "FrostNova":
                    FrostNova(PlayerID.Player1);
                    break;
                case "HeroicStrength":
                    HeroicStrength();
                    break;
                case "FlashHeal":
                    FlashHeal();
                    break;
                case "ChillingTouch":
                    ChillingTouch();
                    break;
                case "IcePath":
                    IcePath(PlayerID.Player1);
                    break;
                case "FlameWall":
                    FlameWall(PlayerID.Player1);
                    break;
                case "ManaLink":
                    ManaLink();
                    break;
                default:
                    break;
            }
            skillTwoCD = 2.0f;
            health.currentMana -= 25;
           
        }

        // The same as the Player1 blocks, but on the P2 axes and DataManager.i.p2.
        if (id == PlayerID.Player2 && Input.GetAxis("P2Fire1") > 0.5f && health.currentMana >= 25 && skillOneCD < 0f)
        {
            switch (DataManager.i.p2.skill1)
            {
                case "Blink":
                    Blink(PlayerID.Player2);
                    break;
                case "Fireball":
                    Fireball(PlayerID.Player2);
                    break;
                case "Stealth":
                    Stealth();
                    break;
                case "Bloodlust":
                    Bloodlust();
                    break;
                case "FrostNova":
                    FrostNova(PlayerID.Player2);
                    break;
                case "HeroicStrength":
                    HeroicStrength();
                    break;
                case "FlashHeal":
                    FlashHeal();
                    break;
                case "ChillingTouch":
                    ChillingTouch();
                    break;
                case "IcePath":
                    IcePath(PlayerID.Player2);
                    break;
                case "FlameWall":
                    FlameWall(PlayerID.Player2);
                    break;
                case "ManaLink":
                    ManaLink();
                    break;
                default:
                    break;
            }
            skillOneCD = 2.0f;
            health.currentMana -= 25;
        }
        if (id == PlayerID.Player2 && Input.GetAxis("P2Fire2") > 0.5f && health.currentMana >= 25 && skillTwoCD < 0f)
        {
            switch (DataManager.i.p2.skill2)
            {
                case "Blink":
                    Blink(PlayerID.Player2);
                    break;
                case "Fireball":
                    Fireball(PlayerID.Player2);
                    break;
                case "Stealth":
                    Stealth();
                    break;
                case "Bloodlust":
                    Bloodlust();
                    break;
                case "FrostNova":
                    FrostNova(PlayerID.Player2);
                    break;
                case "HeroicStrength":
                    HeroicStrength();
                    break;
                case "FlashHeal":
                    FlashHeal();
                    break;
                case "ChillingTouch":
                    ChillingTouch();
                    break;
                case "IcePath":
                    IcePath(PlayerID.Player2);
                    break;
                case "FlameWall":
                    FlameWall(PlayerID.Player2);
                    break;
                case "ManaLink":
                    ManaLink();
                    break;
                default:
                    break;
            }
            skillTwoCD = 2.0f;
            health.currentMana -= 25;
            
        }
        // Decremented after the checks on every frame, so the cooldowns keep falling while the
        // slot is idle.
        skillOneCD -= Time.deltaTime;
        skillTwoCD -= Time.deltaTime;

        // Attack runs every frame, independent of the skill buttons.
        Attack();

        if (stealthed)
        {
            stealthTimer -= Time.deltaTime;
            if(stealthTimer < 0)
            {
                stealthed = false;
            }
        }
        if (bloodlust)
        {
            blTimer -= Time.deltaTime;
            if( blTimer < 0)
            {
                bloodlust = false;
            }
        }
        if (heroicStr)
        {
            hStrengthTimer -= Time.deltaTime;
            if(hStrengthTimer < 0)
            {
                heroicStr = false;
            }
        }
        if (cTouch)
        {
            ctTimer -= Time.deltaTime;
            if(ctTimer < 0)
            {
                cTouch = false;
            }
        }
    }

    /// <summary>
    /// Turns the sword pivot about z by a per-frame angle in degrees, taken from the second stick's
    /// vertical axis and scaled by attack speed; the horizontal axis only decides whether the stick
    /// counts as moved. Each step is multiplied onto the current rotation and is not scaled by
    /// frame time, so holding the stick keeps the sword spinning.
    /// </summary>
    void Attack()
    {
        Vector2 direction = new Vector2(0.0f, 0.0f);
        if (id == PlayerID.Player1)
        {
            direction.x += Input.GetAxis("P1S2Horizontal");
            direction.y += Input.GetAxis("P1S2Vertical");
            if (direction != Vector2.zero)
            {
                if (!bloodlust)
                { 
                    // With atkSpeed 10 and the stick fully up, this is -(10+10)/2 = -10 degrees
                    // per frame; bloodlust raises it to -(10+60)/2 = -35.
                    swordPivot.transform.rotation *= Quaternion.Euler(new Vector3(0f, 0f, (-direction.y) * (DataManager.i.p1.atkSpeed+10) / 2));
                }
                else {
                    swordPivot.transform.rotation *= Quaternion.Euler(new Vector3(0f, 0f, (-direction.y) * (DataManager.i.p1.atkSpeed+60) / 2));
                }
            }
        }
        else
        {
            direction.x += Input.GetAxis("P2S2Horizontal");
            direction.y += Input.GetAxis("P2S2Vertical");
            if (direction != Vector2.zero)
            {
                if (!bloodlust)
                {
                    swordPivot.transform.rotation *= Quaternion.Euler(new Vector3(0f, 0f, (-direction.y) * (DataManager.i.p2.atkSpeed+10) / 2));
                }
                else
                {
                    swordPivot.transform.rotation *= Quaternion.Euler(new Vector3(0f, 0f, (-direction.y) * (DataManager.i.p2.atkSpeed+60) / 2));
                }
            }
        }
    }
    void Blink(PlayerID id_a)
    {
        Vector2 walkDirection = new Vector2(0.0f, 0.0f);
        // Each shown call passes the id this component holds, so this test passes for all of them.
        if (id == id_a)
        {

            if (id == PlayerID.Player1)
            {
                walkDirection.x = Input.GetAxis("P1Horizontal");
                walkDirection.y = Input.GetAxis("P1Vertical");
            }
            else
            {
                walkDirection.x = Input.GetAxis("P2Horizontal");
                walkDirection.y = Input.GetAxis("P2Vertical");
            }

            // Normalizing makes the cast lengths world units; a centered stick leaves the
            // direction zero.
            walkDirection.Normalize();
            RaycastHit2D[] hit = Physics2D.RaycastAll(transform.position, walkDirection, 10);

            // With fewer than two hits, which counts the player's own collider, the move is a flat
            // 3-unit jump. Otherwise the player is placed where the shorter cast meets the object
            // that it hits second, or makes the same jump when the shorter cast meets none.
            if (hit.Length < 2)
            {
                transform.position += ((Vector3)walkDirection * 3f);
            }
            else
            {
                RaycastHit2D[] hit_short = Physics2D.RaycastAll(transform.position, walkDirection, 2);
                transform.position = hit_short.Length < 2 ? transform.position + (Vector3)walkDirection * 3f : (Vector3)hit_short[1].point;
            }
        }
    }
    void Fireball(PlayerID id_a)
    {
        Vector2 direction = new Vector2(0.0f, 0.0f);
        if (id == id_a)
        {
            if (id == PlayerID.Player1)
            {
                direction.x = Input.GetAxis("P1Horizontal");
                direction.y = Input.GetAxis("P1Vertical");
            }
            else
            {
                direction.x = Input.GetAxis("P2Horizontal");
                direction.y = Input.GetAxis("P2Vertical");
            }
            // A centered stick normalizes to zero, and the check below then skips the cast,
            // although Update still charges mana.
            direction.Normalize();
            if (direction != Vector2.zero)
            {
                // The fireball starts at the player with no rotation; PlayerProjectile moves it
                // along direction.
                var ball = (GameObject)Instantiate(fireball, transform.position, Quaternion.identity);
                ball.GetComponent<PlayerProjectile>().direction = direction;
                if (id == PlayerID.Player1)
                {
                    ball.GetComponent<PlayerProjectile>().p1 = true;
                }
                else
                {
                    ball.GetComponent<PlayerProjectile>().p1 = false;
                }
            }
        }
    }

    void Stealth()
    {
        stealthed = true;
        stealthTimer = 4f;
    }

    void Bloodlust()
    {
        bloodlust = true;
        blTimer = 4f;
    }
    void FrostNova(PlayerID id_a)
    {
        if (id == id_a)
        {
            // Considers every Enemy-tagged object and freezes those within 7 world units, measured
            // in 3D between transform positions.
            GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
            foreach (GameObject enemy in enemies)
            {
                if ((transform.position - enemy.transform.position).magnitude < 7)
                {
                    // The component to freeze is chosen by exact object name: RangedEnemy uses
                    // RangedEnemy, Boss is exempt and only logs, and any other name must carry an
                    // Enemy component.
                    if(enemy.name == "RangedEnemy")
                    {
                        enemy.GetComponent<RangedEnemy>().frozen = true;
                    }
                    else if( enemy.name == "Boss")
                    {
                        print("lol cant freeze me");
                    }
                    else
                    {
                         enemy.GetComponent<Enemy>().frozen = true;
                    }
                }
            }
        }
    }

    void HeroicStrength()
    {
        heroicStr = true;
        hStrengthTimer = 4f;
    }
    void FlashHeal()
    {
        // Adds 50 with no cap here; PlayerMovement.regen clamps health to maxHealth the next time
        // it runs.
        this.GetComponent<Health>().currentHealth += 50;
    }

    void ChillingTouch()
    {
        cTouch = true;
        ctTimer = 4f;
    }

    void IcePath(PlayerID id_a)
    {
        Vector2 direction = new Vector2(0.0f, 0.0f);
        if (id == id_a)
        {
            if (id == PlayerID.Player1)
            {
                direction.x = Input.GetAxis("P1Horizontal");
                direction.y = Input.GetAxis("P1Vertical");
            }
            else
            {
                direction.x = Input.GetAxis("P2Horizontal");
                direction.y = Input.GetAxis("P2Vertical");
            }
        }
        // Unlike in Blink and Fireball, normalization and the zero check sit outside the id test.
        direction.Normalize();
        if (direction != Vector2.zero)
        {
            // The path is rotated to face the stick using Atan2 in degrees, so (0, 1) gives 90 and
            // (-1, 0) gives 180.
            var path = (GameObject)Instantiate(icePath, transform.position, Quaternion.Euler(new Vector3(0f, 0f, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg)));
            path.GetComponent<IcePath>().direction = direction;
            if (id == PlayerID.Player1)
            {
                path.GetComponent<IcePath>().p1 = true;
            }
            else
            {
                path.GetComponent<IcePath>().p1 = false;
            }
        }
        
    }
    void FlameWall(PlayerID id_a)
    {
        Vector2 direction = new Vector2(0.0f, 0.0f);
        if (id == id_a)
        {
            if (id == PlayerID.Player1)
            {
                direction.x = Input.GetAxis("P1Horizontal");
                direction.y = Input.GetAxis("P1Vertical");
            }
            else
            {
                direction.x = Input.GetAxis("P2Horizontal");
                direction.y = Input.GetAxis("P2Vertical");
            }
        }
        direction.Normalize();
        // There is no zero check here, so a centered stick still spawns the wall; Atan2(0, 0) is
        // 0, which gives no rotation.
        var wall = (GameObject)Instantiate(flameWall, transform.position, Quaternion.Euler(new Vector3(0f, 0f, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg)));
        if (id == PlayerID.Player1)
        {
            wall.GetComponent<FlameWall>().p1 = true;
        }
        else
        {
            wall.GetComponent<FlameWall>().p1 = false;
        }
    }
    /// <summary>
    /// Finds the other player by exact object name and adds 30 to its mana; that total is only
    /// clamped when that player's regen runs.
    /// </summary>
    void ManaLink()
    {
        if (id == PlayerID.Player1)
        {
            GameObject.Find("Player2").GetComponent<Health>().currentMana += 30;
        }
        else
        {
            GameObject.Find("Player1").GetComponent<Health>().currentMana += 30;
        }
    }
}
