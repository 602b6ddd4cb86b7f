// Stand-in for iTween's MoveTo: a component on the target that moves it to "position" over "time" seconds
// (default 1) with iTween's default ease, easeOutExpo, in local space when "islocal", then removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 from, to;
    float time, elapsed;
    bool isLocal, begun;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>Keys are read case-blind, as iTween does; a new move replaces the one the target is making.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        var a = new Hashtable();
        foreach (DictionaryEntry e in args) a[e.Key.ToString().ToLowerInvariant()] = e.Value;
        foreach (iTween old in target.GetComponents<iTween>()) Destroy(old);
        iTween tween = target.AddComponent<iTween>();
        tween.to = (Vector3)a["position"];
        tween.time = a.ContainsKey("time") ? Convert.ToSingle(a["time"]) : 1f;
        tween.isLocal = a.ContainsKey("islocal") && (bool)a["islocal"];
    }

    void Update()
    {
        if (!begun) { begun = true; from = isLocal ? transform.localPosition : transform.position; }
        elapsed += Time.deltaTime;
        float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
        Vector3 p = t < 1f ? Vector3.Lerp(from, to, 1f - (float)Math.Pow(2, -10 * t)) : to;
        if (isLocal) transform.localPosition = p; else transform.position = p;
        if (t >= 1f) Destroy(this);
    }
}
