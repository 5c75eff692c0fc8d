// Stand-in for iTween: Hash, RotateTo (turns the object over time, then sends oncomplete) and Stop.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 from, to;
    float time, elapsed;
    string oncomplete;
    GameObject target;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Stop(target);
        iTween t = target.AddComponent<iTween>();
        Vector3 e = target.transform.eulerAngles;
        t.from = e;
        t.to = new Vector3(Get(args, "x", e.x), Get(args, "y", e.y), Get(args, "z", e.z));
        t.time = Get(args, "time", 1f);
        t.oncomplete = args["oncomplete"] as string;
        t.target = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween t in target.GetComponentsInChildren<iTween>())
        {
            if (t.gameObject == target && t.enabled)
            {
                t.enabled = false;
                Destroy(t);
            }
        }
    }

    static float Get(Hashtable args, string key, float value)
    {
        return args.Contains(key) ? Convert.ToSingle(args[key]) : value;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        // Progress is linear in this stub, while iTween's default ease type is easeOutExpo.
        float f = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
        transform.eulerAngles = new Vector3(Mathf.LerpAngle(from.x, to.x, f), Mathf.LerpAngle(from.y, to.y, f), Mathf.LerpAngle(from.z, to.z, f));
        if (f < 1f) return;
        enabled = false;
        Destroy(this);
        if (oncomplete != null && target) target.SendMessage(oncomplete);
    }
}
