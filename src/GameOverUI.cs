using UnityEngine;

/// <summary>
/// Game-over screen: the normal panel, or the ranking panel with the score and the best score.
/// Hidden until GameManger shows it.
/// </summary>
public class GameOverUI : MonoBehaviour
{
    static GameOverUI _instance;

    public static GameOverUI instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(GameOverUI)) as GameOverUI;
            }
            return _instance;
        }
    }

    public GameObject normalPanel;
    public GameObject rankingPanel;
    public UILabel scoreLabel;
    public UILabel bestLabel;

    void Awake()
    {
        _instance = this;
        gameObject.SetActive(false);
    }

    public void OnNormal()
    {
        normalPanel.SetActive(true);
        rankingPanel.SetActive(false);
    }

    public void OnRanking(int score, int best)
    {
        normalPanel.SetActive(false);
        rankingPanel.SetActive(true);
        scoreLabel.text = score.ToString();
        bestLabel.text = best.ToString();
    }
}
