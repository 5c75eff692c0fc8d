using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps its object hidden until the player group reaches the object's z.
/// </summary>
public class WaitScript : MonoBehaviour
{
    static List<WaitScript> waiting = new List<WaitScript>();

    void Awake()
    {
        waiting.Add(this);
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        waiting.Remove(this);
    }

    public static void Wait(float z)
    {
        for (int i = waiting.Count - 1; i >= 0; i--)
        {
            if (waiting[i].transform.position.z <= z)
            {
                waiting[i].gameObject.SetActive(true);
                waiting.RemoveAt(i);
            }
        }
    }
}
