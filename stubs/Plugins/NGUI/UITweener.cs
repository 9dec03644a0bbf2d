// Stand-in for NGUI's tweens (UITweener, TweenAlpha, TweenPosition, TweenScale), written from the game's callers.
// A tween is a MonoBehaviour that moves its value from `from` to `to` over `duration` on the frame loop (simulated
// Time.deltaTime); a finished Once-style tween disables itself and runs its onFinished list. No drawing.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
    public enum Style { Once, Loop, PingPong }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float delay = 0f;
    public float duration = 1f;
    public bool ignoreTimeScale = true;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float mFactor = 0f;
    float mDirection = 1f;
    bool mStarted = false;
    float mDelayLeft = 0f;

    public float tweenFactor
    {
        get { return mFactor; }
        set { mFactor = value < 0f ? 0f : value > 1f ? 1f : value; }
    }

    public AnimationOrTween.Direction direction
    {
        get { return mDirection < 0f ? AnimationOrTween.Direction.Reverse : AnimationOrTween.Direction.Forward; }
    }

    protected virtual void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!mStarted) { mStarted = true; mDelayLeft = delay; }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= delta;
            if (mDelayLeft > 0f) return;
            delta = -mDelayLeft;
            mDelayLeft = 0f;
        }

        mFactor += (duration > 0f ? delta / duration : 1000f) * mDirection;

        if (style == Style.Loop)
        {
            if (mFactor > 1f || mFactor < 0f) mFactor -= MathF.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f) { mFactor = 1f - (mFactor - MathF.Floor(mFactor)); mDirection = -mDirection; }
            else if (mFactor < 0f) { mFactor = -mFactor; mFactor -= MathF.Floor(mFactor); mDirection = -mDirection; }
        }

        if (style == Style.Once && (duration == 0f || (mDirection > 0f && mFactor >= 1f) || (mDirection < 0f && mFactor <= 0f)))
        {
            mFactor = mFactor < 0f ? 0f : mFactor > 1f ? 1f : mFactor;
            Sample(mFactor, true);
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
        else Sample(mFactor, false);
    }

    public void Sample(float factor, bool isFinished)
    {
        float t = factor < 0f ? 0f : factor > 1f ? 1f : factor;
        switch (method)
        {
            case Method.EaseIn: t = 1f - MathF.Cos(t * MathF.PI * 0.5f); break;
            case Method.EaseOut: t = MathF.Sin(t * MathF.PI * 0.5f); break;
            case Method.EaseInOut: t = 0.5f - 0.5f * MathF.Cos(t * MathF.PI); break;
            case Method.BounceIn: t = 1f - Bounce(1f - t); break;
            case Method.BounceOut: t = Bounce(t); break;
        }
        OnUpdate(t, isFinished);
    }

    static float Bounce(float t)
    {
        // Three decaying hops that land at 1.
        if (t < 0.5f) return 4f * t * t;
        if (t < 0.85f) { float u = (t - 0.675f) / 0.175f; return 1f - 0.2f * (1f - u * u); }
        float v = (t - 0.925f) / 0.075f;
        return 1f - 0.05f * (1f - v * v);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    public void Play(bool forward)
    {
        // NGUI's Play also runs one Update step at once and, when the tween was disabled, clears
        // its started flag so that the delay applies again. Here the factor first moves on the
        // next frame, and a finished tween that is played again skips its delay unless
        // ResetToBeginning runs first.
        mDirection = forward ? 1f : -1f;
        enabled = true;
    }

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDirection < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIWidget mWidget;
    UIPanel mPanel;
    bool mCached;

    void Cache()
    {
        mCached = true;
        foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
        {
            if (mb is UIWidget w) { mWidget = w; return; }
            if (mb is UIPanel p) { mPanel = p; return; }
        }
    }

    public float value
    {
        get
        {
            if (!mCached) Cache();
            return mWidget != null ? mWidget.alpha : mPanel != null ? mPanel.alpha : 1f;
        }
        set
        {
            if (!mCached) Cache();
            if (mWidget != null) mWidget.alpha = value;
            else if (mPanel != null) mPanel.alpha = value;
        }
    }

    // A tween whose from and to are equal (as a blank one added without them) leaves the value alone.
    protected override void OnUpdate(float factor, bool isFinished) { if (from != to) value = from + (to - from) * factor; }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }

    /// <summary>
    /// Equal from and to skip the write here and in TweenScale, as in TweenAlpha above; NGUI's
    /// TweenPosition and TweenScale set the interpolated value on every step whatever the ends.
    /// </summary>
    protected override void OnUpdate(float factor, bool isFinished) { if (from != to) value = from + (to - from) * factor; }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

    protected override void OnUpdate(float factor, bool isFinished) { if (from != to) value = from + (to - from) * factor; }
}
