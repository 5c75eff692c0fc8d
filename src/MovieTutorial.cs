/*
 * Gives the scene's MovieTutorial, found on first use. OnTutorialComplete shows the completion
 * message, which the scenes build hidden.
 */
using UnityEngine;

public class MovieTutorial : MonoBehaviour
{
    static MovieTutorial _instance;

    public static MovieTutorial instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(MovieTutorial)) as MovieTutorial;
            }
            return _instance;
        }
    }

    public GameObject completeMessage;

    public void OnTutorialComplete()
    {
        completeMessage.SetActive(true);
    }
}
