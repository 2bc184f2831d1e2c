/*
 * Fades a sprite over fadeTime each time StartFade is called, alternating direction, and toggles
 * the collider on the child BossPathDoor.
 */
using UnityEngine;

public class PathFader : MonoBehaviour
{
	public float fadeTime;
	private GameObject pathBlock;

	private float timer;
	
	private bool fading;
	private bool fadingIn;

	// Use this for initialization
	void Start ()
	{
		timer = fadeTime;
		fadingIn = false;
		pathBlock = transform.FindChild("BossPathDoor").gameObject;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (fading)
		{
			timer -= Time.deltaTime;
			if (timer > 0)
			{
				Color c = GetComponent<SpriteRenderer>().color;
				// On the first fade, alpha goes from 1 to 0 and the door collider is kept on. The
				// next fade brings alpha back to 1 and turns the collider off when it ends.
				if (!fadingIn)
				{
					c.a = Mathf.Lerp(0.0f, 1.0f, timer/fadeTime);
					pathBlock.GetComponent<BoxCollider2D>().enabled = true;
				}
				else
				{
					c.a = Mathf.Lerp(1.0f, 0.0f, timer/fadeTime);
				}
				GetComponent<SpriteRenderer>().color = c;
			}
			else
			{
				if (fadingIn)
				{
					pathBlock.GetComponent<BoxCollider2D>().enabled = false;
				}
				fading = false;
				fadingIn = !fadingIn;
				timer = fadeTime;
			}
		}
	}

	public void StartFade()
	{
		fading = true;
	}
}
