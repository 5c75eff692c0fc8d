/*
 * Shows or hides the character model when asked, and sets stopped when the game is over.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
    public GameObject characterModel;
    public bool stopped;

    public void SetCharacterDrawMode(bool draw)
    {
        characterModel.SetActive(draw);
    }

    public void OnGameOver()
    {
        stopped = true;
    }
}
