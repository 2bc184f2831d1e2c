/*
 * Moves a projectile along direction at speed units per second until its lifespan runs out or it
 * enters a trigger not tagged Enemy or Player, then destroys it.
 */
using UnityEngine;

public class EnemyProjectile : MonoBehaviour {
	public float speed;
	public Vector2 direction;
	public bool active;
	public float lifespan;
	
	void Start () {
		active = true;
	}
	
	void Update () {
		lifespan -= Time.deltaTime;
		if (lifespan < 0) {
			active = false;
			Destroy (this.gameObject);
		}
		if (active) {
			Vector2 dir = transform.position;
			dir = dir + direction * speed * Time.deltaTime;
			transform.position = dir;
		}
	}

	void OnTriggerEnter2D(Collider2D col) {
		if (col.tag != "Enemy" && col.tag != "Player") {
			active = false;
			Destroy (gameObject);
		}
	}
}
