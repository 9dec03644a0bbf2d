// Stand-in helper, written from the callers: delivers a native plug-in's answer (a UnitySendMessage-style
// message or an SDK event) on the next frame, as a native side answers after the calling script returns.
// Not a vendor type; the billing, Adfurikun and Etcetera stand-ins use it.
using System;
using System.Collections.Generic;
using UnityEngine;

internal sealed class NativeCallbackQueue : MonoBehaviour
{
    static NativeCallbackQueue instance;
    readonly List<Action> pending = new List<Action>();

    internal static void NextFrame(Action action)
    {
        if (instance == null)
        {
            var go = new GameObject("NativeCallbacks (stand-in)");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<NativeCallbackQueue>();
        }
        instance.pending.Add(action);
    }

    // UnitySendMessage: the named object's scripts get the message; a missing object only logs, as on a device.
    internal static void SendMessageNextFrame(string objectName, string method, object value)
    {
        NextFrame(() =>
        {
            var target = GameObject.Find(objectName);
            if (target == null) Debug.LogWarning("UnitySendMessage: object " + objectName + " not found (" + method + ")");
            else target.SendMessage(method, value);
        });
    }

    void Update()
    {
        if (pending.Count == 0) return;
        var now = pending.ToArray();
        pending.Clear();
        foreach (var action in now)
        {
            try { action(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }
}
