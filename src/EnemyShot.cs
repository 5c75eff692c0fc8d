/*
 * Flies along its own forward at speed units per second until game over disables it.
 */
using UnityEngine;

public class EnemyShot : MonoBehaviour
{
    public float speed;

    void Update()
    {
        transform.position += transform.forward * speed * Time.deltaTime;
    }

    public void OnGameOver()
    {
        enabled = false;
    }
}
