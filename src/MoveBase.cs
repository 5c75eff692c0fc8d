/*
 * Moves in world space by velocity units per second; BrakeAndStop zeroes the velocity at once.
 */
using UnityEngine;

public class MoveBase : MonoBehaviour
{
    public Vector3 velocity;

    void Update()
    {
        transform.position += velocity * Time.deltaTime;
    }

    public void BrakeAndStop()
    {
        velocity = Vector3.zero;
    }
}
