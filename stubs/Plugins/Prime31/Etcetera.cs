// Stand-in for Prime31 Etcetera for Android (EtceteraAndroid, EtceteraAndroidManager) as SettingManager and
// ActionController use it, written from the callers. No camera or album is shown: each prompt ends, on the
// next frame, in its "cancelled" event; textureFromFileAtPath loads nothing (null).
using System;
using UnityEngine;

public static class EtceteraAndroid
{
    public static void promptToTakePhoto(string name) { NativeCallbackQueue.NextFrame(EtceteraAndroidManager.RaisePhotoChooserCancelled); }
    public static void promptForPictureFromAlbum(string name) { NativeCallbackQueue.NextFrame(EtceteraAndroidManager.RaiseAlbumChooserCancelled); }
    public static Texture2D textureFromFileAtPath(string path) { return null; }
}

public static class EtceteraAndroidManager
{
    public static event Action<string> albumChooserSucceededEvent;
    public static event Action albumChooserCancelledEvent;
    public static event Action<string> photoChooserSucceededEvent;
    public static event Action photoChooserCancelledEvent;

    internal static void RaiseAlbumChooserCancelled() { albumChooserCancelledEvent?.Invoke(); }
    internal static void RaisePhotoChooserCancelled() { photoChooserCancelledEvent?.Invoke(); }
}
