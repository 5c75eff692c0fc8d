/*
 * Moves in world space by speed units per second until Stop sets stopped.
 */
using UnityEngine;

public class Scroller : MonoBehaviour
{
    public Vector3 speed;
    public bool stopped;

    void Update()
    {
        if (!stopped)
        {
            transform.position += speed * Time.deltaTime;
        }
    }

    public void Stop()
    {
        stopped = true;
    }
}
