/*
 * Plays a timed title intro: a countdown steps a stage counter that fades a veil, swaps the
 * caption, walks both players right, reveals and grows the title, then loads the gear selection
 * scene. Stages only set flags, which Update applies every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleScene : MonoBehaviour 
{
	public GameObject p1, p2;
	public GameObject title, veil;
	bool playersWalk, fadeVeil, growing;
	TextMesh text;
	int progress;
	float alpha = 1.0f;
	public float timer = 1;

	// Use this for initialization
	void Start () 
	{
		title.GetComponent<SpriteRenderer> ().color = new Color(1, 1, 1, 0);
		text = GetComponent<TextMesh> ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// When the countdown passes zero, the current stage runs and sets the delay before the
		// next one.
		timer -= Time.deltaTime;
		if (timer < 0)
		{
			switch (progress)
			{
			case 0:
				fadeVeil = true;
				timer = 4;
				progress++;
				break;
			case 1:
				text.text = "Every year they fight against\nthe demon and its minions\nin an attempt to break the cycle.";
				timer = 5;
				progress++;
				break;
			case 2:
				playersWalk = true;
				timer = 4.5f;
				progress++;
				break;
			case 3:
				Vector3 textPosition = text.transform.position;
				textPosition.y -= 5;
				text.transform.position = textPosition;
				growing = true;
				text.fontSize = 24;
				title.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
				text.text = "by Sam Porter \nand Dana Mills\nwith music by Lee Hart";
				timer = 10;
				progress++;
				break;
			case 4:
				growing = false;
				Application.LoadLevel ("GearSelect");
				break;
			}
		}

		// Alpha drops 0.01 per frame, so the fade takes about 100 frames; afterward the reset to 1
		// leaves the veil transparent.
		if (fadeVeil && alpha > 0) 
		{
			alpha -= 0.01f;
			veil.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, alpha);
		} 
		else 
		{
			fadeVeil = false;
			alpha = 1.0f;
		}

		if (playersWalk) 
		{
			p1.transform.position += new Vector3(0.1f, 0, 0);
			p2.transform.position += new Vector3 (0.1f, 0, 0);
		}

		if (growing) 
		{
			title.transform.localScale += new Vector3 (0.001f, 0.001f, 0.001f);
		}
	}
}
