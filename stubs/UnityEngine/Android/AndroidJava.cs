// Part of the Unity engine stand-in: UnityEngine.AndroidJavaObject, AndroidJavaClass and AndroidJavaException; as in the Unity Editor, there is no Java VM, so constructing one throws.
using System;

namespace UnityEngine
{
    public sealed class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        internal static AndroidJavaException NoJava() => new AndroidJavaException("JNI: Unable to find the Java VM (not running on an Android device)");

        protected AndroidJavaObject() { }

        public T Call<T>(string methodName, params object[] args) => throw NoJava();
        public void CallStatic(string methodName, params object[] args) => throw NoJava();
        public T CallStatic<T>(string methodName, params object[] args) => throw NoJava();
        public T GetStatic<T>(string fieldName) => throw NoJava();

        public void Dispose() { GC.SuppressFinalize(this); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { throw NoJava(); }
    }
}
