/*
 * Applies melee hits when the sword's trigger touches an object tagged Enemy. It reads the
 * PlayerSkills buffs on this object or a parent, freezes the enemy while chilling touch is active,
 * and subtracts 20 health under heroic strength or 10 otherwise.
 */
using UnityEngine;

public class PlayerSword : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	}
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Enemy")
        {
            if (GetComponentInParent<PlayerSkills>().cTouch) //freeze them on hit
            {
                // The target is chosen by exact name, as in FrostNova; Boss is never frozen.
                if (coll.name == "RangedEnemy")
                {
                    coll.GetComponent<RangedEnemy>().frozen = true;
                }
                else if ( coll.name == "Boss")
                {
                    print("lol cant freeze");
                }
                else
                {
                    coll.GetComponent<Enemy>().frozen = true;
                }
            }
            if (GetComponentInParent<PlayerSkills>().heroicStr)
            {
                coll.transform.gameObject.GetComponent<Health>().currentHealth -= 20;
            }
            else
            {
                coll.transform.gameObject.GetComponent<Health>().currentHealth -= 10;
            }
        }
    }
}
