// Stand-in for the push-notification plug-in (class OneSignal): no notification ever arrives; it
// records the app id, the handler for opened notifications, whether set-up ended and the in-focus
// display type.
using System;

public static class OneSignal
{
    public enum OSInFocusDisplayOption { InAppAlert, Notification }

    public static string app_id;
    public static Action<OSNotificationOpenedResult> notification_opened;
    public static bool init_done;
    public static OSInFocusDisplayOption inFocusDisplayType { get; set; } = OSInFocusDisplayOption.InAppAlert;

    public static Builder StartInit(string appId)
    {
        app_id = appId;
        return new Builder();
    }

    public class Builder
    {
        public Builder HandleNotificationOpened(Action<OSNotificationOpenedResult> handler)
        {
            notification_opened = handler;
            return this;
        }

        public void EndInit() { init_done = true; }
    }
}

public class OSNotificationOpenedResult { }
