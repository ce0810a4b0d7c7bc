// Stand-in for the push-notification service of the engine's plug-ins: the game registers one
// handler with it, and the host hands in each notification that arrives.
using System.Collections.Generic;

public static class PushNotifications
{
    public delegate void NotificationReceived (string message, Dictionary<string, object> additionalData, bool isActive);

    static NotificationReceived received;

    public static void Register (NotificationReceived handler)
    {
        received = handler;
    }

    // Host's part: a notification arrives, with its data, while the app is active or not.
    public static void Receive (string message, Dictionary<string, object> additionalData, bool isActive)
    {
        if (received != null)
            received (message, additionalData, isActive);
    }
}
