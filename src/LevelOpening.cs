/*
 * StartCameraMove must be called before Update moves anything, because it takes the pivot from
 * GameManger, records where the pivot starts and sets moving.
 */
using UnityEngine;

/// <summary>
/// Moves the camera pivot from the opening view to the player group over moveTime.
/// </summary>
public class LevelOpening : MonoBehaviour
{
    static LevelOpening _instance;

    public static LevelOpening instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(LevelOpening)) as LevelOpening;
            }
            return _instance;
        }
    }

    public float moveTime = 2f;
    public bool moving;
    Transform pivot;
    Vector3 from;
    float elapsed;

    public void StartCameraMove()
    {
        pivot = GameManger.instance.cameraPivot.transform;
        from = pivot.position;
        elapsed = 0f;
        moving = true;
    }

    void Update()
    {
        if (!moving)
        {
            return;
        }
        elapsed += Time.deltaTime;
        // The player group's position is read every frame, so a moving group is still followed.
        // Lerp clamps t at 1, so the last frame lands exactly on the group. With moveTime 2 at 30
        // frames a second, the move takes about 60 frames.
        pivot.position = Vector3.Lerp(from, GameManger.instance.currentPlayerGroup.transform.position, elapsed / moveTime);
        if (elapsed >= moveTime)
        {
            moving = false;
        }
    }
}
