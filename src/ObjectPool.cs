/*
 * The pool is found on first use through instance.
 */
using UnityEngine;

/// <summary>
/// Keeps released objects hidden under its own transform.
/// </summary>
public class ObjectPool : MonoBehaviour
{
    static ObjectPool _instance;

    public static ObjectPool instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(ObjectPool)) as ObjectPool;
            }
            return _instance;
        }
    }

    public void ReleaseGameObject(GameObject obj)
    {
        obj.SetActive(false);
        // The object is hidden first. Assigning transform.parent keeps the object's world
        // position, so it stays where it was, only now inactive under the pool.
        obj.transform.parent = transform;
    }
}
