/*
 * Keeps this object facing a target each frame; with none assigned, Start uses
 * GameManger.instance.currentPc.
 */
using UnityEngine;

public class LookToTarget : MonoBehaviour {
	public Transform target;
	private Transform cachedTransform;

	void Start () {
		cachedTransform = transform;
		
		if(!target) {
			target = GameManger.instance.currentPc.transform;
		}
	}
	
	void Update () {
		if(target) {
			cachedTransform.LookAt(target.position);
		}
	}
}
