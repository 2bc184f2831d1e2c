/*
 * Runs a boss fight as phases driven from Update. BeginEncounter starts StartupSequence, a timed
 * intro that fades in and swings the claw, triggers a path fade, widens the iris and then opens
 * the eye. While the eye is open, the boss is active: a random dart launcher fires and enemies are
 * spawned. Killing the tracked falling enemy closes the eye, and CheckEye counts down to reopen
 * it. Once Health reaches zero, only DeathAnimation runs.
 */
using UnityEngine;

public class FightManager : MonoBehaviour
{
	// Damagable Variables
	public float damagableInterval;

	// UI stuff
	public GameObject slider;

	// Eye Movements
	public GameObject beam;
	public bool eyeOpen;
	/// <summary>
	/// Counts down while the eye is closed and reopens it at 0. While the eye is open, it only runs
	/// below 0, timing a 2 s claw sweep before resetting to damagableInterval.
	/// </summary>
	private float eyeTimer;

	// DartLauncher Variables
	public DartLauncher[] dartLaunchers;
	private int currentDartLauncher;
	private float changeTimer;

	// Enemy Variables
	public GameObject[] fallingEnemies;
	public GameObject[] nonSpecialEnemies;
	private Health currentEnemyHealth;
	private int currentFallingEnemy;
	private bool enemyAlive;

	// Claw Variables
	public GameObject claw;
	public GameObject clawRotator;
	private bool clawActive;

	// Path Blocker
	public GameObject bossPath;
	public BoxCollider2D bossPathBlocker;
	private bool bossPathToggle;

	// Boss activation/sleeping
	private bool fadedInIntro;
	public bool wakingUp;
	public bool bossActive;

	// Waking up variables
	private float introTimer;
	private int introState;

	// State
	public bool dying;

	// Use this for initialization
	void Start ()
	{
		slider.GetComponent<UnityEngine.UI.Slider>().maxValue = GetComponent<Health>().maxHealth;

		// Eye
		eyeOpen = false;
		currentDartLauncher = 0;

		// Claw
		clawActive = false;

		// Bosspathblocker
		bossPathToggle = false;

		// Boss activation
		bossActive = false;

		introState = 0;

		wakingUp = false;
		fadedInIntro = false;
		enemyAlive = false;
		dying = false;

		eyeTimer = damagableInterval;

		// Enemy
		currentFallingEnemy = Random.Range(0, 10) % fallingEnemies.Length;
	}
	
	// Update is called once per frame
	void Update ()
	{
		slider.GetComponent<UnityEngine.UI.Slider>().value = GetComponent<Health>().currentHealth;
		if (!dying)
		{
			if (bossActive)
			{
				ChangeDartLauncher();
				beam.SetActive(eyeOpen);
				HandleEnemys();

				// While the eye is open, the boss's own collider is off. It comes back only in the
				// branch below, once the boss is inactive and the eye closed.
				if (eyeOpen)
				{
					gameObject.GetComponent<BoxCollider2D>().enabled = false;
				}
			}
			else
			{
				dartLaunchers[currentDartLauncher].active = false;
				beam.SetActive(eyeOpen);

				if (!eyeOpen)
				{
					gameObject.GetComponent<BoxCollider2D>().enabled = true;
				}
			}

			// Several steps set bossPathToggle. Consuming it here turns each request into one
			// StartFade, which flips PathFader between its two fades.
			if (bossPathToggle)
			{
				bossPath.GetComponent<PathFader>().StartFade();
				bossPathToggle = false;
			}




			if (wakingUp)
			{
				StartupSequence();
			}
			CheckEye();

			// dying is never cleared, so from here on the fight logic stops and only
			// DeathAnimation runs.
			if (GetComponent<Health>().currentHealth <= 0)
			{
				dying = true;
			}
		}
		if (dying)
		{
			DeathAnimation();
		}
	}

	/// <summary>
	/// changeTimer starts at 0, so the first active frame picks a launcher at once. Later picks
	/// come every 5 to 10 s and may repeat the same launcher.
	/// </summary>
	void ChangeDartLauncher ()
	{
		dartLaunchers[currentDartLauncher].active = true;
		if (changeTimer <= 0.0f)
		{
			dartLaunchers[currentDartLauncher].active = false;
			currentDartLauncher = Random.Range(0, dartLaunchers.Length);
			dartLaunchers[currentDartLauncher].active = true;
			changeTimer = Random.Range(5.0f, 10.0f);
		}
		changeTimer -= Time.deltaTime;
	}

	private void HandleEnemys()
	{
		if (!enemyAlive && eyeOpen)
		{
			// Spawns land at a random x in -6.88..7.34 and y in 20..34. The four extra enemies use
			// indices 0 and 1, wrapped by the array length.
			GameObject enemy =
				(GameObject) Instantiate(fallingEnemies[currentFallingEnemy],
				                         new Vector3(Random.Range(-6.88f, 7.34f), Random.Range(20.0f, 34.0f), 0.0f), Quaternion.identity);

			currentEnemyHealth = enemy.GetComponent<Health>();

			enemyAlive = true;





			Instantiate(nonSpecialEnemies[0 % nonSpecialEnemies.Length],
			            new Vector3(Random.Range(-6.88f, 7.34f), Random.Range(20.0f, 34.0f), 0.0f), Quaternion.identity);
			Instantiate(nonSpecialEnemies[0 % nonSpecialEnemies.Length],
			            new Vector3(Random.Range(-6.88f, 7.34f), Random.Range(20.0f, 34.0f), 0.0f), Quaternion.identity);




			Instantiate(nonSpecialEnemies[1 % nonSpecialEnemies.Length],
			            new Vector3(Random.Range(-6.88f, 7.34f), Random.Range(20.0f, 34.0f), 0.0f), Quaternion.identity);
			Instantiate(nonSpecialEnemies[1 % nonSpecialEnemies.Length],
			            new Vector3(Random.Range(-6.88f, 7.34f), Random.Range(20.0f, 34.0f), 0.0f), Quaternion.identity);
		}

		// If reading the tracked health throws, for example because the spawned enemy has no
		// Health, the eye closes the same way but currentFallingEnemy is not advanced.
		try
		{
			if (currentEnemyHealth.currentHealth <= 0)
			{
				currentFallingEnemy = (currentFallingEnemy + 1) % fallingEnemies.Length;
				eyeOpen = false;
				bossPathToggle = true;
				enemyAlive = false;
				bossActive = false;
			}
		}
		catch
		{
			eyeOpen = false;
			bossPathToggle = true;
			enemyAlive = false;
			bossActive = false;
		}
	}

	void CheckEye()
	{
		// Waits until the intro has requested its path fade and finished, so during the intro only
		// StartupSequence moves the iris and claw.
		if (!wakingUp && fadedInIntro)
		{
			Transform iris = GameObject.Find("Iris").transform;
			Vector3 irisScale = iris.localScale;




			if (eyeOpen)
			{
				if (irisScale.x < 0.3f)
				{
					irisScale.x += Time.deltaTime*0.2f;
				}



				if (eyeTimer <= 0.0f)
				{
					eyeTimer -= Time.deltaTime;

					Vector3 euler = clawRotator.transform.eulerAngles;
					euler.z -= 34 * Time.deltaTime;
					clawRotator.transform.eulerAngles = euler;
				}

				if (eyeTimer <= -2.0f)
				{
					eyeTimer = damagableInterval;
					Vector3 euler = clawRotator.transform.eulerAngles;
					Color c = claw.GetComponent<SpriteRenderer>().color;
					c.a = 0.0f;
					claw.GetComponent<SpriteRenderer>().color = c;
					euler.z = 349.0566986f;
					clawRotator.transform.eulerAngles = euler;
				}
			}
			else
			{
				if (irisScale.x > 0.085f)
				{
					irisScale.x -= Time.deltaTime*0.2f;
				}

				eyeTimer -= Time.deltaTime;
				if (eyeTimer <= 0.0f)
				{
					eyeOpen = true;
					bossPathToggle = true;

					bossActive = true;
				}

				// From 5 s down to 1 s left, the claw fades in: Lerp(0.5, 0, t/4) gives 0 at t >=
				// 4, 0.25 at 2 and 0.375 at 1. In the last second the claw sweeps at 34 degrees
				// per second.
				if (eyeTimer <= 5.0f && eyeTimer >= 1.0f)
				{
					Color c = claw.GetComponent<SpriteRenderer>().color;
					c.a = Mathf.Lerp(0.5f, 0.0f, eyeTimer/4.0f);
					claw.GetComponent<SpriteRenderer>().color = c;
				}
				else if (eyeTimer < 1.0f)
				{
					Vector3 euler = clawRotator.transform.eulerAngles;
					euler.z -= 34 * Time.deltaTime;
					clawRotator.transform.eulerAngles = euler;
				}
			}

			GameObject.Find("Iris").transform.localScale = irisScale;
		}
	}

	public void BeginEncounter()
	{
		wakingUp = true;
	}

	/// <summary>
	/// Each call handles one frame of the current state. introTimer is lowered after the switch, so
	/// each state sees the time left as of the previous frame.
	/// </summary>
	void StartupSequence()
	{
		switch (introState)
		{
		case 0: //Intro Animation
			introTimer = 4.0f; //intro duration
			++introState;
			break;
		case 1: //Claw fading in
			Color c = claw.GetComponent<SpriteRenderer>().color;
			// As introTimer falls from 4 to 0, alpha rises from 0 to 0.5, and it holds at 0.5
			// until the timer goes negative.
			c.a = Mathf.Lerp(0.5f, 0.0f, introTimer/4.0f);
			claw.GetComponent<SpriteRenderer>().color = c;

			if (introTimer < 0.0f)
			{
				introTimer = 3.0f;
				++introState;
			}
			break;
		case 2: //claw rotation
			Vector3 euler = clawRotator.transform.eulerAngles;
			euler.z -= 34 * Time.deltaTime;
			clawRotator.transform.eulerAngles = euler;

			if (introTimer < 2.0f && !fadedInIntro)
			{
				fadedInIntro = true;
				bossPathToggle = true;
			}

			if (introTimer < 0.0f)
			{
				Color c2 = claw.GetComponent<SpriteRenderer>().color;
				c2.a = 0.0f;
				claw.GetComponent<SpriteRenderer>().color = c2;
				euler.z = 349.0566986f;
				clawRotator.transform.eulerAngles = euler;

				introTimer = 4.0f;
				++introState;
			}
			break;
		case 3: //Pupils
				Transform iris = GameObject.Find("Iris").transform;
				Vector3 irisScale = iris.localScale;

				// The iris widens from 0.085 at 4 s left to 0.3 at 0.
				irisScale.x = Mathf.Lerp(0.3f, 0.085f, introTimer/4.0f);
				GameObject.Find("Iris").transform.localScale = irisScale;

				if (introTimer < 0.0f)
				{
				++introState;
				}
			break;
		// The eye opens with eyeTimer still at damagableInterval, so CheckEye keeps it open until
		// HandleEnemys closes it.
		case 4: // Begin Open/Close system
			eyeOpen = true;
			bossActive = true;
			wakingUp = false;
			break;
		}
		introTimer -= Time.deltaTime;
	}

	/// <summary>
	/// Each sprite loses a quarter of full alpha per second, so from full alpha the iris is gone in
	/// about 4 s. After that, particle emission stops and the Text fades in at the same rate.
	/// </summary>
	void DeathAnimation()
	{
		bossActive = false;
		eyeOpen = false;

		Color tempColor = GetComponent<SpriteRenderer>().color;
		tempColor.a = tempColor.a - Time.deltaTime/4.0f;
		GetComponent<SpriteRenderer>().color = tempColor;

		tempColor = transform.FindChild("Eye").GetComponent<SpriteRenderer>().color;
		tempColor.a = tempColor.a - Time.deltaTime/4.0f;
		transform.FindChild("Eye").GetComponent<SpriteRenderer>().color = tempColor;

		tempColor = transform.FindChild("Eye").FindChild("Iris").GetComponent<SpriteRenderer>().color;
		tempColor.a = tempColor.a - Time.deltaTime/4.0f;
		transform.FindChild("Eye").FindChild("Iris").GetComponent<SpriteRenderer>().color = tempColor;

		if (tempColor.a <= 0.0f)
		{
			transform.FindChild("BossFarts").GetComponent<ParticleSystem>().enableEmission = false;

			tempColor = transform.Find("Text").GetComponent<TextMesh>().color;
			tempColor.a = tempColor.a + Time.deltaTime/4.0f;
			transform.Find("Text").GetComponent<TextMesh>().color = tempColor;
		}
	}
}
