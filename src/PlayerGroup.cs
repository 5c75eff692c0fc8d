using UnityEngine;

/// <summary>
/// The player's group (character and camera pivot); the current Rail moves it.
/// </summary>
public class PlayerGroup : MonoBehaviour
{
}
