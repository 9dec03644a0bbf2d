// Stand-in for the ADG ad SDK bridge (ADGUnitySDK) as AdXController uses it, written from the callers.
// Ads stand-in: no ad is ever shown; canCallADG is false, so the callers skip showing and hiding.
public static class ADGUnitySDK
{
    public static void initADG() { }
    public static bool canCallADG() { return false; }
    public static void showADG() { }
    public static void hideADG() { }
    public static void finishADG() { }
}
