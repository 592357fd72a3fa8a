using UnityEngine;
public class notification_push : MonoBehaviour
{

    // Use this for initialization  
    void Awake()
    {
        // Initialised in Awake so it runs before any Start on scene load.
        OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID")
              .HandleNotificationOpened(HandleNotificationOpened)
             .EndInit();
        // Notifications arriving while the app is open still appear as system notifications.
        OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;

    }

    // Called when a notification is opened. 
    // The name of the method can be anything as long as the signature matches.  
    // Method must be static or this object should be marked as DontDestroyOnLoad  
    private static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {

    }
}
