/*
 * Gives the scene's GUIGroup, found with FindObjectOfType on first use, then cached.
 */
using UnityEngine;

public class GUIGroup : MonoBehaviour
{
    static GUIGroup _instance;

    public static GUIGroup instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(GUIGroup)) as GUIGroup;
            }
            return _instance;
        }
    }
}
