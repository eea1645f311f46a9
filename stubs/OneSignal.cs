// Stand-in for the push SDK (no push service): StartInit(appId).HandleNotificationOpened(handler)
// .EndInit() registers the app id, keeps the opened handler and writes a line.
using System;

public class OneSignal
{
    public enum LOG_LEVEL { NONE }

    public delegate void NotificationOpened(OSNotificationOpenedResult result);

    internal static string appId;
    internal static NotificationOpened notificationOpened;

    public class Builder
    {
        internal string appId;
        internal NotificationOpened opened;

        public Builder HandleNotificationOpened(NotificationOpened handler)
        {
            opened = handler;
            return this;
        }

        public void EndInit()
        {
            OneSignal.appId = appId;
            notificationOpened = opened;
            Console.WriteLine("Push registered for app " + appId);
        }
    }

    public static Builder StartInit(string appId) { return new Builder { appId = appId }; }
}

public class OSNotificationOpenedResult
{
}
