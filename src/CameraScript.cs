/*
 * Frames Player1 and Player2: each frame the camera moves to their midpoint and zooms out as they
 * move apart.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour
{
	public float minSize;
	public float maxSize;

	private GameObject player1;
	private GameObject player2;
	
	void Start()
	{
		player1 = GameObject.Find("Player1");
		player2 = GameObject.Find("Player2");
	}

	private void Update ()
	{
		Vector2 offset = (player2.transform.position - player1.transform.position);
		// Lerp clamps its factor, so a distance of 9.18 gives the size halfway between min and
		// max, and 18.36 or more gives maxSize.
		GetComponent<Camera>().orthographicSize = Mathf.Lerp(minSize, maxSize, (offset.magnitude/18.36f));
		offset /= 2.0f;
		Vector3 cameraPoint = player1.transform.position + (Vector3) offset;
		cameraPoint.z = -10;
		transform.position = cameraPoint;
	}
}
