/*
 * Drives a ranged enemy that wanders until it sees a player, then closes to a set distance and
 * throws projectiles. Each frame, Update checks health and lets DetermineTarget pick the nearer
 * player visible by raycast, recording that player in currentTarget. Update then either wanders or
 * seeks and throws. DetermineTarget decides afresh every frame, so losing sight of both players
 * returns the enemy to wandering at once. Wall collisions shift the target, and freezing zeroes
 * speed and tints the sprite blue.
 */
using UnityEngine;

public class RangedEnemy : MonoBehaviour {
	public float speedMultiplayer;
	public float sightDistance;
	public GameObject projectilePrefab;
	public float attackSpeed;
	Vector2 target;
	Rigidbody2D rigidBody;
	GameObject player1;
	GameObject player2;
	bool followingPlayer;
	/// <summary>
	/// Names the last sighted player; ThrowProjectile leads Player1's velocity for that name and
	/// Player2's for any other value.
	/// </summary>
	string currentTarget;
	/// <summary>
	/// Starts at zero, so the first sighting throws at once; it counts down only on frames spent
	/// seeking, not while wandering.
	/// </summary>
	float throwTimer;
	bool wandering;
	float wanderTimer;
	Vector2 wanderDirection;
	public bool frozen;

	void Start () {
		gameObject.name = "RangedEnemy";
		target = transform.position;
		rigidBody = GetComponent<Rigidbody2D>();
		player1 = GameObject.Find("Player1");
		player2 = GameObject.Find("Player2");	
		wandering = true;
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
			// Runs even when SeekTarget has just switched back to wandering, so inside the stop
			// distance the enemy stands still and keeps throwing while the next DetermineTarget
			// still sees the player.
			ThrowProjectile();
		}
		if (frozen == true) {
			speedMultiplayer = 0;
			GetComponent<SpriteRenderer>().color = Color.blue;
		}
	}

	void Wander() {
		if (wanderTimer > 0) {
			wanderTimer -= Time.deltaTime;
			rigidBody.velocity = wanderDirection;
		} else {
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
			player1Dist = new Vector2(9999, 9999);
		}
		if (player2.GetComponent<PlayerSkills>().stealthed == true) {
			player2Dist = new Vector2(9999, 9999);
		}
		
		followingPlayer = false;
		// Assumed wandering until a raycast sighting below clears it.
		wandering = true;
		if (player1Dist.magnitude < player2Dist.magnitude) {
			if (player1Dist.magnitude < sightDistance) {
				RaycastHit2D ray = Physics2D.Raycast(transform.position, player1Dist);
				if (ray.collider.gameObject.name == "Player1") {
					target = player1.transform.position;
					followingPlayer = true;
					wandering = false;
					currentTarget = "Player1";
				}
				
				else if (player2Dist.magnitude < sightDistance) {
					ray = Physics2D.Raycast(transform.position, player2Dist);
					if (ray.collider.gameObject.name == "Player2") {
						target = player2.transform.position;
						followingPlayer = true;
						wandering = false;
						currentTarget = "Player2";
					}
				}
			}
		} else {
			if (player2Dist.magnitude < sightDistance) {
				RaycastHit2D ray = Physics2D.Raycast(transform.position, player2Dist);
				if (ray.collider.gameObject.name == "Player2") {
					target = player2.transform.position;
					followingPlayer = true;
					wandering = false;
					currentTarget = "Player2";
				}
				else if (player1Dist.magnitude < sightDistance) {
					ray = Physics2D.Raycast(transform.position, player1Dist);
					if (ray.collider.gameObject.name == "Player1") {
						target = player1.transform.position;
						followingPlayer = true;
						wandering = false;
						currentTarget = "Player1";
					}
				}
			}
		}
	}
		
	void SeekTarget() {
		// Moves at full speed toward the player until within 11 collider radii, e.g. 5.5 units for
		// radius 0.5, then stops.
		if ((Vector2.Distance(target, transform.position) > GetComponent<CircleCollider2D>().radius * 11 && 
		    followingPlayer == true)) {
			Vector2 direction = target - new Vector2(transform.position.x, transform.position.y);
			direction = direction.normalized * speedMultiplayer;
			rigidBody.velocity = direction;
		} else {
			rigidBody.velocity = new Vector2(0, 0);
			wandering = true;
			followingPlayer = false;
		}
	}
	
	void ThrowProjectile() {
		if (throwTimer > 0) {
			throwTimer -= Time.deltaTime;
		} else {
			throwTimer = attackSpeed;
			// Spawned one unit further along z than the enemy.
			GameObject projectile = (GameObject)Instantiate(projectilePrefab, new Vector3(transform.position.x, transform.position.y, transform.position.z + 1), Quaternion.identity);
			EnemyProjectile proj;
			try {
				proj = projectile.GetComponent<EnemyProjectile>();
				if (currentTarget == "Player1") {
					// Target minus (position minus velocity) is the offset plus one second of
					// player movement; e.g. offset (4,0) with velocity (0,3) gives (4,3), about 37
					// degrees off, and is used, while velocity (-6,0) gives (-2,0) at 180 degrees,
					// so the plain offset is used.
					if (Vector2.Angle(target - new Vector2(transform.position.x, transform.position.y),
							target - (new Vector2(transform.position.x, transform.position.y) - player1.GetComponent<Rigidbody2D>().velocity))
							< 90) {
							proj.direction = (target - (new Vector2(transform.position.x, transform.position.y) - player1.GetComponent<Rigidbody2D>().velocity));
					} else {
						proj.direction = (target - new Vector2(transform.position.x, transform.position.y));
					}
				} else {
					if (Vector2.Angle(target - new Vector2(transform.position.x, transform.position.y),
							target - (new Vector2(transform.position.x, transform.position.y) - player2.GetComponent<Rigidbody2D>().velocity))
						< 90) {
						proj.direction = (target - (new Vector2(transform.position.x, transform.position.y) - player2.GetComponent<Rigidbody2D>().velocity));
					} else {
						proj.direction = (target - new Vector2(transform.position.x, transform.position.y));
					}
				}
				// Unit length leaves pace to EnemyProjectile's speed, which here gains 1.1 times
				// this enemy's speed on top of the prefab value.
				proj.direction = proj.direction.normalized;
				proj.speed += speedMultiplayer * 1.1f;
			} catch {}
		}
	}
	
	void OnCollisionEnter2D(Collision2D coll) {
		// Same target shift as Enemy's wall handler; here the next DetermineTarget that sees a
		// player overwrites it.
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
