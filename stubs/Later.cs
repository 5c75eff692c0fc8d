// Stand-in helper for the ad stand-ins: runs an action once, on a later frame.
using UnityEngine;

internal class Later : MonoBehaviour
{
    System.Action action;

    public static void Run(System.Action a)
    {
        GameObject go = new GameObject("Later");
        DontDestroyOnLoad(go);
        go.AddComponent<Later>().action = a;
    }

    void Update()
    {
        if (action == null) return;
        System.Action a = action;
        action = null;
        Destroy(gameObject);
        a();
    }
}
