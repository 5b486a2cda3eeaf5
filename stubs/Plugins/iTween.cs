// Stands in for the iTween animation library: linear ScaleTo/MoveTo driven by the engine's frame loop.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One running tween on its GameObject. Keys (case-insensitive): "x", "y", "z" (target values; missing ones keep
/// the current value), "time" (seconds, default 1), "islocal" (MoveTo: local position), "ignoretimescale"
/// (advance by unscaled frame time), "name". A new tween of the same kind on an object replaces the running one.
/// </summary>
public class iTween : MonoBehaviour
{
    enum Kind { Scale, Move }

    Kind kind;
    bool isLocal, ignoreTimeScale, stopped;
    float duration, elapsed, lastRealtime;
    Vector3 from, to;
    string tweenName;

    /// <summary>Builds a Hashtable from alternating keys and values.</summary>
    public static Hashtable Hash(params object[] args)
    {
        if (args.Length % 2 != 0) throw new ArgumentException("iTween.Hash needs key/value pairs");
        Hashtable table = new Hashtable();
        for (int i = 0; i < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }

    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        Hashtable a = new Hashtable(StringComparer.OrdinalIgnoreCase);
        foreach (DictionaryEntry e in args) a[e.Key.ToString()] = e.Value;

        foreach (iTween running in target.GetComponents<iTween>())
            if (running.kind == kind && !running.stopped) { running.stopped = true; Destroy(running); }

        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.isLocal = a.ContainsKey("islocal") && Convert.ToBoolean(a["islocal"]);
        tween.ignoreTimeScale = a.ContainsKey("ignoretimescale") && Convert.ToBoolean(a["ignoretimescale"]);
        tween.duration = a.ContainsKey("time") ? Convert.ToSingle(a["time"]) : 1f;
        tween.tweenName = a.ContainsKey("name") ? Convert.ToString(a["name"]) : null;
        tween.lastRealtime = Time.realtimeSinceStartup;
        tween.from = tween.Current;
        Vector3 to = tween.from;
        if (a.ContainsKey("x")) to.x = Convert.ToSingle(a["x"]);
        if (a.ContainsKey("y")) to.y = Convert.ToSingle(a["y"]);
        if (a.ContainsKey("z")) to.z = Convert.ToSingle(a["z"]);
        tween.to = to;
    }

    Vector3 Current
    {
        get { return kind == Kind.Scale ? transform.localScale : isLocal ? transform.localPosition : transform.position; }
        set
        {
            if (kind == Kind.Scale) transform.localScale = value;
            else if (isLocal) transform.localPosition = value;
            else transform.position = value;
        }
    }

    void Update()
    {
        if (stopped) return;
        float now = Time.realtimeSinceStartup;
        elapsed += ignoreTimeScale ? Math.Max(0f, now - lastRealtime) : Time.deltaTime;
        lastRealtime = now;
        float t = duration > 0f ? Math.Min(elapsed / duration, 1f) : 1f;
        Current = from + (to - from) * t;
        if (t >= 1f)
        {
            stopped = true;
            Destroy(this);
        }
    }

    public override string ToString() { return "iTween " + kind + (tweenName != null ? " '" + tweenName + "'" : "") + " on " + name; }
}
