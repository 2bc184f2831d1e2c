/*
 * Drops a rock over fallTime. A child shadow grows as the timer runs down, the sprite appears and
 * shrinks near the end, and at 0 an enemy script on this object is switched on.
 */
using UnityEngine;

public class RockHandler : MonoBehaviour
{
	public float fallTime;
	private GameObject shadow;
	
	private float timer;

	public float scaleToBig;
	
	// Use this for initialization
	void Start ()
	{
		shadow = transform.FindChild("Shadow").gameObject;
		timer = fallTime;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (timer < fallTime*0.07f)
		{
			GetComponent<SpriteRenderer>().enabled = true;
			// The sprite shows only for the last 7% of fallTime, so its scale starts at
			// Lerp(6,10,0.7) = 8.8 and shrinks to 6, times scaleToBig.
			float scale = Mathf.Lerp(6.0f, 10.0f, timer/(fallTime*0.1f));
			transform.localScale = new Vector3(scale*scaleToBig, scale*scaleToBig, scale*scaleToBig);
		}

		float shadowScale = Mathf.Lerp(1.0f, 0.0f, timer/fallTime);
		shadow.transform.localScale = new Vector3(shadowScale*scaleToBig,
		                                          shadowScale*scaleToBig, shadowScale*scaleToBig);

		if (timer < 0.0f)
		{
			// Tries RangedEnemy first; if that throws, enables Enemy and the sword sprite instead.
			// This repeats every frame after landing.
			try
			{
				GetComponent<RangedEnemy>().enabled = true;
			}
			catch
			{
				try 
				{ 
					GetComponent<Enemy>().enabled = true;
					transform.FindChild("SwordPivot").FindChild("Sword").gameObject.
						GetComponent<SpriteRenderer>().enabled = true;
				}
				catch 
				{
				}
			}
		}
		timer -= Time.deltaTime;
	}
}
