/*
 * Turns this object every frame to face the main camera.
 */
using UnityEngine;

public class LookPlayer : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
		transform.LookAt(Camera.main.transform);
	}
}
