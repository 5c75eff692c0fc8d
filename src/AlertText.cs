/*
 * ShowAlertText turns on the text object, which the scenes build hidden.
 */
using UnityEngine;

public class AlertText : MonoBehaviour {
	public GameObject text;

	public void ShowAlertText() {
		text.SetActive(true);
	}
}
