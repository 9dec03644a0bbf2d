// Stand-in for unity-webview's WebViewObject as CollaboDialog and WebViewDialog(Multi) use it, written from
// the callers. Nothing is shown or loaded: it keeps the URL, the margins and the visibility it was given.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    public string Url { get; private set; }
    public bool IsVisible { get; private set; }
    public bool IsInitialized { get; private set; }
    public int MarginLeft { get; private set; }
    public int MarginTop { get; private set; }
    public int MarginRight { get; private set; }
    public int MarginBottom { get; private set; }
    Action<string> callback;

    public void Init(Action<string> cb = null) { callback = cb; IsInitialized = true; }
    public void LoadURL(string url) { Url = url; }
    public void SetVisibility(bool visibility) { IsVisible = visibility; }
    public void SetMargins(int left, int top, int right, int bottom)
    {
        MarginLeft = left; MarginTop = top; MarginRight = right; MarginBottom = bottom;
    }
}
