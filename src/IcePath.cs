/*
 * A moving hazard that lasts five seconds and freezes each Enemy-tagged collider it enters,
 * without dealing damage.
 */
using UnityEngine;

public class IcePath : MonoBehaviour
{

    public bool p1;
    public Vector3 direction;
    private float lifeSpan;
	// Use this for initialization
	void Start () {
        lifeSpan = 5f;
        this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, 10f);
    }
	
	// Update is called once per frame
	void Update () {
        // A unit-length direction gives ten units per second, and a zero vector keeps the path
        // still.
        this.transform.position += direction*10f*Time.deltaTime;
        lifeSpan -= Time.deltaTime;

        if (lifeSpan < 0)
        {
            Destroy(gameObject);
        }
    }
    void OnTriggerEnter2D(Collider2D coll){
        if (coll.transform.tag == "Enemy"){
			// The frozen flag is set on the RangedEnemy component for objects with this exact
			// name, and on Enemy otherwise.
			if (coll.transform.gameObject.name == "RangedEnemy") {
				coll.transform.gameObject.GetComponent<RangedEnemy> ().frozen = true;
			} else {
				coll.transform.GetComponent<Enemy> ().frozen = true;
			}
        }
    }
}
