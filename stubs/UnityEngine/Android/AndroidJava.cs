// Part of the Unity engine stand-in: UnityEngine.AndroidJavaObject, AndroidJavaClass and AndroidJavaException; as in the Unity Editor, there is no Java VM, so constructing one throws, except for a Java class that a plug-in stand-in answers for (AndroidJavaClass.StandIns).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        internal static AndroidJavaException NoJava() => new AndroidJavaException("JNI: Unable to find the Java VM (not running on an Android device)");

        readonly Func<string, object[], object> members;

        /// <summary>A Java object of a plug-in stand-in: its methods and fields answered by name (with the call's arguments; null for a field).</summary>
        protected AndroidJavaObject(Func<string, object[], object> members) { this.members = members; }

        public T Call<T>(string methodName, params object[] args) => (T)members(methodName, args);
        public void CallStatic(string methodName, params object[] args) => members(methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) => (T)members(methodName, args);
        public T GetStatic<T>(string fieldName) => (T)members(fieldName, null);

        public void Dispose() { GC.SuppressFinalize(this); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        /// <summary>The Java classes that plug-in stand-ins answer for, by class name (filled by them): the class's static
        /// methods and fields by name. Any other class throws, as in the Editor.</summary>
        public static readonly Dictionary<string, Func<string, object[], object>> StandIns = new Dictionary<string, Func<string, object[], object>>();

        public AndroidJavaClass(string className) : base(StandIns.TryGetValue(className, out var members) ? members : throw NoJava()) { }
    }
}
