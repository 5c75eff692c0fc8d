/*
 * Gives the scene's GameClear, found with FindObjectOfType on first use, then cached again after
 * destruction.
 */
using UnityEngine;

public class GameClear : MonoBehaviour
{
    static GameClear _instance;

    public static GameClear instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(GameClear)) as GameClear;
            }
            return _instance;
        }
    }
}
