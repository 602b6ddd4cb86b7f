// Stand-in for NGUI 2.x's tweens (UITweener, TweenPosition, TweenScale, TweenAlpha): each plays once over
// duration seconds of real time (NGUI's tweens ignore Time.timeScale), then disables itself and sends
// callWhenFinished to eventReceiver.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn }

    public Method method = Method.Linear;
    public float duration = 1f;
    public GameObject eventReceiver;
    public string callWhenFinished;

    float factor, lastTime;

    void OnEnable() { lastTime = Time.realtimeSinceStartup; }

    void Update()
    {
        float delta = Time.realtimeSinceStartup - lastTime;
        lastTime = Time.realtimeSinceStartup;
        factor += duration > 0f ? delta / duration : 1f;
        if (factor < 1f) { Sample(factor); return; }
        factor = 1f;
        Sample(1f);
        enabled = false;
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
    }

    void Sample(float f)
    {
        if (method == Method.EaseIn) f = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - f));
        OnUpdate(f);
    }

    protected abstract void OnUpdate(float f);

    /// <summary>Puts the tween back at its start (its from value), to be played again.</summary>
    public void Reset()
    {
        factor = 0f;
        Sample(0f);
    }

    /// <summary>Starts a tween of this kind on the object (reusing the one it has) from the beginning.</summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.duration = duration;
        comp.factor = 0f;
        comp.enabled = true;
        return comp;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;

    protected override void OnUpdate(float f) { transform.localPosition = from * (1f - f) + to * f; }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = go.transform.localPosition;
        comp.to = pos;
        return comp;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;

    protected override void OnUpdate(float f) { transform.localScale = from * (1f - f) + to * f; }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = go.transform.localScale;
        comp.to = scale;
        return comp;
    }
}

/// <summary>Fades the first widget on the object or under it (its colour's alpha).</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;

    protected override void OnUpdate(float f)
    {
        UIWidget widget = GetComponentInChildren<UIWidget>();
        if (widget != null) widget.alpha = Mathf.Lerp(from, to, f);
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        UIWidget widget = go.GetComponentInChildren<UIWidget>();
        comp.from = widget != null ? widget.alpha : 0f;
        comp.to = alpha;
        return comp;
    }
}
