/*
 * Counts duration down each frame and loads the GearSelect scene once it reaches zero.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {
	public float duration;

	void Start () {
	
	}
	
	void Update () {
		duration -= Time.deltaTime;
		if (duration <= 0) {
			Application.LoadLevel("GearSelect");
		}
	}
}
