using UnityEngine;

/// <summary>
/// Holds the level id of a level star.
/// </summary>
public class CommonButton : MonoBehaviour {
	public int id;
}
