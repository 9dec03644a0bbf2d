// Part of the Unity engine stand-in: small assets (UnityEngine.Font, PhysicMaterial, AudioClip, AnimationClip, ScriptableObject).
using System;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Font : Object
    {
        public Font() { name = ""; }
        public Material material { get; set; }
    }

    public class PhysicMaterial : Object
    {
        public PhysicMaterial() { name = ""; }
        public PhysicMaterial(string name) { this.name = name; }
        public float dynamicFriction { get; set; } = 0.6f;
        public float staticFriction { get; set; } = 0.6f;
        public float bounciness { get; set; }
        public PhysicMaterialCombine frictionCombine { get; set; } = PhysicMaterialCombine.Average;
        public PhysicMaterialCombine bounceCombine { get; set; } = PhysicMaterialCombine.Average;
    }

    public sealed class AudioClip : Object
    {
        public AudioClip() { name = ""; }
        // Seconds; a placeholder clip has no samples.
        public float length { get; internal set; }
    }

    public sealed class AnimationClip : Object
    {
        public AnimationClip() { name = ""; }
        public float length { get; set; }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        // Made outside any scene; its Awake and OnEnable run as Unity's do.
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            foreach (var message in new[] { "Awake", "OnEnable" })
            {
                // Type.GetMethod with these flags does not return a private Awake or OnEnable
                // declared only on a base class, so this stub does not run such a message, whereas
                // Unity calls it.
                var m = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (m == null) continue;
                try { m.Invoke(so, null); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            }
            return so;
        }
    }
}
