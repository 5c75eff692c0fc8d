using UnityEngine;

/// <summary>
/// Spawns its prefab at its own position every interval seconds until stopped.
/// </summary>
public class Instanciator : MonoBehaviour
{
    public GameObject prefab;
    public float interval = 2f;

    void Start()
    {
        InvokeRepeating("Spawn", interval, interval);
    }

    void Spawn()
    {
        Instantiate(prefab, transform.position, transform.rotation);
    }

    public void Stop()
    {
        CancelInvoke();
    }
}
