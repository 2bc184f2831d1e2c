/*
 * Moves a melee enemy that wanders until it sees a player, then chases that player and spins its
 * sword when close. Each frame, Update destroys the enemy at zero health and calls DetermineTarget
 * to pick a player seen by raycast within sightDistance. It then moves the Rigidbody2D through
 * Wander or SeekTarget. These methods share the wandering, cornering and followingPlayer flags: a
 * sighting clears wandering, SeekTarget sets it again on arrival, and wall hits during a chase
 * shift the target.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
	public float speedMultiplayer;
	public float sightDistance;
	Vector2 target;
	Rigidbody2D rigidBody;
	GameObject player1;
	GameObject player2;
	public GameObject swordPivot;
	bool followingPlayer;
	/// <summary>
	/// While true, DetermineTarget skips its search; it stays true after a failed search, so the
	/// enemy keeps heading for the last target until Wander or SeekTarget resets it.
	/// </summary>
	bool cornering;
	bool wandering;
	float wanderTimer;
	Vector2 wanderDirection;
	public bool frozen;

	void Start () {
		gameObject.name = "Enemy";
		target = transform.position;
		rigidBody = GetComponent<Rigidbody2D>();
		player1 = GameObject.Find("Player1");
		player2 = GameObject.Find("Player2");
		wandering = true;
		cornering = false;
		wanderTimer = Random.Range(1.5f, 3.5f);
		frozen = false;
	}
	
	void Update () {
		if (GetComponent<Health>().currentHealth <= 0) {
			Destroy(gameObject);
		}
		DetermineTarget();
		if (wandering == true) {
			Wander();
		} else {
			SeekTarget();
		}
		// Zeroing speed stops chasing and later wander picks, but a wander velocity already chosen
		// lasts until its timer runs out.
		if (frozen == true) {
			speedMultiplayer = 0;
			GetComponent<SpriteRenderer>().color = Color.blue;
		}
	}

	void Wander() {
		cornering = false;
		if (wanderTimer > 0) {
			wanderTimer -= Time.deltaTime;
			rigidBody.velocity = wanderDirection;
		} else {
			// Each 1.5 to 3.5 second period picks, with even odds, standing still or a random
			// direction at half speed; the expiring frame itself sets no velocity.
			wanderTimer = Random.Range(1.5f, 3.5f);
			int randNum = Random.Range(0, 2);
			if (randNum == 0) {
				wanderDirection = new Vector2(0, 0);
			} else {
				wanderDirection = Random.insideUnitCircle.normalized * (speedMultiplayer / 2);
			}
		}
	}

	void DetermineTarget() {
		Vector2 player1Dist = player1.transform.position - transform.position;
		Vector2 player2Dist = player2.transform.position - transform.position;
		
		if (player1.GetComponent<PlayerSkills>().stealthed == true) {
			// A stealthed player counts as about 14,141 units away, so it loses the nearer-player
			// comparison and fails any smaller sightDistance.
			player1Dist = new Vector2(9999, 9999);
		}
		if (player2.GetComponent<PlayerSkills>().stealthed == true) {
			player2Dist = new Vector2(9999, 9999);
		}
		
		// Cleared even when the search is skipped, so a chase toward a last seen point uses
		// SeekTarget's 0.05 stop distance.
		followingPlayer = false;
		if (cornering == false) {
			cornering = true;
			if (player1Dist.magnitude < player2Dist.magnitude) {
				if (player1Dist.magnitude < 2) {
					swordPivot.transform.Rotate(Vector3.forward * 10);
				}
				if (player1Dist.magnitude < sightDistance) {
					RaycastHit2D ray = Physics2D.Raycast(transform.position, player1Dist);
					// The ray must hit this player first; a collider in between blocks the
					// sighting and the other player is checked instead.
					if (ray.collider.gameObject.name == "Player1") {
						target = player1.transform.position;
						followingPlayer = true;
						wandering = false;
						cornering = false;
					}
				
					else if (player2Dist.magnitude < sightDistance) {
						ray = Physics2D.Raycast(transform.position, player2Dist);
						if (ray.collider.gameObject.name == "Player2") {
							target = player2.transform.position;
							followingPlayer = true;
							wandering = false;
							cornering = false;
						}
					}
				}
			} else {
				if (player2Dist.magnitude < 2) {
					swordPivot.transform.Rotate(Vector3.forward * 10);
				}
				if (player2Dist.magnitude < sightDistance) {
					RaycastHit2D ray = Physics2D.Raycast(transform.position, player2Dist);
					if (ray.collider.gameObject.name == "Player2") {
						target = player2.transform.position;
						followingPlayer = true;
						wandering = false;
						cornering = false;
					}
					else if (player1Dist.magnitude < sightDistance) {
						ray = Physics2D.Raycast(transform.position, player1Dist);
						if (ray.collider.gameObject.name == "Player1") {
							target = player1.transform.position;
							followingPlayer = true;
							wandering = false;
							cornering = false;
						}
					}
				}
			}
		}
	}

	void SeekTarget() {
		// A player chase stops at 11 collider radii, e.g. 5.5 units for radius 0.5; a last seen
		// point is approached to within 0.05, then wandering resumes.
		if ((Vector2.Distance(target, transform.position) > GetComponent<CircleCollider2D>().radius * 11 && 
		    followingPlayer == true) || 
		    (Vector2.Distance(target, transform.position) > 0.05f && 
		 followingPlayer == false)) {
			Vector2 direction = target - new Vector2(transform.position.x, transform.position.y);
			direction = direction.normalized * speedMultiplayer;
			rigidBody.velocity = direction;
		} else {
			rigidBody.velocity = new Vector2(0, 0);
			cornering = false;
			wandering = true;
		}
	}
	
	void OnCollisionEnter2D(Collision2D coll) {
		// While chasing, hitting a Wall moves one target component to half a radius on the enemy's
		// far side from the old target, reversing that axis; an exception during the lookup is
		// caught and the target stays as it was.
		if (coll.gameObject.tag == "Wall" && wandering == false) {
			try {
				WallOrientation orientation = coll.gameObject.GetComponent<Wall>().orientation;
				if (orientation == WallOrientation.Horizontal) {
					if (target.x > transform.position.x) {
						target.x = transform.position.x;
						target.x -= GetComponent<CircleCollider2D>().radius / 2;
					} else {
						target.x = transform.position.x;
						target.x += GetComponent<CircleCollider2D>().radius / 2;
					}
				} else {
					if (target.y > transform.position.y) {
						target.y = transform.position.y;
						target.y -= GetComponent<CircleCollider2D>().radius / 2;
					} else {
						target.y = transform.position.y;
						target.y += GetComponent<CircleCollider2D>().radius / 2;
					}
				}
			} catch {}
		}
	}
}
