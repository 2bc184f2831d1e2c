/*
 * Moves a spawned projectile along direction at speed units per second until lifespan runs out.
 * When it touches an object tagged Enemy, it takes 20 from that object's Health and destroys
 * itself.
 */
using UnityEngine;

public class PlayerProjectile : MonoBehaviour {
    public float speed;
    public Vector2 direction;
    public bool active;
    public float lifespan;
    public bool p1;
    void Start()
    {
        active = true;
    }
	void Update () {
        lifespan -= Time.deltaTime;
        if(lifespan < 0)
        {
            // Destroy takes effect at the end of the frame, so clearing active is what stops the
            // movement below on this last frame.
            active = false;
            Destroy(gameObject);
        }
        if (active)
        {
            Vector2 position = transform.position;
            position += direction * speed * Time.deltaTime;
            transform.position = position;
        }
	}

    void OnTriggerEnter2D(Collider2D col)
    {
        // Logs the name of every trigger it touches, whether or not it is an enemy.
        print(col.gameObject.name);
        if (col.tag == "Enemy")
        {
            col.GetComponent<Health>().currentHealth -= 20;
            active = false;
            Destroy(this.gameObject);
        }
    }
}
