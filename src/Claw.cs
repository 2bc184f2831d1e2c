using UnityEngine;

/// <summary>
/// Trigger that kills any player who touches the claw outright.
/// </summary>
public class Claw : MonoBehaviour
{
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
			try
			{
				// Sets health to zero rather than subtracting damage; an object tagged Player
				// without Health is ignored by the empty catch.
				col.gameObject.GetComponent<Health>().currentHealth = 0;
			}
			catch
			{
			}
		}
	}
}
