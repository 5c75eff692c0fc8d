/*
 * Switches one group of scene objects on and another off, and can replace the render skybox;
 * ReverseInitialize turns only the first group back off.
 */
using UnityEngine;

public class LevelObjectsInitialize : MonoBehaviour {
	public GameObject[] activateObjects;
	public GameObject[] disactivateObjects;
	public Material skybox;
	
	public void Initialize() {
		foreach(GameObject obj in activateObjects) {
			obj.SetActive(true);
		}
		
		foreach(GameObject obj in disactivateObjects) {
			obj.SetActive(false);
		}
		
		if(skybox) {
			RenderSettings.skybox = skybox;
		}
	}
	
	public void ReverseInitialize() {
		foreach(GameObject obj in activateObjects) {
			// A missing entry only logs this object's name and is skipped.
			if(!obj) {
				Debug.LogWarning(gameObject.name);
			} else {
				obj.SetActive(false);
			}
		}
	}
	
	private void Start () {
	
	}
	
	private void Update () {
	
	}
}
