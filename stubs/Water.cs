// Stand-in for Unity's Standard Assets water (renderer): keeps the last tile and camera handed to it.
using UnityEngine;

public abstract class WaterRendererBase : MonoBehaviour
{
    public Transform lastTile;
    public Camera lastCamera;

    public void WaterTileBeingRendered(Transform tr, Camera currentCam)
    {
        lastTile = tr;
        lastCamera = currentCam;
    }
}

public class PlanarReflection : WaterRendererBase { }

public class WaterBase : WaterRendererBase { }
