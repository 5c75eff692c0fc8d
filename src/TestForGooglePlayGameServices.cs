using System.Collections;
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
  IEnumerator Start() {
    // Waits for the sign-in requested in Awake, which can still be pending at this point.
    while (!Social.localUser.authenticated) yield return null;
    Debug.Log("Showing Leaderboard");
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
