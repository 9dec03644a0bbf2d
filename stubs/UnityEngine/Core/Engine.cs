// Unity engine stand-in: the player loop. Frames on simulated time, Unity's life cycle and messages,
// coroutines, Invoke, destroys at the end of a frame, scene loads, placeholders for absent scene and prefab content.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        const BindingFlags InstanceAll = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        internal const int DontDestroyOnLoadHandle = -1;
        const int MaxPlaceholderDepth = 3;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Action> pendingLoads = new List<Action>();
        static readonly Dictionary<string, List<KeyValuePair<string, Type[]>>> sceneContent = new Dictionary<string, List<KeyValuePair<string, Type[]>>>();
        static readonly Dictionary<string, Type> scriptTypes = new Dictionary<string, Type>();
        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
        static List<Component> deferredAwake;
        static List<Component> deferredFill;
        static float fixedAccumulator;
        internal static readonly Dictionary<int, string> sceneNames = new Dictionary<int, string>();
        internal static int activeScene;
        static int nextSceneHandle = 1;

        /// <summary>Receives every log line: the type and the text.</summary>
        public static Action<LogType, string> LogHandler = (type, text) => Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
        /// <summary>Called with the name of each scene that is loaded.</summary>
        public static Action<string> SceneLoaded;
        /// <summary>The folder that holds Assembly-CSharp.csproj; the Resources folders and StreamingAssets are read under it.</summary>
        public static string ProjectRoot = FindProjectRoot();
        /// <summary>Hosts of URLs that WWW sends elsewhere, e.g. a server stand-in on this machine: host → "http://127.0.0.1:port", or a folder of files: host → "file:///folder".</summary>
        public static readonly Dictionary<string, string> HostRedirects = new Dictionary<string, string>();

        static string FindProjectRoot()
        {
            foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                    if (File.Exists(Path.Combine(d.FullName, "Assembly-CSharp.csproj"))) return d.FullName;
            return Directory.GetCurrentDirectory();
        }

        public static void ClearSceneObjects() { sceneContent.Clear(); sceneValues.Clear(); prefabContent.Clear(); }

        /// <summary>Registers an object that a scene's file would hold, named objectName ("Parent/Child" for a child),
        /// holding these scripts. The objects are made first; the scripts wake in the order of registration.</summary>
        public static void RegisterSceneObject(string scene, string objectName, params Type[] scripts)
        {
            if (!sceneContent.TryGetValue(scene, out var list)) sceneContent[scene] = list = new List<KeyValuePair<string, Type[]>>();
            list.Add(new KeyValuePair<string, Type[]>(objectName, scripts));
        }

        static readonly Dictionary<string, List<KeyValuePair<string, KeyValuePair<string, object>>>> sceneValues = new Dictionary<string, List<KeyValuePair<string, KeyValuePair<string, object>>>>();

        /// <summary>Registers a value that a scene's file held for a serialized field of the scripts on a registered
        /// object (e.g. a prefab path, an id); it is set when the scene loads, before those scripts wake.</summary>
        public static void RegisterSceneValue(string scene, string objectName, string field, object value)
        {
            if (!sceneValues.TryGetValue(scene, out var list)) sceneValues[scene] = list = new List<KeyValuePair<string, KeyValuePair<string, object>>>();
            list.Add(new KeyValuePair<string, KeyValuePair<string, object>>(objectName, new KeyValuePair<string, object>(field, value)));
        }

        static readonly Dictionary<Type, Action<Component>> prefabContent = new Dictionary<Type, Action<Component>>();

        /// <summary>Registers what the prefab files held for a script of that class beyond its blank content (e.g. a
        /// tween's finish wired to its handler): done on each placeholder object that gets the script, once its
        /// references are filled and before it wakes.</summary>
        public static void RegisterPrefabContent(Type script, Action<Component> content) { prefabContent[script] = content; }

        static void AddPrefabContent(Component c)
        {
            if (c && c.owner.isPlaceholder && !c.owner.isAsset && prefabContent.TryGetValue(c.GetType(), out var content)) content(c);
        }

        public static bool QuitRequested { get; private set; }
        /// <summary>The application quits: OnApplicationQuit on every script.</summary>
        public static void Quit()
        {
            if (QuitRequested) return;
            QuitRequested = true;
            foreach (var b in behaviours.ToList()) if (b && b.awoken) Call(b, "OnApplicationQuit", null);
        }
        /// <summary>The application goes to the background or comes back: OnApplicationPause(paused) on every script.</summary>
        public static void Pause(bool paused)
        {
            foreach (var b in behaviours.ToList()) if (b && b.awoken) Call(b, "OnApplicationPause", new object[] { paused });
        }

        /// <summary>Destroys every object and forgets the loaded scenes and time: a fresh start of the player.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToList()) if (go.transform.parent == null) DestroyNow(go);
            objects.Clear(); behaviours.Clear(); pendingDestroys.Clear(); invokes.Clear(); coroutines.Clear(); pendingLoads.Clear();
            sceneNames.Clear(); activeScene = 0; fixedAccumulator = 0f; QuitRequested = false; keptNull.Clear();
            Time.Reset(); Input.Reset(); Application.OpenedURLs.Clear(); Resources.Reset(); PlayerPrefs.Reload(); GUI.pendingClick = null; Caching.CleanCache();
            Starts++;
        }

        /// <summary>How many fresh starts (Reset) there have been: a store that plug-ins keep in memory reads its file again after one.</summary>
        public static int Starts { get; private set; }

        public static void RunSeconds(float seconds)
        {
            int frames = Mathf.CeilToInt(seconds * Application.targetFrameRateOrDefault);
            for (int i = 0; i < frames; i++) Step();
        }
        public static void RunFrames(int frames) { for (int i = 0; i < frames; i++) Step(); }

        /// <summary>One frame: Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate, OnGUI for a click (nothing is drawn,
        /// so OnGUI runs only for that event), end of frame, destroys, scene loads.</summary>
        public static void Step()
        {
            Time.Advance();
            Input.BeginFrame();
            RunStarts();
            if (Time.timeScale > 0f)
            {
                fixedAccumulator += Time.deltaTime;
                while (fixedAccumulator >= Time.fixedDeltaTime) { fixedAccumulator -= Time.fixedDeltaTime; Broadcast("FixedUpdate"); }
            }
            Broadcast("Update");
            RunInvokes();
            RunCoroutines(false);
            Broadcast("LateUpdate");
            if (GUI.pendingClick != null) { Broadcast("OnGUI"); GUI.pendingClick = null; }
            RunCoroutines(true);
            RunDestroys();
            RunLoads();
        }

        static bool Ticks(MonoBehaviour b) { return b && b.enabledFlag && b.awoken && b.owner.activeInHierarchy; }

        static void RunStarts()
        {
            for (int pass = 0; pass < 8; pass++)
            {
                var todo = behaviours.Where(b => !b.started && Ticks(b)).ToList();
                if (todo.Count == 0) return;
                foreach (var b in todo)
                {
                    if (b.started || !Ticks(b) || DestroyDue(b)) continue;
                    b.started = true;
                    var r = Call(b, "Start", null);
                    if (r is IEnumerator e) StartCoroutine(b, e);
                }
            }
        }

        /// <summary>A script destroyed (or whose object is) before its first frame, as a duplicate singleton in its Awake, never
        /// starts: the destroy is due before its Start would run.</summary>
        static bool DestroyDue(MonoBehaviour b)
        {
            foreach (var p in pendingDestroys)
            {
                if (p.Value > Time.time) continue;
                if (ReferenceEquals(p.Key, b)) return true;
                for (Transform t = b.owner.transform; t != null; t = t.parentTransform)
                    if (ReferenceEquals(p.Key, t.gameObject)) return true;
            }
            return false;
        }

        static void Broadcast(string message)
        {
            foreach (var b in behaviours.ToList()) if (b.started && Ticks(b)) Call(b, message, null);
        }

        /// <summary>Calls a Unity message on a script if its class has it; an exception is logged as Unity's console does.</summary>
        internal static object Call(Component c, string message, object[] args)
        {
            var m = FindMethod(c.GetType(), message, args == null ? 0 : args.Length);
            if (m == null) return null;
            var ps = m.GetParameters();
            // A string argument is parsed here into the parameter's enum or convertible type, and
            // if parsing fails the string is passed on unchanged. Unity's SendMessage does no such
            // conversion.
            if (ps.Length > 0 && args[0] is string text && ps[0].ParameterType != typeof(string) && ps[0].ParameterType != typeof(object))
            {
                try { args = new[] { ps[0].ParameterType.IsEnum ? Enum.Parse(ps[0].ParameterType, text) : Convert.ChangeType(text, ps[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) }; }
                catch (Exception) { }
            }
            try { return m.Invoke(c, ps.Length == 0 ? null : args); }
            catch (TargetInvocationException ex) { LogException(ex.InnerException ?? ex); return null; }
        }

        public static void LogException(Exception ex)
        {
            // Stack frames from reflection and from this class are dropped, and at most four lines
            // are kept, so the logged trace is shorter than the one Unity's console shows.
            var trace = (ex.StackTrace ?? "").Split('\n').Where(l => !l.Contains("System.Reflection") && !l.Contains("InvokeStub_") && !l.Contains("UnityEngine.Engine.")).Take(4);
            LogHandler(LogType.Exception, ex.GetType().Name + ": " + ex.Message + "\n" + string.Join("\n", trace));
        }

        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            string key = type.FullName + "." + name + "/" + argCount;
            lock (methodCache)
            {
                if (methodCache.TryGetValue(key, out var cached)) return cached;
                MethodInfo found = null;
                for (var t = type; t != null && found == null && t != typeof(object); t = t.BaseType)
                    found = t.GetMethods(InstanceAll).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount && !m.IsGenericMethodDefinition);
                return methodCache[key] = found;
            }
        }

        // ---------------------------------------------------------------- objects and components

        internal static void AttachNew(GameObject go, Transform t)
        {
            t.owner = go;
            go.components.Add(t);
            go.sceneHandle = activeScene;
            objects.Add(go);
        }

        internal static IEnumerable<GameObject> LiveObjects() { return objects.Where(g => g && !g.isAsset).ToList(); }

        internal static IEnumerable<GameObject> Subtree(GameObject root, bool includeInactive)
        {
            if (!includeInactive && !root.activeInHierarchy && !root.isAsset) yield break;
            yield return root;
            foreach (var c in root.transform.children.ToList())
                foreach (var g in Subtree(c.gameObject, includeInactive)) yield return g;
        }

        internal static bool CanAddBlank(Type type)
        {
            return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && type != typeof(Transform)
                && type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour);
        }

        internal static Component AddComponent(GameObject go, Type type, bool placeholderContent)
        {
            if (type == typeof(Transform)) return go.transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.owner = go;
            go.components.Add(c);
            if (c is MonoBehaviour mb && !go.isAsset) behaviours.Add(mb);
            if (placeholderContent || go.isPlaceholder) { if (deferredFill != null) deferredFill.Add(c); else FillReferences(c, go.placeholderDepth + 1); }
            if (go.isAsset) return c;
            if (deferredAwake != null) deferredAwake.Add(c); else { AddPrefabContent(c); WakeIfActive(c); }
            // A blank script asked for on a placeholder copy of a prefab stands for one the prefab held: it woke
            // when the copy was made, even if the copy has been moved under an inactive parent since.
            if (placeholderContent && !c.awoken && go.wasInstantiatedActive && deferredAwake == null && c is MonoBehaviour) { c.awoken = true; Call(c, "Awake", null); }
            return c;
        }

        static void WakeIfActive(Component c)
        {
            if (!c || !c.owner.activeInHierarchy) return;
            if (!c.awoken) { c.awoken = true; if (c is MonoBehaviour) Call(c, "Awake", null); }
            if (c && c is Behaviour b && b.enabledFlag && b.owner.activeInHierarchy) Call(c, "OnEnable", null);
        }

        /// <summary>Builds objects as a scene or prefab file is read: every script is added first, then the references
        /// of placeholder content are filled, then the scripts wake in the order they were added.</summary>
        static void RunDeferred(Action build)
        {
            var outer = deferredAwake; var outerFill = deferredFill;
            var list = deferredAwake = new List<Component>();
            var fills = deferredFill = new List<Component>();
            try
            {
                build();
                deferredFill = null;
                foreach (var c in fills) FillReferences(c, c.owner.placeholderDepth + 1);
                foreach (var c in list) AddPrefabContent(c);
            }
            finally { deferredAwake = outer; deferredFill = outerFill; }
            foreach (var c in list) WakeIfActive(c);
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            if (b.enabledFlag == value) return;
            b.enabledFlag = value;
            if (!b.owner.activeInHierarchy || b.owner.isAsset) return;
            if (!b.awoken) { WakeIfActive(b); return; }
            Call(b, value ? "OnEnable" : "OnDisable", null);
        }

        internal static void SetActive(GameObject go, bool value, bool recursive)
        {
            var before = Subtree(go, true).ToDictionary(g => g, g => g.activeInHierarchy);
            go.activeSelfFlag = value;
            if (recursive) foreach (var g in before.Keys) g.activeSelfFlag = value;
            Transition(before);
        }

        internal static void Reparent(Transform t, Transform newParent)
        {
            var before = Subtree(t.gameObject, true).ToDictionary(g => g, g => g.activeInHierarchy);
            if (t.parentTransform != null) t.parentTransform.children.Remove(t);
            t.parentTransform = newParent;
            if (newParent != null) { newParent.children.Add(t); SetScene(t.gameObject, newParent.gameObject.sceneHandle); t.gameObject.isAsset = newParent.gameObject.isAsset; }
            Transition(before);
        }

        static void SetScene(GameObject go, int handle) { foreach (var g in Subtree(go, true)) g.sceneHandle = handle; }

        static void Transition(Dictionary<GameObject, bool> before)
        {
            foreach (var pair in before)
            {
                bool now = pair.Key.activeInHierarchy;
                if (now == pair.Value) continue;
                foreach (var c in pair.Key.components.ToList())
                {
                    if (now) WakeIfActive(c);
                    else if (c is Behaviour b && b.enabledFlag && b.awoken)
                    {
                        Call(b, "OnDisable", null);
                        if (b is MonoBehaviour mb) StopCoroutine(mb, x => true);
                    }
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay) { pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

        static void RunDestroys()
        {
            var due = pendingDestroys.Where(p => p.Value <= Time.time).ToList();
            foreach (var p in due) { pendingDestroys.Remove(p); if (p.Key) DestroyNow(p.Key); }
        }

        internal static void DestroyNow(Object obj)
        {
            // A Transform passed in is treated as its object, so the whole object is destroyed.
            // Unity instead refuses to destroy a Transform and logs an error.
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToList()) if (!(c is Transform)) DestroyComponent(c);
                if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
                go.transform.destroyed = true;
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c) { DestroyComponent(c); c.owner.components.Remove(c); }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is Behaviour b && b.awoken && b.enabledFlag && b.owner.activeInHierarchy) Call(b, "OnDisable", null);
            if (c is MonoBehaviour mb)
            {
                if (mb.awoken) Call(mb, "OnDestroy", null);
                StopCoroutine(mb, x => true);
                CancelInvoke(mb, null);
                behaviours.Remove(mb);
            }
            c.destroyed = true;
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            var go = target is Component c ? c.gameObject : target as GameObject;
            if (go == null) return;
            SetScene(go.transform.root.gameObject, DontDestroyOnLoadHandle);
        }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            if (type == typeof(GameObject)) return LiveObjects().Where(g => g.activeInHierarchy).Cast<Object>();
            return LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components)
                .Where(c => c && type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabledFlag)).Cast<Object>();
        }

        internal static GameObject FindByPath(string path)
        {
            var parts = path.TrimStart('/').Split('/');
            foreach (var go in LiveObjects())
            {
                if (go.name != parts[0] || !go.activeInHierarchy) continue;
                if (parts.Length == 1) return go;
                if (path.StartsWith("/") && go.transform.parent != null) continue;
                var t = go.transform;
                for (int i = 1; i < parts.Length && t != null; i++) t = t.children.FirstOrDefault(c => c && c.name == parts[i] && c.gameObject.activeInHierarchy);
                if (t != null) return t.gameObject;
            }
            return null;
        }

        /// <summary>The script class of that name (global namespace first), from the loaded assemblies.</summary>
        public static Type FindScriptType(string name)
        {
            lock (scriptTypes)
            {
                if (scriptTypes.TryGetValue(name, out var t)) return t;
                var all = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                    .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } })
                    .Where(x => typeof(Component).IsAssignableFrom(x) && !x.IsAbstract && !x.IsGenericTypeDefinition).ToList();
                t = all.FirstOrDefault(x => x.FullName == name) ?? all.FirstOrDefault(x => x.Name == name);
                return scriptTypes[name] = t;
            }
        }

        // ---------------------------------------------------------------- placeholders and serialized fields

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute))) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField));
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(InstanceAll)) if (IsSerialized(f)) yield return f;
        }

        internal static GameObject AddPlaceholderChild(GameObject parent, string name)
        {
            var go = new GameObject(name) { isPlaceholder = true, placeholderDepth = parent.placeholderDepth + 1 };
            go.isAsset = parent.isAsset;
            if (go.isAsset) objects.Remove(go);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        /// <summary>Where a reference of placeholder content may point: its scene (the root), or the copy of a prefab it is in.</summary>
        static GameObject ReferenceScope(GameObject go)
        {
            var t = go.transform;
            while (t.parent != null && !t.gameObject.isCopyRoot) t = t.parent;
            return t.gameObject;
        }

        /// <summary>Gives a script of absent scene content what the scene would have set: references to blank
        /// placeholder objects named after the field, empty arrays and lists, empty strings, serializable classes.</summary>
        static void FillReferences(Component c, int depth)
        {
            foreach (var f in SerializedFields(c.GetType()))
            {
                var ft = f.FieldType;
                object value = f.GetValue(c);
                if (ft == typeof(string)) { if (value == null) f.SetValue(c, ""); continue; }
                if (keptNull.Contains((c, f.Name))) continue;
                bool isList = ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>);
                if (ft.IsArray || isList)
                {
                    if (value != null) continue;
                    // A list of a script type holds the scene's own objects with that script (as a single reference does).
                    var et = ft.IsArray ? ft.GetElementType() : ft.GetGenericArguments()[0];
                    var own = CanAddBlank(et) ? Subtree(ReferenceScope(c.owner), true).SelectMany(g => g.components)
                        .Where(x => x && x != c && et.IsInstanceOfType(x) && !x.owner.isPlaceholderField).ToList() : new List<Component>();
                    var arr = Array.CreateInstance(et, own.Count);
                    for (int i = 0; i < own.Count; i++) arr.SetValue(own[i], i);
                    f.SetValue(c, ft.IsArray ? arr : Activator.CreateInstance(ft, arr));
                    continue;
                }
                if (value != null && !(value is Object)) continue;
                if (value is Object o && o) continue;
                if (CanAddBlank(ft))
                {
                    var existing = Subtree(ReferenceScope(c.owner), true).SelectMany(g => g.components)
                        .FirstOrDefault(x => x && x != c && ft.IsInstanceOfType(x) && !x.owner.isPlaceholderField);
                    if (existing != null) { f.SetValue(c, existing); continue; }
                }
                if (ft == typeof(GameObject) || ft == typeof(Transform) || CanAddBlank(ft))
                {
                    if (depth > MaxPlaceholderDepth) continue;
                    var child = AddPlaceholderChild(c.owner, f.Name);
                    child.placeholderDepth = depth;
                    child.isPlaceholderField = true;
                    object v = ft == typeof(GameObject) ? child : ft == typeof(Transform) ? (object)child.transform : child.GetComponent(ft);
                    f.SetValue(c, v);
                }
                else if (!ft.IsValueType && !typeof(Object).IsAssignableFrom(ft) && ft.IsDefined(typeof(SerializableAttribute)) && ft.GetConstructor(Type.EmptyTypes) != null && value == null)
                    f.SetValue(c, Activator.CreateInstance(ft));
            }
        }

        /// <summary>A blank placeholder prefab (an asset: in no scene) holding the script class of its name if there is one.</summary>
        internal static GameObject MakePlaceholderPrefab(string name)
        {
            var go = new GameObject(name) { isPlaceholder = true, isAsset = true };
            objects.Remove(go);
            var t = FindScriptType(name);
            if (t != null) AddComponent(go, t, true);
            return go;
        }

        // ---------------------------------------------------------------- Instantiate

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null) return original.CloneAsset();
            var map = new Dictionary<Object, Object>();
            GameObject copy = null;
            RunDeferred(() =>
            {
                copy = CopyTree(srcGo, map);
                copy.name = srcGo.name + "(Clone)";
                copy.isCopyRoot = true;
                if (parent != null) copy.transform.SetParent(parent, false);
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
                foreach (var pair in map) if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)pair.Value, map);
            });
            foreach (var g in Subtree(copy, false)) g.wasInstantiatedActive = true;
            return original is Component oc ? map[oc] : copy;
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { isPlaceholder = src.isPlaceholder, placeholderDepth = src.placeholderDepth, layer = src.layer, tag = src.tag };
            go.activeSelfFlag = src.activeSelfFlag;
            map[src] = go; map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (var c in src.components)
            {
                if (c is Transform || !c) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.owner = go;
                go.components.Add(nc);
                if (nc is MonoBehaviour mb) behaviours.Add(mb);
                if (c is Behaviour b) ((Behaviour)nc).enabledFlag = b.enabledFlag;
                map[c] = nc;
            }
            foreach (var child in src.transform.children.ToList())
            {
                var cc = CopyTree(child.gameObject, map);
                cc.transform.parentTransform = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            bool engineType = src.GetType().Assembly == typeof(Object).Assembly;
            for (var t = src.GetType(); t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(InstanceAll))
                {
                    if (f.IsStatic || f.IsLiteral || !(engineType || t.Assembly == typeof(Object).Assembly || IsSerialized(f))) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            if (deferredAwake != null) deferredAwake.Add(dst);
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : v;
            if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var x in list) copy.Add(Remap(x, map));
                return copy;
            }
            // Any other value is shared, not copied. A serializable class instance, or an array or
            // list of plain values, ends up as the same object in both the original and the copy.
            // Unity's Instantiate gives the copy its own.
            return v;
        }

        // ---------------------------------------------------------------- messages

        internal static void SendMessage(IList<GameObject> targets, string method, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var go in targets)
            {
                if (!go || !go.activeInHierarchy) continue;
                foreach (var c in go.components.ToList())
                {
                    if (!c || !(c is MonoBehaviour)) continue;
                    var m = FindMethod(c.GetType(), method, 1);
                    if (m != null && (value != null || !m.GetParameters()[0].ParameterType.IsValueType)) { received = true; Call(c, method, new[] { value }); continue; }
                    m = FindMethod(c.GetType(), method, 0);
                    if (m != null) { received = true; Call(c, method, null); }
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver && targets.Count > 0)
                Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        // ---------------------------------------------------------------- Invoke

        class InvokeEntry { public MonoBehaviour target; public string method; public float due; public float repeat; }

        internal static void AddInvoke(MonoBehaviour b, string method, float delay, float repeat)
        {
            invokes.Add(new InvokeEntry { target = b, method = method, due = Time.time + delay, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour b, string method) { invokes.RemoveAll(i => i.target == b && (method == null || i.method == method)); }

        static void RunInvokes()
        {
            foreach (var i in invokes.Where(x => x.due <= Time.time).ToList())
            {
                if (!i.target) { invokes.Remove(i); continue; }
                if (!i.target.owner.activeInHierarchy) continue;
                if (i.repeat > 0f) i.due += i.repeat; else invokes.Remove(i);
                Call(i.target, i.method, null);
            }
        }

        // ---------------------------------------------------------------- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(owner, routine);
            owner.coroutines.Add(c);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutine(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in owner.coroutines.Where(which).ToList()) { c.Finish(); coroutines.Remove(c); owner.coroutines.Remove(c); }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var c in coroutines.ToList())
            {
                if (c.done) { coroutines.Remove(c); continue; }
                if (!c.owner || !c.owner.owner.activeInHierarchy) { c.Finish(); coroutines.Remove(c); continue; }
                if (c.resumedFrame == Time.frameCount) continue;
                if (c.Ready(endOfFrame)) Advance(c);
            }
        }

        static void Advance(Coroutine c)
        {
            c.resumedFrame = Time.frameCount;
            c.waitingFor = null;
            while (c.stack.Count > 0)
            {
                var top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { LogException(ex); c.Finish(); return; }
                if (!c.owner) { c.Finish(); return; }
                if (!more) { c.stack.Pop(); continue; }
                var y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { c.stack.Push(nested); continue; }
                if (y is WaitForSeconds w) y = new Coroutine.Until(Time.time + w.seconds);
                c.waitingFor = y;
                return;
            }
            c.Finish();
            c.owner.coroutines.Remove(c);
        }

        // ---------------------------------------------------------------- scenes

        internal static void RequestLoad(string scene, LoadSceneMode mode, AsyncOperation op)
        {
            pendingLoads.Add(() => { LoadNow(scene, mode); if (op != null) op.Complete(); });
        }

        static void RunLoads()
        {
            while (pendingLoads.Count > 0) { var a = pendingLoads[0]; pendingLoads.RemoveAt(0); a(); }
        }

        /// <summary>Loads a scene now: in single mode every object outside DontDestroyOnLoad (and not DontSave) goes first. The scene's
        /// content is one root named after the scene, holding the script class of that name if there is one, and the
        /// registered root objects of that scene.</summary>
        public static void LoadNow(string scene, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                // An object flagged DontSave (e.g. HideAndDontSave) is not destroyed when a new scene loads, as in Unity.
                foreach (var go in LiveObjects().Where(g => g.transform.parent == null && g.sceneHandle != DontDestroyOnLoadHandle && (g.hideFlags & HideFlags.DontSave) != HideFlags.DontSave).ToList()) DestroyNow(go);
                foreach (var h in sceneNames.Keys.Where(h => h != DontDestroyOnLoadHandle).ToList()) sceneNames.Remove(h);
            }
            int handle = nextSceneHandle++;
            sceneNames[handle] = scene;
            int previous = activeScene;
            activeScene = handle;
            if (mode == LoadSceneMode.Single) Time.OnLevelLoaded();
            RunDeferred(() =>
            {
                var root = new GameObject(scene) { isPlaceholder = true };
                var t = FindScriptType(scene);
                if (t != null) AddComponent(root, t, true);
                var made = new Dictionary<string, GameObject> { { scene, root } };
                if (sceneValues.TryGetValue(scene, out var values))
                    foreach (var v in values.Where(v => v.Key == scene)) SetSceneValue(root, v.Value);
                if (!sceneContent.TryGetValue(scene, out var list)) return;
                GameObject Make(string path)
                {
                    if (made.TryGetValue(path, out var go)) return go;
                    int slash = path.LastIndexOf('/');
                    go = made[path] = new GameObject(path.Substring(slash + 1)) { isPlaceholder = true };
                    if (slash > 0) go.transform.SetParent(Make(path.Substring(0, slash)).transform, false);
                    return go;
                }
                foreach (var entry in list) Make(entry.Key);
                foreach (var entry in list) foreach (var st in entry.Value) AddComponent(made[entry.Key], st, true);
                if (values != null) foreach (var v in values.Where(v => v.Key != scene && made.ContainsKey(v.Key))) SetSceneValue(made[v.Key], v.Value);
            });
            if (mode == LoadSceneMode.Additive && sceneNames.ContainsKey(previous)) activeScene = previous;
            SceneLoaded?.Invoke(scene);
        }

        static void SetSceneValue(GameObject go, KeyValuePair<string, object> value)
        {
            foreach (var c in go.components.ToList())
                foreach (var f in SerializedFields(c.GetType()).Where(f => f.Name == value.Key))
                {
                    f.SetValue(c, value.Value);
                    if (value.Value == null) keptNull.Add((c, f.Name)); // a reference the scene left empty stays empty
                }
        }

        static readonly HashSet<(Component, string)> keptNull = new HashSet<(Component, string)>();

        /// <summary>The active objects as an indented tree, with their scripts and the text of each that has one.</summary>
        public static string Tree()
        {
            var sb = new System.Text.StringBuilder();
            foreach (var root in LiveObjects().Where(g => g.transform.parent == null && g.activeInHierarchy)) TreeLine(sb, root, 0);
            return sb.ToString();
        }

        static void TreeLine(System.Text.StringBuilder sb, GameObject go, int depth)
        {
            var scripts = go.components.Where(c => c && !(c is Transform)).Select(c =>
            {
                var p = c.GetType().GetProperty("text", BindingFlags.Instance | BindingFlags.Public);
                var text = p != null && p.PropertyType == typeof(string) ? p.GetValue(c) as string : null;
                return c.GetType().Name + (string.IsNullOrEmpty(text) ? "" : " \"" + text.Replace("\n", "\\n") + "\"");
            });
            sb.Append(new string(' ', depth * 2)).Append(go.name);
            var s = string.Join(", ", scripts);
            if (s.Length > 0) sb.Append(" [").Append(s).Append(']');
            sb.AppendLine();
            foreach (var c in go.transform.children.ToList()) if (c.gameObject.activeInHierarchy) TreeLine(sb, c.gameObject, depth + 1);
        }
    }
}
