/*
 * Star pickup effect that restarts its child tweens each time it is enabled. DestroyStar adds one
 * star to the count and removes the object after a delay, through ObjectPool when the static flag
 * is set and by Destroy otherwise.
 */
using UnityEngine;

public class StarEffect : MonoBehaviour {

    public static bool isAdministeredByObjectPool = true;

	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable() {
        UITweener[] tweeners = GetComponentsInChildren<UITweener>();
        foreach (UITweener tweener in tweeners) {
            tweener.ResetToBeginning();
            tweener.enabled = true;
        }
    }

    void PlayParticle() {
        GetComponent<ParticleSystem>().Play();
    }

    public void DestroyStar(float time, float countUpDelay) {
        GameManger.instance.ChangeStarNum(1, countUpDelay);
        if(isAdministeredByObjectPool) {
            Invoke("ReleaseGameObject", time);
        }
        else {
            Destroy(gameObject, time);
        }
    }

    /// <summary>
    /// Child tweens and iTween are stopped first so the pooled object stays idle until OnEnable
    /// restarts them.
    /// </summary>
    void ReleaseGameObject() {
        if(isAdministeredByObjectPool) {
            UITweener[] tweeners = GetComponentsInChildren<UITweener>();
            foreach (UITweener tweener in tweeners) {
                tweener.enabled = false;
            }
            iTween.Stop(this.gameObject);
        }
        ObjectPool.instance.ReleaseGameObject(gameObject);
    }
}
