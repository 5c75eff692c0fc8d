// Stand-in for Mesh Baker: the skinned mesh's bounds from its bones.
using UnityEngine;

namespace DigitalOpus.MB.Core
{
    public class MB3_MeshCombiner
    {
        /// <summary>Sets smr.localBounds to the box around the bones' positions in smr's local space.</summary>
        public static void UpdateSkinnedMeshApproximateBoundsFromBonesStatic(Transform[] bones, SkinnedMeshRenderer smr)
        {
            Bounds b = new Bounds();
            for (int i = 0; i < bones.Length; i++)
            {
                Vector3 p = smr.transform.InverseTransformPoint(bones[i].position);
                if (i == 0) b = new Bounds(p, Vector3.zero);
                else b.Encapsulate(p);
            }
            smr.localBounds = b;
        }
    }
}
