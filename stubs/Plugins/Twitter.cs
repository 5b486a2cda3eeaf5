// Stands in for Prime31's Twitter Android plugin: no account on this machine unless a test signs one in.
using System;
using System.Collections.Generic;

public static class TwitterAndroid
{
    static string accountForTest;
    static bool loggedIn;

    /// <summary>Text of the last status update posted (null if none yet).</summary>
    public static string LastTweet { get; private set; }

    /// <summary>
    /// Test only. Puts a Twitter account named <paramref name="username"/> on this machine: showLoginDialog then
    /// logs in (loginSucceededEvent) and status updates succeed (requestDidFinishEvent). Null removes it and logs out.
    /// </summary>
    public static void SignInForTest(string username)
    {
        accountForTest = username;
        if (username == null) loggedIn = false;
    }

    internal static void Reset()
    {
        accountForTest = null; loggedIn = false; LastTweet = null;
        TwitterManager.ClearSubscribers();
    }

    public static void init(string consumerKey, string consumerSecret)
    {
        PluginCallbacks.Log("TwitterAndroid", "init");
    }

    public static bool isLoggedIn() { return loggedIn; }

    /// <summary>Next frame: loginSucceededEvent if a test account exists, else requestDidFailEvent.</summary>
    public static void showLoginDialog()
    {
        PluginCallbacks.Log("TwitterAndroid", "login dialog");
        if (accountForTest != null)
        {
            loggedIn = true;
            string name = accountForTest;
            PluginCallbacks.Post(() => TwitterManager.RaiseLoginSucceeded(name));
        }
        else
            PluginCallbacks.Post(() => TwitterManager.RaiseRequestFailed("Login failed: no Twitter account on this device"));
    }

    /// <summary>Kept as LastTweet; next frame requestDidFinishEvent if logged in, else requestDidFailEvent.</summary>
    public static void postStatusUpdate(string status)
    {
        LastTweet = status;
        PluginCallbacks.Log("TwitterAndroid", "status update: " + status);
        if (loggedIn)
        {
            Dictionary<string, object> result = new Dictionary<string, object> { { "text", status } };
            PluginCallbacks.Post(() => TwitterManager.RaiseRequestFinished(result));
        }
        else
            PluginCallbacks.Post(() => TwitterManager.RaiseRequestFailed("Not logged in to Twitter"));
    }
}

#pragma warning disable CS0067, CS0414 // tweetSheetCompletedEvent: no tweet sheet here
public static class TwitterManager
{
    public static event Action<bool> tweetSheetCompletedEvent;
    public static event Action<string> loginSucceededEvent;
    public static event Action<object> requestDidFinishEvent;
    public static event Action<string> requestDidFailEvent;

    internal static void ClearSubscribers()
    {
        tweetSheetCompletedEvent = null; loginSucceededEvent = null; requestDidFinishEvent = null; requestDidFailEvent = null;
    }

    internal static void RaiseLoginSucceeded(string username)
    {
        PluginCallbacks.Log("TwitterManager", "loginSucceededEvent: " + username);
        loginSucceededEvent?.Invoke(username);
    }

    internal static void RaiseRequestFinished(object result)
    {
        PluginCallbacks.Log("TwitterManager", "requestDidFinishEvent");
        requestDidFinishEvent?.Invoke(result);
    }

    internal static void RaiseRequestFailed(string error)
    {
        PluginCallbacks.Log("TwitterManager", "requestDidFailEvent: " + error);
        requestDidFailEvent?.Invoke(error);
    }
}
#pragma warning restore CS0067, CS0414
