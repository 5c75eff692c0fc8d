/*
 * Every enemy is registered with GameManger once, either by the spawner or by InitWithHierarchy
 * for enemies placed in the scene, and unregisters itself when destroyed.
 */
using UnityEngine;

/// <summary>
/// A target. Registered enemies unregister themselves from GameManger when destroyed.
/// </summary>
public class Enemy : MonoBehaviour
{
    public bool registered;

    public static void InitWithHierarchy()
    {
        foreach (Enemy enemy in FindObjectsOfType<Enemy>())
        {
            if (!enemy.registered)
            {
                GameManger.instance.RegisterEnemy(enemy);
                enemy.registered = true;
            }
        }
    }

    void OnDestroy()
    {
        // The instance check skips the call when GameManger is already gone, for example when it
        // was destroyed first.
        if (registered && GameManger.instance)
        {
            GameManger.instance.UnregisterEnemy(this);
        }
    }

    public void OnGameOver()
    {
        enabled = false;
    }
}
