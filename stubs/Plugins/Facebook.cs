// Stands in for Prime31's Facebook Android plugin: no account on this machine unless a test opens one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Prime31
{
    /// <summary>An error reported by a Prime31 plugin.</summary>
    public class P31Error
    {
        public string message { get; private set; }
        public P31Error(string message) { this.message = message; }
        public override string ToString() { return message; }
    }

    public enum HTTPVerb { GET }

    /// <summary>The Graph API entry point.</summary>
    public class Facebook
    {
        public static readonly Facebook instance = new Facebook();

        /// <summary>
        /// Calls back next frame with (null, reply given to FacebookAndroid.OpenSessionForTest) while a session is
        /// open, else with (error, null).
        /// </summary>
        public void graphRequest(string path, HTTPVerb verb, Action<string, object> completionHandler)
        {
            PluginCallbacks.Log("Facebook", "graph request " + verb + " " + path);
            bool open = FacebookAndroid.IsSessionOpen;
            object reply = FacebookAndroid.graphReply;
            PluginCallbacks.Post(() =>
            {
                if (completionHandler == null) return;
                if (open) completionHandler(null, reply);
                else completionHandler("No open Facebook session", null);
            });
        }
    }

    public static class Utils
    {
        /// <summary>Prints an object, dictionaries and lists included.</summary>
        public static void logObject(object obj)
        {
            StringBuilder sb = new StringBuilder();
            Append(sb, obj, 0);
            Debug.Log(sb.ToString());
        }

        static void Append(StringBuilder sb, object obj, int depth)
        {
            string pad = new string(' ', 2 * depth);
            if (obj is IDictionary dict)
            {
                sb.Append("{\n");
                foreach (DictionaryEntry e in dict)
                {
                    sb.Append(pad).Append("  ").Append(e.Key).Append(": ");
                    Append(sb, e.Value, depth + 1);
                    sb.Append('\n');
                }
                sb.Append(pad).Append('}');
            }
            else if (obj is IEnumerable list && !(obj is string))
            {
                sb.Append("[\n");
                foreach (object item in list)
                {
                    sb.Append(pad).Append("  ");
                    Append(sb, item, depth + 1);
                    sb.Append('\n');
                }
                sb.Append(pad).Append(']');
            }
            else sb.Append(obj == null ? "null" : obj.ToString());
        }
    }
}

public static class FacebookAndroid
{
    static bool accountForTest;
    internal static object graphReply;

    /// <summary>Whether a Facebook session is open (only after a login that a test allowed).</summary>
    internal static bool IsSessionOpen { get; private set; }

    /// <summary>Parameters of the last share dialog shown (null if none yet).</summary>
    public static Dictionary<string, object> LastShareDialog { get; private set; }

    /// <summary>
    /// Test only. Puts a Facebook account on this machine: logins then open a session (sessionOpenedEvent) and
    /// Facebook.instance.graphRequest answers with <paramref name="graphReply"/> (e.g. a Dictionary&lt;string, object&gt;
    /// as the SDK's JSON would be). Passing null removes the account and closes the session.
    /// </summary>
    public static void OpenSessionForTest(object graphReply)
    {
        accountForTest = graphReply != null;
        FacebookAndroid.graphReply = graphReply;
        if (!accountForTest) IsSessionOpen = false;
    }

    internal static void Reset()
    {
        accountForTest = false; graphReply = null; IsSessionOpen = false; LastShareDialog = null;
        FacebookManager.ClearSubscribers();
    }

    public static void init(bool printDebugOutput)
    {
        PluginCallbacks.Log("FacebookAndroid", "init");
    }

    public static void loginWithReadPermissions(string[] permissions)
    {
        PluginCallbacks.Log("FacebookAndroid", "login with read permissions " + string.Join(",", permissions ?? new string[0]));
        if (accountForTest)
        {
            IsSessionOpen = true;
            PluginCallbacks.Post(FacebookManager.RaiseSessionOpened);
        }
        else
            PluginCallbacks.Post(() => FacebookManager.RaiseLoginFailed(new Prime31.P31Error("Login failed: no Facebook account on this device")));
    }

    public static void logout()
    {
        IsSessionOpen = false;
        PluginCallbacks.Log("FacebookAndroid", "logout");
    }

    /// <summary>Kept as LastShareDialog; completes next frame with facebookComposerCompletedEvent(session open).</summary>
    public static void showFacebookShareDialog(Dictionary<string, object> parameters)
    {
        LastShareDialog = parameters;
        StringBuilder sb = new StringBuilder();
        if (parameters != null)
            foreach (KeyValuePair<string, object> kv in parameters) sb.Append(' ').Append(kv.Key).Append('=').Append(kv.Value);
        PluginCallbacks.Log("FacebookAndroid", "share dialog" + sb);
        bool posted = IsSessionOpen;
        PluginCallbacks.Post(() => FacebookManager.RaiseComposerCompleted(posted));
    }
}

#pragma warning disable CS0067, CS0414 // dialog, graph-request and reauthorization events: never raised here
public static class FacebookManager
{
    public static event Action sessionOpenedEvent;
    public static event Action<Prime31.P31Error> loginFailedEvent;
    public static event Action<string> dialogCompletedWithUrlEvent;
    public static event Action<Prime31.P31Error> dialogFailedEvent;
    public static event Action<object> graphRequestCompletedEvent;
    public static event Action<Prime31.P31Error> graphRequestFailedEvent;
    public static event Action<bool> facebookComposerCompletedEvent;
    public static event Action<Prime31.P31Error> reauthorizationFailedEvent;
    public static event Action reauthorizationSucceededEvent;

    internal static void ClearSubscribers()
    {
        sessionOpenedEvent = null; loginFailedEvent = null; dialogCompletedWithUrlEvent = null; dialogFailedEvent = null;
        graphRequestCompletedEvent = null; graphRequestFailedEvent = null; facebookComposerCompletedEvent = null;
        reauthorizationFailedEvent = null; reauthorizationSucceededEvent = null;
    }

    internal static void RaiseSessionOpened()
    {
        PluginCallbacks.Log("FacebookManager", "sessionOpenedEvent");
        sessionOpenedEvent?.Invoke();
    }

    internal static void RaiseLoginFailed(Prime31.P31Error error)
    {
        PluginCallbacks.Log("FacebookManager", "loginFailedEvent: " + error);
        loginFailedEvent?.Invoke(error);
    }

    internal static void RaiseComposerCompleted(bool didSucceed)
    {
        PluginCallbacks.Log("FacebookManager", "facebookComposerCompletedEvent(" + didSucceed + ")");
        facebookComposerCompletedEvent?.Invoke(didSucceed);
    }
}
#pragma warning restore CS0067, CS0414
