/*
 * A stationary hazard that removes itself after five seconds and, while an Enemy-tagged collider
 * stays inside its trigger, takes one health point from it on every physics step.
 */
using UnityEngine;

public class FlameWall : MonoBehaviour
{

    public bool p1;
    public Vector3 direction;
    private float lifeSpan;
    // Use this for initialization
    void Start()
    {
        lifeSpan = 5f;
        this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, 10f);
    }
	
    // Update is called once per frame
    void Update()
    {
        lifeSpan -= Time.deltaTime;
		

        if (lifeSpan < 0)
        {
            Destroy(gameObject);
        }
    }
    void OnTriggerStay2D(Collider2D coll)
    {
        {
            if (coll.transform.tag == "Enemy")
            {
                // Damage grows with the time spent in contact, not with how many times an enemy
                // enters.
                coll.transform.gameObject.GetComponent<Health>().currentHealth--;
            }


        }

    }
}
