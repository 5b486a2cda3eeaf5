/*
 * Subclasses FuseAPI with two public flags; Unity adds both required components when attached.
 */
using UnityEngine;

[RequireComponent (typeof (FuseAPI_PushNotification))]
[RequireComponent(typeof(FuseAPI_Prime31StoreKit))]
public class FuseAPI_iOS : FuseAPI
{
    public bool persistent = true;
    
    public bool registerForPushNotifications = true;
}
