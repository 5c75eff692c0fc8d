/*
 * Plays the attached Animation once the delay given to InvokeAnimation has passed.
 */
using UnityEngine;

public class StarTexture : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}

    public void InvokeAnimation(float delay) {
        Invoke("AddStarAnimation", delay);
    }

    void AddStarAnimation() {
        GetComponent<Animation>().Play();
    }
}
