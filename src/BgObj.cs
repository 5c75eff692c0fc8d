using UnityEngine;

/// <summary>
/// Background objects stay hidden until they are beyond z 3200. The renderer is switched off, not the
/// object, so Update keeps running and can show it again.
/// </summary>
public class BgObj : MonoBehaviour {

	Renderer bgRenderer;

	// Use this for initialization
	void Start () {
        bgRenderer = GetComponent<Renderer>();
        if (transform.position.z < 3200f) {
            bgRenderer.enabled = false;
        }
	}
	
	// Update is called once per frame
	void Update () {
        // Once shown, an object is never hidden again by this script.
        if (!bgRenderer.enabled) {
            if (transform.position.z > 3200f) {
                bgRenderer.enabled = true;
            }
        }
	}
}
