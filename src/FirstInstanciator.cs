/*
 * Spawns num children of pref at start, with copy i placed at this position plus offset times i.
 */
using UnityEngine;

public class FirstInstanciator : MonoBehaviour {
	public GameObject pref;
	public int num;
	public Vector3 offset;

	void Awake () {
	}
	
	void Start () {
		for (int i = 0; i < num; i++) {
			GameObject o = (GameObject) Instantiate(pref, transform.position + offset * i, Quaternion.identity);
		    o.transform.parent = transform;
		}
	}

	void Update () {
	}
}
