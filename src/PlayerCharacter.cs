/*
 * Each new touch casts a ray from the main camera. A hit on an enemy spawns a shot at the player,
 * aimed at that enemy.
 */
using UnityEngine;

/// <summary>
/// Shoots at the enemy under a new touch while controlable.
/// </summary>
public class PlayerCharacter : MonoBehaviour
{
    public bool controlable = true;
    public GameObject shotPrefab;

    void Update()
    {
        if (!controlable)
        {
            return;
        }
        foreach (Touch touch in Input.touches)
        {
            RaycastHit hit;
            // Only the Began phase counts, so a held touch shoots once. The collider that was hit
            // must have Enemy on its own object; a hit elsewhere fires nothing.
            if (touch.phase == TouchPhase.Began
                && Physics.Raycast(Camera.main.ScreenPointToRay(touch.position), out hit)
                && hit.collider.GetComponent<Enemy>())
            {
                GameObject shot = (GameObject)Instantiate(shotPrefab, transform.position, Quaternion.identity);
                shot.GetComponent<Shot>().target = hit.transform;
            }
        }
    }

    public void OnGameOver()
    {
        controlable = false;
    }
}
