/*
 * ShowAlertButton turns on the badge, which the scenes build hidden.
 */
using UnityEngine;

public class AlertButton : MonoBehaviour {
	public GameObject badge;

	public void ShowAlertButton() {
		badge.SetActive(true);
	}
}
