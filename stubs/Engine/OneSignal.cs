// Stand-in for the push-notification plug-in (class OneSignal): no notification ever arrives; it
// keeps the in-focus display type and lets set-up run through.
using System;

public static class OneSignal
{
    public enum OSInFocusDisplayOption { InAppAlert, Notification }

    public static OSInFocusDisplayOption inFocusDisplayType { get; set; } = OSInFocusDisplayOption.InAppAlert;

    public static Builder StartInit(string appId) => new Builder();

    public class Builder
    {
        public Builder HandleNotificationOpened(Action<OSNotificationOpenedResult> handler) => this;

        public void EndInit() { }
    }
}

public class OSNotificationOpenedResult { }
