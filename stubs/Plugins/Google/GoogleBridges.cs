// Stand-ins for the analytics and push bridges (GoogleAnalyticsUtils, GoogleCloudMessaging) that GatyaWindow
// and ActionController call, written from the callers. Nothing is sent; push is never registered.
public static class GoogleAnalyticsUtils
{
    public static void SendEvent(string category, string action, string label, long value) { }
}

public static class GoogleCloudMessaging
{
    public static bool isRegistered() { return false; }
    public static void Register() { }
    public static void Unregister() { }
}
