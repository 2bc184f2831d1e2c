/*
 * Fires projectiles from this object at a fixed interval while active is set, each from a random
 * height near the launcher and aimed horizontally.
 */
using UnityEngine;

public class DartLauncher : MonoBehaviour
{
	public GameObject projectilePrefab;

	public float directionModifier;
	public float shotsPerSecond;

	public bool active;

	private float upperLimit;
	private float lowerLimit;

	private float fireTime;

	// Use this for initialization
	void Start ()
	{
		upperLimit = transform.position.y + 2.1f;
		lowerLimit = transform.position.y - 2.1f;

		// From here on the field holds seconds per shot: 2 shots per second becomes a 0.5 s
		// interval.
		shotsPerSecond = 1.0f/shotsPerSecond;
		fireTime = shotsPerSecond;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (active)
		{
			fireTime -= Time.deltaTime;
			if (fireTime < 0)
			{
				fireTime = shotsPerSecond;

				GameObject projectile =
					(GameObject) Instantiate(projectilePrefab, new Vector3(transform.position.x,
					                                                       Random.Range(lowerLimit, upperLimit),
					                                                       transform.position.z + 1.0f),
					                         Quaternion.identity);
				projectile.transform.parent = this.transform;

				try
				{
					EnemyProjectile enemyProjectile = projectile.GetComponent<EnemyProjectile>();
					enemyProjectile.lifespan = 4.0f;
					// Normalizing keeps only the sign: any positive modifier gives (1,0), any
					// negative gives (-1,0), and zero gives no motion.
					enemyProjectile.direction = new Vector2(directionModifier, 0.0f).normalized;
					enemyProjectile.speed = enemyProjectile.speed*5.0f;
				}
				catch 
				{ 
				}
			}
		}

	}
}
