// Stands in for the Fuse, AdColony, Applifier Impact and AdsManager ad/analytics SDKs: no ads, no campaigns.
using System;
using System.Collections;
using System.Text;
using UnityEngine;

/// <summary>Fuse session and analytics events (printed only).</summary>
public class FuseAPI : MonoBehaviour
{
    public static void StartSession(string appId)
    {
        PluginCallbacks.Log("FuseAPI", "start session");
    }

    public static void RegisterEvent(string name, Hashtable parameters)
    {
        StringBuilder sb = new StringBuilder();
        if (parameters != null)
            foreach (DictionaryEntry e in parameters) sb.Append(' ').Append(e.Key).Append('=').Append(e.Value);
        PluginCallbacks.Log("FuseAPI", "event " + name + sb);
    }
}

/// <summary>Fuse's push-notification hook component (nothing to do here).</summary>
public class FuseAPI_PushNotification : MonoBehaviour
{
}

public static class AdColony
{
    /// <summary>Called when a video ad ends (argument: whether an ad was shown). No ad ever plays here.</summary>
    public static Action<bool> OnVideoFinished;

    public static void Configure(string appVersion, string appId, params string[] zoneIds)
    {
        PluginCallbacks.Log("AdColony", "configure version " + appVersion + ", " + (zoneIds == null ? 0 : zoneIds.Length) + " zone(s): no ads available");
    }
}

public static class ApplifierImpactMobile
{
    // No campaign ever becomes available, opens, closes or plays, so only the fetch failure is reported.
    public static void setCampaignsAvailableDelegate(Action handler) { }
    public static void setCloseDelegate(Action handler) { }
    public static void setOpenDelegate(Action handler) { }
    public static void setVideoCompletedDelegate(Action<string, bool> handler) { }
    public static void setVideoStartedDelegate(Action handler) { }

    /// <summary>The campaign fetch fails (no campaigns), reported next frame.</summary>
    public static void setCampaignsFetchFailedDelegate(Action handler)
    {
        PluginCallbacks.Post(() =>
        {
            PluginCallbacks.Log("ApplifierImpactMobile", "campaigns fetch failed: no campaigns");
            handler?.Invoke();
        });
    }
}

public static class AdsManager
{
    public static void displayFullScreenAds(string tag)
    {
        PluginCallbacks.Log("AdsManager", "full-screen ad '" + tag + "': no ad available");
    }
}
