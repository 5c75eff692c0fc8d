/*
 * Switches the sprite to the purchased image by its sprite name.
 */
using UnityEngine;

public class NoAd : MonoBehaviour {
	public UISprite sprite;

	public void ShowPurchasedSprite() {
		sprite.spriteName = "noad_purchased";
	}
}
