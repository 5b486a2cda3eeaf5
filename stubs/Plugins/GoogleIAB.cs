// Stands in for Prime31's Google Play in-app billing plugin: billing answers, but nothing is ever paid for.
using System;
using System.Collections.Generic;

public static class GoogleIAB
{
    static bool succeedNextPurchase;

    /// <summary>Product id of the last purchase attempted (null if none yet).</summary>
    public static string LastPurchaseAttempt { get; private set; }

    /// <summary>
    /// Test only: the next purchaseProduct succeeds (purchaseSucceededEvent with a GooglePurchase for that product)
    /// instead of failing. Applies to one purchase.
    /// </summary>
    public static void SucceedNextPurchase() { succeedNextPurchase = true; }

    internal static void Reset()
    {
        succeedNextPurchase = false; LastPurchaseAttempt = null;
        GoogleIABManager.ClearSubscribers();
    }

    /// <summary>Next frame: billingSupportedEvent.</summary>
    public static void init(string publicKey)
    {
        PluginCallbacks.Log("GoogleIAB", "init");
        PluginCallbacks.Post(GoogleIABManager.RaiseBillingSupported);
    }

    /// <summary>Next frame: queryInventorySucceededEvent with no purchases and no sku details.</summary>
    public static void queryInventory(string[] skus)
    {
        PluginCallbacks.Log("GoogleIAB", "query inventory " + string.Join(",", skus ?? new string[0]));
        PluginCallbacks.Post(GoogleIABManager.RaiseQueryInventorySucceeded);
    }

    /// <summary>Next frame: purchaseFailedEvent, or purchaseSucceededEvent after SucceedNextPurchase.</summary>
    public static void purchaseProduct(string sku)
    {
        LastPurchaseAttempt = sku;
        PluginCallbacks.Log("GoogleIAB", "purchase " + sku);
        if (succeedNextPurchase)
        {
            succeedNextPurchase = false;
            GooglePurchase purchase = new GooglePurchase(sku);
            PluginCallbacks.Post(() => GoogleIABManager.RaisePurchaseSucceeded(purchase));
        }
        else
            PluginCallbacks.Post(() => GoogleIABManager.RaisePurchaseFailed("Purchase failed: no Google Play account or store on this device"));
    }
}

#pragma warning disable CS0067, CS0414 // queryInventoryFailedEvent: the inventory query never fails here
public static class GoogleIABManager
{
    public static event Action billingSupportedEvent;
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<string> queryInventoryFailedEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string> purchaseFailedEvent;

    internal static void ClearSubscribers()
    {
        billingSupportedEvent = null; queryInventorySucceededEvent = null; queryInventoryFailedEvent = null;
        purchaseSucceededEvent = null; purchaseFailedEvent = null;
    }

    internal static void RaiseBillingSupported()
    {
        PluginCallbacks.Log("GoogleIABManager", "billingSupportedEvent");
        billingSupportedEvent?.Invoke();
    }

    internal static void RaiseQueryInventorySucceeded()
    {
        PluginCallbacks.Log("GoogleIABManager", "queryInventorySucceededEvent (no purchases)");
        queryInventorySucceededEvent?.Invoke(new List<GooglePurchase>(), new List<GoogleSkuInfo>());
    }

    internal static void RaisePurchaseSucceeded(GooglePurchase purchase)
    {
        PluginCallbacks.Log("GoogleIABManager", "purchaseSucceededEvent: " + purchase.productId);
        purchaseSucceededEvent?.Invoke(purchase);
    }

    internal static void RaisePurchaseFailed(string error)
    {
        PluginCallbacks.Log("GoogleIABManager", "purchaseFailedEvent: " + error);
        purchaseFailedEvent?.Invoke(error);
    }
}
#pragma warning restore CS0067, CS0414

/// <summary>A completed purchase.</summary>
public class GooglePurchase
{
    public string productId { get; private set; }
    internal GooglePurchase(string productId) { this.productId = productId; }
    public override string ToString() { return "GooglePurchase " + productId; }
}

/// <summary>Store details of a product (the stand-in never has any).</summary>
public class GoogleSkuInfo
{
    internal GoogleSkuInfo() { }
}
