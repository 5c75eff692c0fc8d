using UnityEngine;

/// <summary>
/// Flies to its target and destroys the enemy it touches, and itself.
/// </summary>
public class Shot : MonoBehaviour
{
    public Transform target;
    public float speed = 50f;

    void Update()
    {
        if (target)
        {
            transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
        }
    }

    void OnTriggerEnter(Collider c)
    {
        Enemy enemy = c.GetComponent<Enemy>();
        if (enemy)
        {
            Destroy(enemy.gameObject);
            Destroy(gameObject);
        }
    }

    public void OnGameOver()
    {
        enabled = false;
    }
}
