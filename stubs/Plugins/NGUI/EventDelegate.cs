// Stand-in for NGUI's EventDelegate and the AnimationOrTween names, written from the game's callers (no drawing).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

public static class AnimationOrTween
{
    public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }
}

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;
    Callback mCallback;
    public bool oneShot;

    public EventDelegate() { }
    public EventDelegate(Callback call) { Set(call); }

    public bool isValid
    {
        get
        {
            if (mCallback != null) return !(mCallback.Target is UnityEngine.Object o) || o != null;
            return mTarget != null && !string.IsNullOrEmpty(mMethodName);
        }
    }

    public void Set(Callback call)
    {
        mCallback = call;
        mTarget = call?.Target as MonoBehaviour;
        mMethodName = call?.Method.Name;
    }

    public bool Execute()
    {
        if (!isValid) return false;
        if (mCallback != null) { mCallback(); return true; }
        MethodInfo method = null;
        // Only methods with no parameters are found here; NGUI's EventDelegate also calls methods
        // that take parameters, filled from its own parameter list, which this stub does not have.
        for (Type t = mTarget.GetType(); t != null && method == null; t = t.BaseType)
            method = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
        if (method == null)
        {
            Debug.LogWarning("EventDelegate: " + mTarget.GetType().Name + " has no method " + mMethodName + "()");
            return false;
        }
        try { method.Invoke(mTarget, null); }
        catch (TargetInvocationException e) when (e.InnerException != null) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        return true;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count;)
        {
            EventDelegate del = list[i];
            if (del == null) { list.RemoveAt(i); continue; }
            del.Execute();
            if (i >= list.Count) break;
            if (list[i] != del) continue;
            if (del.oneShot) { list.RemoveAt(i); continue; }
            ++i;
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null) { Debug.LogWarning("EventDelegate.Add: the list is null"); return null; }
        foreach (EventDelegate d in list) if (d != null && d.Equals(callback)) return d;
        EventDelegate del = new EventDelegate(callback) { oneShot = oneShot };
        list.Add(del);
        return del;
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        list.Clear();
        return Add(list, callback);
    }

    public override bool Equals(object obj)
    {
        if (obj == null) return false;
        if (obj is Callback cb)
        {
            if (mCallback != null) return mCallback.Equals(cb);
            return ReferenceEquals(mTarget, cb.Target) && mMethodName == cb.Method.Name;
        }
        if (obj is EventDelegate other)
        {
            if (ReferenceEquals(this, other)) return true;
            if (mCallback != null && other.mCallback != null) return mCallback.Equals(other.mCallback);
            return ReferenceEquals(mTarget, other.mTarget) && mMethodName == other.mMethodName;
        }
        return false;
    }

    public override int GetHashCode() { return HashCode.Combine(mTarget, mMethodName); }

    public override string ToString()
    {
        return mTarget != null ? mTarget.GetType().Name + "/" + mMethodName : mMethodName ?? "[delegate]";
    }
}
