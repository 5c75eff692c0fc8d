using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Standalone check that activates Play Games, signs in and shows the leaderboard.
/// </summary>
public class TestForGooglePlayGameServices : MonoBehaviour {
  void Awake() {
    PlayGamesPlatform.Activate();
    Social.localUser.Authenticate((bool success) => {
      Debug.Log("login: " + success);
    });
  }

  // Use this for initialization
  void Start() {
    Debug.Log("Showing Leaderboard");
    // Runs right after the sign-in request, which can still be pending at this point.
    Social.ShowLeaderboardUI();
  }

  // Update is called once per frame
  void Update() {
  
  }

  void OnMouseDown() {
    Debug.Log("Showing Leaderboard");
    Social.ShowLeaderboardUI();
  }
}
