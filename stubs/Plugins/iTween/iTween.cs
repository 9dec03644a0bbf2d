// Stand-in for the iTween plug-in, written from the game's callers (no drawing).
// Each call adds an iTween component to the target that animates on simulated time (Time.deltaTime) and, at the end
// of each run (each leg of a loop or ping-pong), sends "oncomplete" to the target or "oncompletetarget".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
        easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
        easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
        easeInCirc, easeOutCirc, easeInOutCirc, linear, spring,
        easeInBounce, easeOutBounce, easeInOutBounce, easeInBack, easeOutBack, easeInOutBack,
        easeInElastic, easeOutElastic, easeInOutElastic, punch
    }

    public enum LoopType { none, loop, pingPong }

    /// <summary>
    /// MoveBy, Rotate and Value have branches below, but no launcher here starts them, unlike
    /// iTween, whose MoveBy, RotateTo and ValueTo do.
    /// </summary>
    enum Kind { Move, MoveBy, Scale, Fade, Rotate, Value }

    Kind kind;
    Hashtable args;
    bool from;
    float time = 1f, delay, running;
    EaseType easeType = EaseType.easeOutExpo;
    LoopType loopType = LoopType.none;
    bool isLocal, started, valuesRead, reverse, done, includeChildren = true;
    public bool isPaused;
    Vector3 startV, endV;
    Vector3[] path;
    float[] pathLengths;
    float startF, endF;
    object valueFrom, valueTo;

    // ---- public API ----

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        // An odd count gives back the empty table, where iTween's own Hash returns null after
        // logging the error.
        if (args.Length % 2 != 0) { Debug.LogError("iTween.Hash: odd number of arguments"); return table; }
        for (int i = 0; i < args.Length; i += 2)
            table[args[i] is string s ? s.ToLowerInvariant() : args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, false); }
    public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, true); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, false); }
    public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, true); }
    public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Fade, false); }
    public static void FadeFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Fade, true); }

    public static void Pause(GameObject target) { foreach (iTween t in Tweens(target)) t.isPaused = true; }
    public static void Resume(GameObject target) { foreach (iTween t in Tweens(target)) t.isPaused = false; }

    static iTween[] Tweens(GameObject target)
    {
        return target == null ? Array.Empty<iTween>() : target.GetComponents<iTween>();
    }

    // ---- set-up ----

    static void Launch(GameObject target, Hashtable args, Kind kind, bool from)
    {
        if (target == null) { Debug.LogWarning("iTween: the target is null"); return; }
        args ??= new Hashtable();
        // Each call adds a new component beside any that are running. iTween instead stops a tween
        // of the same type already on the target, so here two MoveTo calls on one object both
        // write the position every frame.
        iTween t = target.AddComponent<iTween>();
        t.kind = kind;
        t.args = args;
        t.from = from;
        // Only "time" sets the length. A "speed" key is not read here, while iTween turns speed
        // into a time from the distance to cover.
        t.time = Float(args, "time", 1f);
        t.delay = Float(args, "delay", 0f);
        t.isLocal = Bool(args, "islocal", false);
        t.includeChildren = Bool(args, "includechildren", true);
        t.easeType = ParseEnum(args["easetype"], EaseType.easeOutExpo);
        t.loopType = ParseEnum(args["looptype"], LoopType.none);
        if (from)
        {
            // A ...From tween jumps to the given value now and animates back to where the object was.
            t.ReadValues();
            (t.startV, t.endV) = (t.endV, t.startV);
            (t.startF, t.endF) = (t.endF, t.startF);
            t.valuesRead = true;
            t.Apply(0f);
        }
    }

    void ReadValues()
    {
        switch (kind)
        {
            case Kind.Move:
                startV = isLocal ? transform.localPosition : transform.position;
                if (args["path"] is Vector3[] nodes && nodes.Length > 0)
                {
                    path = new Vector3[nodes.Length + 1];
                    path[0] = startV;
                    Array.Copy(nodes, 0, path, 1, nodes.Length);
                    pathLengths = new float[path.Length];
                    for (int i = 1; i < path.Length; i++) pathLengths[i] = pathLengths[i - 1] + (path[i] - path[i - 1]).magnitude;
                    endV = path[path.Length - 1];
                }
                else endV = Target(startV, "position", isLocal);
                break;
            case Kind.MoveBy:
                startV = isLocal ? transform.localPosition : transform.position;
                endV = startV + (args["amount"] is Vector3 amount ? amount : Axes(Vector3.zero));
                break;
            case Kind.Scale:
                startV = transform.localScale;
                endV = Target(startV, "scale", true);
                break;
            case Kind.Rotate:
                startV = isLocal ? transform.localEulerAngles : transform.eulerAngles;
                endV = Target(startV, "rotation", isLocal);
                endV = new Vector3(Near(startV.x, endV.x), Near(startV.y, endV.y), Near(startV.z, endV.z));
                break;
            case Kind.Fade:
                startF = ReadAlpha();
                endF = Float(args, "alpha", Float(args, "amount", 0f));
                break;
            case Kind.Value:
                valueFrom = args["from"];
                valueTo = args["to"];
                break;
        }
    }

    Vector3 Target(Vector3 current, string key, bool local)
    {
        object v = args[key];
        if (v is Transform tr)
        {
            if (kind == Kind.Scale) return tr.localScale;
            if (kind == Kind.Rotate) return local ? tr.localEulerAngles : tr.eulerAngles;
            return local ? tr.localPosition : tr.position;
        }
        if (v is Vector3 vec) return vec;
        return Axes(current);
    }

    Vector3 Axes(Vector3 v)
    {
        if (args.ContainsKey("x")) v.x = Float(args, "x", v.x);
        if (args.ContainsKey("y")) v.y = Float(args, "y", v.y);
        if (args.ContainsKey("z")) v.z = Float(args, "z", v.z);
        return v;
    }

    static float Near(float from, float to)
    {
        float d = (to - from) % 360f;
        if (d > 180f) d -= 360f;
        if (d < -180f) d += 360f;
        return from + d;
    }

    // ---- frame loop ----

    void Update()
    {
        if (isPaused || done) return;
        // Always scaled time: an "ignoretimescale" key has no effect here, unlike iTween, which
        // then steps on real time.
        float dt = Time.deltaTime;
        if (delay > 0f)
        {
            delay -= dt;
            if (delay > 0f) return;
            dt = 0f;
        }
        if (!started)
        {
            started = true;
            if (!valuesRead) { valuesRead = true; ReadValues(); }
            Call("onstart");
        }
        running += dt;
        float pct = time > 0f ? running / time : 1f;
        if (pct > 1f) pct = 1f;
        Apply(reverse ? 1f - pct : pct);
        Call("onupdate");
        if (pct < 1f) return;

        switch (loopType)
        {
            case LoopType.none:
                done = true;
                Destroy(this);
                break;
            case LoopType.loop:
                running = 0f;
                break;
            case LoopType.pingPong:
                reverse = !reverse;
                running = 0f;
                break;
        }
        Call("oncomplete");
    }

    void Apply(float pct)
    {
        float e = Ease(easeType, pct);
        switch (kind)
        {
            case Kind.Move:
            case Kind.MoveBy:
                Vector3 p = path != null ? PathPoint(e) : startV + (endV - startV) * e;
                if (isLocal) transform.localPosition = p; else transform.position = p;
                break;
            case Kind.Scale:
                transform.localScale = startV + (endV - startV) * e;
                break;
            case Kind.Rotate:
                Vector3 r = startV + (endV - startV) * e;
                if (isLocal) transform.localEulerAngles = r; else transform.eulerAngles = r;
                break;
            case Kind.Fade:
                WriteAlpha(startF + (endF - startF) * e);
                break;
            case Kind.Value:
                object v = Lerp(valueFrom, valueTo, e);
                if (v != null) Send(args["onupdate"], args["onupdatetarget"], v);
                break;
        }
    }

    /// <summary>
    /// Straight segments walked by length, so the object turns sharply at each node. iTween moves
    /// along a Catmull-Rom curve through the nodes and also honours keys such as "orienttopath",
    /// which this stub does not read.
    /// </summary>
    Vector3 PathPoint(float t)
    {
        t = t < 0f ? 0f : t > 1f ? 1f : t;
        float total = pathLengths[pathLengths.Length - 1];
        if (total <= 0f) return path[path.Length - 1];
        float d = t * total;
        for (int i = 1; i < path.Length; i++)
        {
            if (d <= pathLengths[i] || i == path.Length - 1)
            {
                float seg = pathLengths[i] - pathLengths[i - 1];
                float u = seg > 0f ? (d - pathLengths[i - 1]) / seg : 1f;
                return path[i - 1] + (path[i] - path[i - 1]) * u;
            }
        }
        return path[path.Length - 1];
    }

    static object Lerp(object a, object b, float t)
    {
        if (a is Vector3 va && b is Vector3 vb) return va + (vb - va) * t;
        if (a is Vector2 wa && b is Vector2 wb) return wa + (wb - wa) * t;
        if (a is Color ca && b is Color cb) return new Color(ca.r + (cb.r - ca.r) * t, ca.g + (cb.g - ca.g) * t, ca.b + (cb.b - ca.b) * t, ca.a + (cb.a - ca.a) * t);
        if (a != null && b != null)
        {
            float fa = Convert.ToSingle(a), fb = Convert.ToSingle(b);
            return fa + (fb - fa) * t;
        }
        return null;
    }

    // ---- alpha of GUITextures and renderers (and their children) ----

    float ReadAlpha()
    {
        foreach (GUITexture g in Find<GUITexture>()) return g.color.a;
        foreach (GUIText g in Find<GUIText>()) return g.color.a;
        foreach (Renderer r in Find<Renderer>())
            if (r.material != null) return r.material.color.a;
        return 1f;
    }

    void WriteAlpha(float a)
    {
        foreach (GUITexture g in Find<GUITexture>())
        {
            Color c = g.color; c.a = a; g.color = c;
        }
        foreach (GUIText g in Find<GUIText>())
        {
            Color c = g.color; c.a = a; g.color = c;
        }
        foreach (Renderer r in Find<Renderer>())
        {
            if (r.material == null) continue;
            Color c = r.material.color; c.a = a; r.material.color = c;
        }
    }

    T[] Find<T>() { return includeChildren ? GetComponentsInChildren<T>() : GetComponents<T>(); }

    // ---- callbacks ----

    void Call(string name)
    {
        object cb = args[name];
        if (cb == null || (name == "onupdate" && kind == Kind.Value)) return;
        Send(cb, args[name + "target"], args[name + "params"]);
    }

    void Send(object callback, object target, object param)
    {
        if (callback is string method)
        {
            GameObject go = target as GameObject ?? gameObject;
            if (go == null) return;
            if (param != null) go.SendMessage(method, param, SendMessageOptions.DontRequireReceiver);
            else go.SendMessage(method, SendMessageOptions.DontRequireReceiver);
        }
        else if (callback is Action<object> a) a(param);
        else if (callback is Action b) b();
    }

    // ---- helpers ----

    static float Float(Hashtable args, string key, float dflt)
    {
        object v = args[key];
        if (v == null) return dflt;
        // Ints, doubles and numeric strings convert here. iTween itself unboxes with a (float)
        // cast, so an int such as 1 for "time" throws there but works in this stub.
        try { return Convert.ToSingle(v, System.Globalization.CultureInfo.InvariantCulture); }
        catch (Exception) { return dflt; }
    }

    static bool Bool(Hashtable args, string key, bool dflt)
    {
        object v = args[key];
        return v is bool b ? b : v is string s && bool.TryParse(s, out bool p) ? p : dflt;
    }

    static T ParseEnum<T>(object v, T dflt) where T : struct, Enum
    {
        if (v is T e) return e;
        if (v is string s && Enum.TryParse(s.Trim(), true, out T parsed)) return parsed;
        return dflt;
    }

    // ---- easing: t in [0,1] -> progress, 0 at the start and 1 at the end (some overshoot) ----

    static float Ease(EaseType type, float t)
    {
        switch (type)
        {
            case EaseType.linear: return t;
            case EaseType.easeInQuad: return In(t, 2f);
            case EaseType.easeOutQuad: return Out(t, 2f);
            case EaseType.easeInOutQuad: return InOut(t, 2f);
            case EaseType.easeInCubic: return In(t, 3f);
            case EaseType.easeOutCubic: return Out(t, 3f);
            case EaseType.easeInOutCubic: return InOut(t, 3f);
            case EaseType.easeInQuart: return In(t, 4f);
            case EaseType.easeOutQuart: return Out(t, 4f);
            case EaseType.easeInOutQuart: return InOut(t, 4f);
            case EaseType.easeInQuint: return In(t, 5f);
            case EaseType.easeOutQuint: return Out(t, 5f);
            case EaseType.easeInOutQuint: return InOut(t, 5f);
            case EaseType.easeInSine: return 1f - MathF.Cos(t * MathF.PI / 2f);
            case EaseType.easeOutSine: return MathF.Sin(t * MathF.PI / 2f);
            case EaseType.easeInOutSine: return 0.5f * (1f - MathF.Cos(t * MathF.PI));
            case EaseType.easeInExpo: return ExpoIn(t);
            case EaseType.easeOutExpo: return 1f - ExpoIn(1f - t);
            case EaseType.easeInOutExpo: return t < 0.5f ? 0.5f * ExpoIn(2f * t) : 1f - 0.5f * ExpoIn(2f - 2f * t);
            case EaseType.easeInCirc: return CircIn(t);
            case EaseType.easeOutCirc: return 1f - CircIn(1f - t);
            case EaseType.easeInOutCirc: return t < 0.5f ? 0.5f * CircIn(2f * t) : 1f - 0.5f * CircIn(2f - 2f * t);
            case EaseType.easeInBounce: return 1f - BounceOut(1f - t);
            case EaseType.easeOutBounce: return BounceOut(t);
            case EaseType.easeInOutBounce: return t < 0.5f ? 0.5f * (1f - BounceOut(1f - 2f * t)) : 0.5f + 0.5f * BounceOut(2f * t - 1f);
            case EaseType.easeInBack: return BackIn(t);
            case EaseType.easeOutBack: return 1f - BackIn(1f - t);
            case EaseType.easeInOutBack: return t < 0.5f ? 0.5f * BackIn(2f * t) : 1f - 0.5f * BackIn(2f - 2f * t);
            case EaseType.easeInElastic: return 1f - ElasticOut(1f - t);
            case EaseType.easeOutElastic: return ElasticOut(t);
            case EaseType.easeInOutElastic: return t < 0.5f ? 0.5f * (1f - ElasticOut(1f - 2f * t)) : 0.5f + 0.5f * ElasticOut(2f * t - 1f);
            case EaseType.spring:
            case EaseType.punch: return Spring(t);
        }
        return t;
    }

    static float In(float t, float p) { return MathF.Pow(t, p); }
    static float Out(float t, float p) { return 1f - MathF.Pow(1f - t, p); }
    static float InOut(float t, float p) { return t < 0.5f ? 0.5f * MathF.Pow(2f * t, p) : 1f - 0.5f * MathF.Pow(2f - 2f * t, p); }
    static float ExpoIn(float t) { return t <= 0f ? 0f : MathF.Pow(2f, 10f * (t - 1f)); }
    static float CircIn(float t) { return 1f - MathF.Sqrt(MathF.Max(0f, 1f - t * t)); }
    static float BackIn(float t) { const float k = 1.7f; return t * t * ((k + 1f) * t - k); }

    static float BounceOut(float t)
    {
        // Falls to 1, then two smaller hops back to 1.
        if (t < 0.5f) return 4f * t * t;
        if (t < 0.85f) { float u = (t - 0.675f) / 0.175f; return 1f - 0.25f * (1f - u * u); }
        float v = (t - 0.925f) / 0.075f;
        return 1f - 0.06f * (1f - v * v);
    }

    static float ElasticOut(float t)
    {
        if (t <= 0f) return 0f;
        if (t >= 1f) return 1f;
        return 1f - MathF.Pow(2f, -10f * t) * MathF.Cos(t * 6.5f * MathF.PI);
    }

    // Overshoots and settles on 1 with a damped wobble.
    static float Spring(float t)
    {
        if (t >= 1f) return 1f;
        return 1f - MathF.Cos(t * MathF.PI * (0.5f + 2.5f * t)) * MathF.Pow(1f - t, 2f);
    }
}
