using UnityEngine;

/// <summary>
/// Background objects stay hidden until they are beyond z 3200.
/// </summary>
public class BgObj : MonoBehaviour {

	// Use this for initialization
	void Start () {
        if (transform.position.z < 3200f) {
            gameObject.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () {
        // Once shown, an object is never hidden again by this script.
        if (!gameObject.activeSelf) {
            if (transform.position.z > 3200f) {
                gameObject.SetActive(true);
            }
        }
	}
}
