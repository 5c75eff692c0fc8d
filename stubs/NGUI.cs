// Stand-in for NGUI: the widgets, button, root and tweens the game touches; tweens really run over time.
using UnityEngine;

public class UIRect : MonoBehaviour
{
    public virtual float alpha { get; set; } = 1f;
}

public class UIWidget : UIRect
{
    public int width = 100, height = 100;
}

public class UILabel : UIWidget
{
    public string text = "";
    public NGUIText.Alignment alignment;
}

public class UISprite : UIWidget
{
    public string spriteName;
    public float fillAmount = 1f;
}

public class UIPanel : UIRect { }

public class UIRoot : MonoBehaviour { }

public class UIButton : MonoBehaviour { }

public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right, Justified }
}

/// <summary>
/// Plays while enabled: after delay, runs the factor from 0 to 1 over duration, then disables itself.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f, delay;
    public bool ignoreTimeScale = true;
    float elapsed;

    public void ResetToBeginning() { elapsed = 0f; OnUpdate(0f); }

    public void Play() { enabled = true; }

    void Update()
    {
        elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (elapsed < delay) return;
        float f = duration > 0f ? Mathf.Clamp01((elapsed - delay) / duration) : 1f;
        OnUpdate(f);
        // Finishes after a single run; NGUI's tweener can also loop or ping-pong by its style and
        // calls its finish callbacks, which this stub lacks.
        if (f >= 1f) enabled = false;
    }

    protected abstract void OnUpdate(float factor);
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;

    protected override void OnUpdate(float factor)
    {
        UIRect rect = GetComponent<UIRect>();
        if (rect != null) rect.alpha = Mathf.Lerp(from, to, factor);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;

    protected override void OnUpdate(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }
}
