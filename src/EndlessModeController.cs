/*
 * Spawns each wave along +x from its own position and registers every enemy here.
 * Enemy.InitWithHierarchy therefore skips them, and each enemy's OnDestroy unregisters it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sends a new wave of enemies, registered with GameManger, once the last wave is gone.
/// </summary>
public class EndlessModeController : MonoBehaviour
{
    public GameObject enemyPrefab;
    public int waveSize = 3;
    public float spacing = 5f;
    public int wave;
    public bool stopped;
    List<Enemy> lastWave = new List<Enemy>();

    void Update()
    {
        // Unity's null check counts destroyed enemies as gone. On the first Update the list is
        // empty, so wave one spawns at once.
        if (stopped || lastWave.Exists(e => e != null))
        {
            return;
        }
        lastWave.Clear();
        for (int i = 0; i < waveSize; i++)
        {
            GameObject go = (GameObject)Instantiate(enemyPrefab, transform.position + Vector3.right * (i * spacing), transform.rotation);
            Enemy enemy = go.GetComponent<Enemy>();
            GameManger.instance.RegisterEnemy(enemy);
            enemy.registered = true;
            lastWave.Add(enemy);
        }
        wave++;
    }

    public void OnGameOver()
    {
        stopped = true;
    }
}
