/*
 * While the parent FightManager reports the eye open, aims a beam at one player at a time and
 * switches target at random intervals. Near the end of each interval, the beam's particles go
 * transparent and its collider turns off. Both come back when the target switches. The eye also
 * shifts sideways within its parent toward the aimed direction.
 */
using UnityEngine;

public class Eye : MonoBehaviour
{
	private Vector2 watchPoint;

	private GameObject player1;
	private GameObject player2;
	private bool watchingP1;

	private GameObject beamRotator;
	private GameObject beam;
	private ParticleSystem beamSystem;

	private float watchTimer;

	// Use this for initialization
	void Start ()
	{
		player1 = GameObject.Find("Player1");
		player2 = GameObject.Find("Player2");
		beamRotator = GameObject.Find("BeamRotator");
		beam = GameObject.Find("Beam");
		if (beam != null)
		{
			beamSystem = beam.GetComponent<ParticleSystem>();
		}

		watchingP1 = true;
		watchTimer = Random.Range(5.0f, 7.0f);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (transform.parent.gameObject.GetComponent<FightManager>().eyeOpen)
		{
			if (beam == null)
			{
				try
				{
					beam = GameObject.Find("Beam");
					beamSystem = beam.GetComponent<ParticleSystem>();
				}
				catch{}
			}


			watchTimer -= Time.deltaTime;

			// One interval runs like this: below 2 s left the beam fades, below 0.75 s it stops
			// colliding, and below 0 it switches player and restarts with 5 to 10 s.
			if (watchTimer < 2.0f)
			{
				try
				{
					if (beam == null)
					{
						beam = GameObject.Find("Beam");
						beamSystem = beam.GetComponent<ParticleSystem>();
					}
					Color c = beamSystem.startColor;
					c.a = 0;
					beamSystem.startColor = c;
				} 
				catch{}
			}

			if (watchTimer < 0.75f)
			{
				if (beam != null)
				{
					beam.GetComponent<BoxCollider2D>().enabled = false;
				}
			}


			if (watchTimer < 0.0f)
			{
				watchingP1 = !watchingP1;
				watchTimer = Random.Range(5.0f, 10.0f);

				if (beam != null)
				{
					beam.GetComponent<BoxCollider2D>().enabled = true;
					Color c = beamSystem.startColor;
					c.a = 255;
					beamSystem.startColor = c;
				}
			}


			if (watchingP1)
			{
				// Subtracting velocity aims at the point the player would have been one second
				// earlier at its current velocity.
				watchPoint = player1.transform.position - (Vector3) player1.GetComponent<Rigidbody2D>().velocity;
			}
			else
			{
				watchPoint = player2.transform.position - (Vector3) player2.GetComponent<Rigidbody2D>().velocity;
			}

			// Vector2.Angle is unsigned, so the sign comes from which side the target is on:
			// negative when it is left of the eye.
			float angle = Vector2.Angle(Vector2.down, watchPoint - (Vector2) transform.position);
			if (watchPoint.x < transform.position.x)
			{
				angle *= -1;
			}
			beamRotator.transform.eulerAngles = new Vector3(beamRotator.transform.rotation.eulerAngles.x,
			                                                beamRotator.transform.rotation.eulerAngles.y,
			                                                360 + angle);





			// Clamps the angle to -70..70 and shifts it into 0..140, then maps it to an x offset:
			// an angle of 35 becomes 105, and 105/140 = 0.75 gives x = 0.006.
			if (angle < -70)
			{
				angle = -70;
			}
			angle += 70;
			if (angle > 140)
			{
				angle = 140;
			}
			Vector3 position = gameObject.transform.localPosition;
			position.x = Mathf.Lerp(-0.012f, 0.012f, angle/140);
			position.z = -0.01f;
			transform.localPosition = position;
		}
	}
}
