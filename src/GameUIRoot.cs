/*
 * Gives the scene's GameUIRoot, found with FindObjectOfType on first use, then cached again after
 * destruction.
 */
using UnityEngine;

public class GameUIRoot : MonoBehaviour
{
    static GameUIRoot _instance;

    public static GameUIRoot instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(GameUIRoot)) as GameUIRoot;
            }
            return _instance;
        }
    }
}
