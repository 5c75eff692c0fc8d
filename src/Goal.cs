using UnityEngine;

public class Goal : MonoBehaviour {

    public Collider collider;
    

	// Use this for initialization
    void Start()
    {
        collider = GetComponent<Collider>();
    }

	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Destroys only the entering Collider component, not the player's GameObject.
    /// </summary>
    void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.CompareTag("Player"))
        {
            Destroy(c);
        }
    }
}
