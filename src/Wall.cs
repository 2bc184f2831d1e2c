using UnityEngine;

/// <summary>
/// Tells whether a wall stands upright or lies flat.
/// </summary>
public enum WallOrientation
{
	Vertical,
	Horizontal
}

public class Wall : MonoBehaviour
{
	public WallOrientation orientation;

	// Use this for initialization
	void Start ()
	{
		
	}

	// Update is called once per frame
	void Update ()
	{
		
	}
}
