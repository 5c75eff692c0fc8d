/*
 * Removes its object destroyTime seconds after activation, either by Destroy or, when
 * useObjectPool is set, by handing it back to ObjectPool.
 */
using UnityEngine;

public class DestroyTimer : MonoBehaviour {

    public float destroyTime;
    public bool useObjectPool;

    int enableCount = 0;
	void Start () {
        if (!useObjectPool) {
            Init();
        }
	}

    void OnEnable() {
        enableCount++;
        // Pooled objects arm the timer only from their second enable onward, and a destroyTime of
        // zero or less never arms it.
        if (useObjectPool && enableCount > 1) {
            print("on enable " + gameObject.name);
            Init();
        }
    }

    void Init() {
        if (destroyTime > 0f) {
            Invoke("Execute", destroyTime);
        }
    }
	
	void Update () {
	}

    void Execute() {
        if (useObjectPool) {
            ObjectPool.instance.ReleaseGameObject(gameObject);
        }
        else {
            Destroy(gameObject);
        }
    }
}
