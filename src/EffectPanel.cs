/*
 * The instance property finds the scene's EffectPanel on first use and caches it. Init hides every
 * effect object.
 */
using UnityEngine;

public class EffectPanel : MonoBehaviour
{
    static EffectPanel _instance;

    public static EffectPanel instance
    {
        get
        {
            // The search runs again once the cached panel is destroyed, because a destroyed Unity
            // object compares equal to null.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(EffectPanel)) as EffectPanel;
            }
            return _instance;
        }
    }

    public GameObject[] effects;

    public void Init()
    {
        foreach (GameObject effect in effects)
        {
            effect.SetActive(false);
        }
    }
}
