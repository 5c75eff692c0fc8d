/*
 * Forwards each water tile's render callback, in edit mode as well as in play, to a
 * PlanarReflection and a WaterBase found on the parent or else on the tile itself, passing the
 * camera that is rendering.
 */
using UnityEngine;

[ExecuteInEditMode]
public class WaterTile : MonoBehaviour {
	public PlanarReflection reflection;
	public WaterBase waterBase;
	

	public void Start () {
		AcquireComponents();
	}
	
	private void AcquireComponents() {
		// Values assigned in the Inspector are kept; only empty references are looked up.
		if(!reflection) {
			if(transform.parent) {
				reflection = transform.parent.GetComponent<PlanarReflection>();
			} else {
				reflection = transform.GetComponent<PlanarReflection>();
			}	
		}
		
		if(!waterBase) {
			if(transform.parent) {
				waterBase = transform.parent.GetComponent<WaterBase>();
			} else {
				waterBase = transform.GetComponent<WaterBase>();
			}		
		}
	}

	/// <summary>
	/// Unity calls this for each camera about to render the tile, so both components get one call
	/// per camera.
	/// </summary>
	public void  OnWillRenderObject (){
		if(reflection) {
			reflection.WaterTileBeingRendered(transform, Camera.current);
		}
		
		if(waterBase) {
			waterBase.WaterTileBeingRendered(transform, Camera.current);
		}
	}
}
