// Part of the Unity engine stand-in: texture and text enums (UnityEngine.TextureFormat, TextureWrapMode, TextAnchor).
namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7,
    }

    public enum TextureWrapMode
    {
        Repeat = 0, Clamp = 1,
    }

    public enum TextAnchor
    {
        UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5,
        LowerLeft = 6, LowerCenter = 7, LowerRight = 8,
    }
}
