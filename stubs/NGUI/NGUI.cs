// Stand-in for the NGUI widgets and tweens the game uses (UILabel, UISprite, TweenPosition,
// TweenScale, TweenAlpha, TweenColor): widgets keep their values; a tween moves its value over its
// duration while enabled and, when a one-shot play ends, calls what the scene hooked to onFinished.
using UnityEngine;
using UnityEngine.Events;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    float fill = 1f;
    /// <summary>Kept within 0..1.</summary>
    public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
}

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public Style style = Style.Once;
    public float duration = 1f;
    /// <summary>
    /// A UnityEvent in this stub; NGUI's onFinished is a list of EventDelegate entries, so handlers
    /// are hooked up differently there.
    /// </summary>
    public UnityEvent onFinished = new UnityEvent();
    float factor;
    float direction = 1f;

    public float tweenFactor { get { return factor; } }

    void Update()
    {
        // Always advances on unscaled time and linearly from the first frame; NGUI's tweener also
        // has a delay, an animation curve that shapes the factor, and an ignoreTimeScale switch.
        factor += direction * Time.unscaledDeltaTime / Mathf.Max(duration, 0.0001f);
        if (style == Style.Loop && factor > 1f) factor -= 1f;
        if (style == Style.PingPong && (factor > 1f || factor < 0f))
        {
            factor = Mathf.Clamp01(factor);
            direction = -direction;
        }
        bool done = style == Style.Once && (direction > 0f ? factor >= 1f : factor <= 0f);
        factor = Mathf.Clamp01(factor);
        Sample(factor);
        if (done)
        {
            enabled = false;
            onFinished.Invoke();
        }
    }

    protected abstract void Sample(float f);

    public void PlayForward() { Play(1f); }
    public void PlayReverse() { Play(-1f); }
    void Play(float dir)
    {
        direction = dir;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        factor = direction < 0f ? 1f : 0f;
        Sample(factor);
    }

    protected static Color Lerp(Color a, Color b, float t)
    {
        return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void Sample(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    protected override void Sample(float f)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w) w.color.a = Mathf.Lerp(from, to, f);
    }
}

public class TweenColor : UITweener
{
    public Color from = Color.white, to = Color.white;

    /// <summary>The colour of the widget on this object.</summary>
    public Color color
    {
        get { UIWidget w = GetComponent<UIWidget>(); return w ? w.color : Color.white; }
        set { UIWidget w = GetComponent<UIWidget>(); if (w) w.color = value; }
    }

    protected override void Sample(float f) { color = Lerp(from, to, f); }
}
