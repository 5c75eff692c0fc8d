/*
 * The window is found or set through instance and stays hidden until Open shows it.
 */
using UnityEngine;

/// <summary>
/// Pause window, hidden until GameManger pauses the level.
/// </summary>
public class PauseWindow : MonoBehaviour
{
    static PauseWindow _instance;

    public static PauseWindow instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(PauseWindow)) as PauseWindow;
            }
            return _instance;
        }
    }

    void Awake()
    {
        // Awake sets the instance itself because the window deactivates right after, and
        // FindObjectOfType finds only active objects, so the lookup would then miss it.
        _instance = this;
        gameObject.SetActive(false);
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }
}
