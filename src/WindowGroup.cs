using UnityEngine;

/// <summary>
/// Shows one window of its group at a time (0 settings, 1 share, 2 sign-in, 3 endless, 4 debug,
/// 5 purchase) and the sign-in or sign-out button for the auth state.
/// </summary>
public class WindowGroup : MonoBehaviour {
	public GameObject[] windows;
	public GameObject signInButton;
	public GameObject signOutButton;

	bool authenticated;

	public void OpenWindow(int index) {
		for(int i = 0; i < windows.Length; i++) {
			if(windows[i] != null) {
				windows[i].SetActive(i == index);
			}
		}
	}

	public void CloseWindow() {
		OpenWindow(-1);
	}

	public void SetAuthState(bool state) {
		authenticated = state;
	}

	public void SetUpSignInButton() {
		signInButton.SetActive(!authenticated);
		signOutButton.SetActive(authenticated);
	}

	public void CheckAuthState(bool state) {
		if(state != authenticated) {
			SetAuthState(state);
			SetUpSignInButton();
		}
	}
}
