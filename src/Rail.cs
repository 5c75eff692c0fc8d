/*
 * While not stopped and current in GameManger, it moves the current player group point to point at
 * speed units per second, calling OnGameClear once on reaching the last.
 */
using UnityEngine;

/// <summary>
/// Moves the player group along its points; reaching the last one clears the level.
/// </summary>
public class Rail : MonoBehaviour
{
    public Transform[] points;
    public float totalTime;
    public float speed = 10f;
    public bool stopped;
    int next;

    void Update()
    {
        GameManger gm = GameManger.instance;
        if (stopped || gm.currentRail != this || next >= points.Length)
        {
            return;
        }
        Transform group = gm.currentPlayerGroup.transform;
        group.position = Vector3.MoveTowards(group.position, points[next].position, speed * Time.deltaTime);
        // MoveTowards lands exactly on the target once within reach, so the exact comparison
        // holds.
        if (group.position == points[next].position)
        {
            next++;
            if (next == points.Length)
            {
                gm.OnGameClear();
            }
        }
    }

    public void Stop()
    {
        stopped = true;
    }
}
