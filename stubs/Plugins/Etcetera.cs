// Stands in for Prime31's Etcetera Android plugin (native alerts, web view, mail composer, progress dialog).
using System;

public static class EtceteraAndroid
{
    /// <summary>An alert as shown: title, message and button labels in the order given.</summary>
    public sealed class Alert
    {
        public string Title { get; internal set; }
        public string Message { get; internal set; }
        public string[] Buttons { get; internal set; }
        public override string ToString() { return Title + ": " + Message + " [" + string.Join(" | ", Buttons) + "]"; }
    }

    /// <summary>A mail as handed to the composer.</summary>
    public sealed class Email
    {
        public string Body { get; internal set; }
    }

    /// <summary>Last alert shown (null if none yet).</summary>
    public static Alert LastAlert { get; private set; }
    /// <summary>Every alert shown since the last reset, oldest first.</summary>
    public static System.Collections.Generic.List<Alert> AlertsShown { get; } = new System.Collections.Generic.List<Alert>();
    /// <summary>Whether the last alert is still showing (no button pressed yet).</summary>
    public static bool IsAlertShowing { get; internal set; }
    /// <summary>Url of the last web view opened (null if none yet).</summary>
    public static string LastWebViewUrl { get; private set; }
    /// <summary>Last mail composer opened (null if none yet).</summary>
    public static Email LastEmail { get; private set; }

    internal static void Reset()
    {
        LastAlert = null; AlertsShown.Clear(); IsAlertShowing = false; LastWebViewUrl = null; LastEmail = null;
        EtceteraAndroidManager.ClearSubscribers();
    }

    public static void showAlert(string title, string message, string positiveButton)
    {
        ShowAlert(title, message, new[] { positiveButton });
    }

    public static void showAlert(string title, string message, string positiveButton, string negativeButton)
    {
        ShowAlert(title, message, new[] { positiveButton, negativeButton });
    }

    static void ShowAlert(string title, string message, string[] buttons)
    {
        LastAlert = new Alert { Title = title, Message = message, Buttons = buttons };
        AlertsShown.Add(LastAlert);
        IsAlertShowing = true;
        PluginCallbacks.Log("EtceteraAndroid", "alert " + LastAlert);
    }

    public static void showWebView(string url)
    {
        LastWebViewUrl = url;
        PluginCallbacks.Log("EtceteraAndroid", "web view " + url);
    }

    public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
    {
        LastEmail = new Email { Body = text };
        PluginCallbacks.Log("EtceteraAndroid", "mail to '" + toAddress + "' subject '" + subject + "': " + text);
    }

    public static void showProgressDialog(string title, string message)
    {
        PluginCallbacks.Log("EtceteraAndroid", "progress dialog shown '" + title + "' '" + message + "'");
    }

    public static void hideProgressDialog()
    {
        PluginCallbacks.Log("EtceteraAndroid", "progress dialog hidden");
    }
}

public static class EtceteraAndroidManager
{
    /// <summary>Raised with the label of the alert button the user pressed.</summary>
    public static event Action<string> alertButtonClickedEvent;

    internal static void ClearSubscribers() { alertButtonClickedEvent = null; }

    /// <summary>
    /// Host side: the user presses the button labelled <paramref name="buttonText"/> on the last alert,
    /// which raises alertButtonClickedEvent. Throws if no alert is showing or it has no such button.
    /// </summary>
    public static void PressAlertButton(string buttonText)
    {
        EtceteraAndroid.Alert alert = EtceteraAndroid.LastAlert;
        if (alert == null || !EtceteraAndroid.IsAlertShowing || Array.IndexOf(alert.Buttons, buttonText) < 0)
            throw new InvalidOperationException("No alert with a button '" + buttonText + "' is showing (last alert: " + (alert == null ? "none" : alert.ToString()) + ")");
        EtceteraAndroid.IsAlertShowing = false;
        PluginCallbacks.Log("EtceteraAndroid", "alert button pressed: " + buttonText);
        Action<string> handler = alertButtonClickedEvent;
        if (handler != null) handler(buttonText);
    }
}
