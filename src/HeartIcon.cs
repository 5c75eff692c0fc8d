using UnityEngine;

/// <summary>
/// One heart of the stock; id counts from 1.
/// </summary>
public class HeartIcon : MonoBehaviour {
	public int id;

	public void SetHeartState(bool empty) {
		GetComponent<UISprite>().spriteName = empty ? "heart_empty" : "heart_full";
	}
}
