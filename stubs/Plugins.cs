// Stand-ins for the game's outside plug-ins: OneSignal push (keeps its init and subscription
// state), AndroidNotification local notifications (keeps the pending ones by id and prints each
// sent or cancelled), Fabric.Crashlytics (Crash throws) and AdvertisingCaller, the ad service
// (prints which ad was asked for).
using System.Collections.Generic;
using UnityEngine;

public class OSNotificationOpenedResult { }

public static class OneSignal
{
    public delegate void NotificationOpened(OSNotificationOpenedResult result);

    public enum OSInFocusDisplayOption { Notification }

    public static OSInFocusDisplayOption inFocusDisplayType;
    public static string appId;
    public static bool initialized;
    public static bool subscribed = true;
    public static NotificationOpened openedHandler;

    public class Builder
    {
        public Builder HandleNotificationOpened(NotificationOpened handler)
        {
            openedHandler = handler;
            return this;
        }

        public void EndInit() => initialized = true;
    }

    public static Builder StartInit(string id)
    {
        appId = id;
        return new Builder();
    }

    public static void SetSubscription(bool enable) => subscribed = enable;
}

public static class AndroidNotification
{
    public enum NotificationExecuteMode { Inexact }

    public class Pending
    {
        public long delay;
        public string title, message;
    }

    public static readonly Dictionary<int, Pending> pending = new Dictionary<int, Pending>();

    public static void SendNotification(int id, long delay, string title, string message, string ticker, Color color,
        bool sound = true, NotificationExecuteMode executeMode = NotificationExecuteMode.Inexact, bool vibrate = true,
        int priority = 0, bool lights = true, int lightOnMs = 0, int lightOffMs = 0)
    {
        pending[id] = new Pending { delay = delay, title = title, message = message };
        Debug.Log("notification " + id + " in " + delay + " s: " + title + " - " + message);
    }

    public static void CancelNotification(int id)
    {
        pending.Remove(id);
        Debug.Log("notification " + id + " cancelled");
    }

    public static void CancelAllNotifications()
    {
        pending.Clear();
        Debug.Log("all notifications cancelled");
    }
}

public static class AdvertisingCaller
{
    public static void ShowInterstitial() => Debug.Log("ad: interstitial");

    public static void ShowRewardedVideo() => Debug.Log("ad: rewarded video");
}

namespace Fabric.Crashlytics
{
    public static class Crashlytics
    {
        public static void Crash() => throw new System.Exception("Crashlytics test crash");
    }
}
