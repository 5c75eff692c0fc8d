/*
 * The HUD is found once with FindObjectOfType and cached. AlertRemain shows the seconds left, but
 * only inside the alert window.
 */
using UnityEngine;

/// <summary>
/// Level HUD: time gauge, clock hand, star count and the few-seconds-left alert.
/// </summary>
public class InfomationUI : MonoBehaviour
{
    static InfomationUI _instance;

    public static InfomationUI instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(InfomationUI)) as InfomationUI;
            }
            return _instance;
        }
    }

    public UISprite remainTimeGauge;
    public Transform remainTimeClockHand;
    public UILabel currentStarLabel;
    public UILabel alertLabel;
    public int alertSeconds = 10;

    public void AlertRemain(int seconds)
    {
        // The label shows from 1 up to alertSeconds. With 10, both 10 and 1 show their number,
        // while 11 and 0 hide the label.
        bool show = seconds > 0 && seconds <= alertSeconds;
        alertLabel.gameObject.SetActive(show);
        if (show)
        {
            alertLabel.text = seconds.ToString();
        }
    }
}
