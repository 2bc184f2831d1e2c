/*
 * Slides this object to the right once both players have climbed above y 19, and stops once its x
 * reaches 0.22.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
	private GameObject player1;
	private GameObject player2;
	
	private bool closing;

	// Use this for initialization
	void Start ()
	{
		player1 = GameObject.Find("Player1");
		player2 = GameObject.Find("Player2");

		closing = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (player1.transform.position.y > 19f)
		{
			if (player2.transform.position.y > 19f)
			{
				// closing is never cleared, so the door keeps moving even if a player drops back
				// below 19.
				closing = true;
			}
		}

		if (transform.position.x < 0.22f)
		{
			if (closing)
			{
				Vector3 translate = transform.position;
				translate.x += 10*Time.deltaTime;
				transform.position = translate;
			}
		}
	}
}
