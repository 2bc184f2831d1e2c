using UnityEngine;

/// <summary>
/// Keeps the iris at twice the eye's horizontal offset so it moves further than the eye.
/// </summary>
public class IrisAnimator : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		Vector2 v = transform.parent.transform.localPosition;
		v.x *= 2.0f;
		transform.localPosition = v;
	}
}
