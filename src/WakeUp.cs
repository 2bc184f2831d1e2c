using UnityEngine;

/// <summary>
/// Trigger that starts the boss fight when a player enters; needs a parent carrying FightManager.
/// </summary>
public class WakeUp : MonoBehaviour
{
	private bool wakingUp;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	private void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "Player")
		{
			// BeginEncounter only sets a flag, so entering again does not restart the intro.
			transform.parent.gameObject.GetComponent<FightManager>().BeginEncounter();
		}
	}
}
