// Stands in for the native plugins' message channel: SDK replies reach the game on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Queues SDK replies and delivers them on the next frame (Update of a hidden object).</summary>
public class PluginCallbacks : MonoBehaviour
{
    static readonly Queue<Action> pending = new Queue<Action>();
    static PluginCallbacks runner;

    /// <summary>
    /// Test only: drops pending replies and puts every SDK stand-in back to its first state: nothing shown or posted,
    /// no test accounts, no armed purchase, no event subscribers (e.g. after Host.Reset, whose objects never unsubscribe).
    /// </summary>
    public static void Reset()
    {
        pending.Clear();
        EtceteraAndroid.Reset();
        FacebookAndroid.Reset();
        TwitterAndroid.Reset();
        GoogleIAB.Reset();
        AdColony.OnVideoFinished = null;
    }

    internal static void Post(Action reply)
    {
        pending.Enqueue(reply);
        if (runner == null)
        {
            GameObject go = new GameObject("PluginCallbacks");
            DontDestroyOnLoad(go);
            runner = go.AddComponent<PluginCallbacks>();
        }
    }

    internal static void Log(string sdk, string text)
    {
        Debug.Log("[" + sdk + "] " + text);
    }

    /// <summary>Delivers the replies queued so far; replies they queue wait for the next frame.</summary>
    void Update()
    {
        for (int n = pending.Count; n > 0 && pending.Count > 0; n--)
            pending.Dequeue()();
    }

    void OnDestroy() { if (runner == this) runner = null; }
}
