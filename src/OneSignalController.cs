/*
 * Keeps one OneSignal controller alive across scene loads and sets up the OneSignal SDK once with
 * an opened-notification handler.
 */
using UnityEngine;

public class OneSignalController : MonoBehaviour
{
    static OneSignalController OneSignalInstance;

    static OneSignal.NotificationOpened cp;

    private void Start()
    {
        // A duplicate destroys itself and returns before the SDK init, so init runs only on the
        // first instance.
        if (OneSignalInstance == null)
        {
            OneSignalInstance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            return;
        }
        OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID")
        .HandleNotificationOpened(HandleNotificationOpened)
        .EndInit();

        // Shows notifications that arrive while the app is in focus as system notifications.
        OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;
    }

    private static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {
    }
}
