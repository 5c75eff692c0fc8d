/*
 * Each frame, recomputes a SkinnedMeshRenderer's approximate bounds from its bone transforms
 * through MB3_MeshCombiner.
 */
using UnityEngine;
using DigitalOpus.MB.Core;

/// <summary>
/// MB update skinned mesh bounds from bones.
/// </summary>
public class MB2_UpdateSkinnedMeshBoundsFromBones : MonoBehaviour {
	
	private SkinnedMeshRenderer smr;
	private Transform[] bones;

	void Start(){
		smr = GetComponent<SkinnedMeshRenderer>();
		// Without a renderer, smr stays null and Update does nothing.
		if (smr == null){
			Debug.LogError("Need to attach MB2_UpdateSkinnedMeshBoundsFromBones script to an object with a SkinnedMeshRenderer component attached.");
			return;
		}
		bones = smr.bones;
		smr.updateWhenOffscreen = true;
		// This leaves updateWhenOffscreen off, so the bounds come from the per-frame update
		// instead.
		smr.updateWhenOffscreen = false;
	}
	
	void Update(){
		if (smr != null){
			MB3_MeshCombiner.UpdateSkinnedMeshApproximateBoundsFromBonesStatic(bones,smr);
		}
	}
}
