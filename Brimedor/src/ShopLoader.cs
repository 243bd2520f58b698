/*
 * Subscribes to push notifications on Start and picks out shop-link notifications received at
 * launch, reading the shop item name from each.
 */
using System;
using Facebook.Unity;
using Brimedor;
using Brimedor.Assets;
using SimpleJSON;

public class ShopLoader  : Singleton<ShopLoader> {

    public void Start()
    {
        // Without a push service instance nothing subscribes, so no notifications reach this
        // loader.
        if(Singleton<PushService>.HasInstance())    
            Singleton<PushService>.Instance.NotificationReceivedEvent += OnNotificationReceived;
    }

    /// <summary>
    /// Only shop-link notifications that arrived while launching are considered; others return
    /// early.
    /// </summary>
    void OnNotificationReceived(PushService.PushNotification pushNotification)
    {
        if(pushNotification.Type != PushService.NotificationType.ShopLink)
            return;

        if(!pushNotification.ReceivedAtLaunch)
            return;
        
        string item = pushNotification.ShopItemName;
    }
    
}
