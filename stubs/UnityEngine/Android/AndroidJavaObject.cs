// Stand-in for Unity's AndroidJavaObject and AndroidJavaClass (UnityEngine), the calls into Java.
// No device and no Java here: each call is recorded (class, method name, args) and answered with
// what the host set for that method name, else the return type's default.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        static readonly Dictionary<string, object> answers = new Dictionary<string, object>();
        static readonly List<(string className, string method, object[] args)> calls = new List<(string, string, object[])>();

        static AndroidJavaObject()
        {
            Engine.OnReset += () => { answers.Clear(); calls.Clear(); };
        }

        /// <summary>The host's part: what a call of this method name answers from now on.</summary>
        public static void SetAnswer(string methodName, object value) => answers[methodName] = value;

        /// <summary>The host's part: every call made so far, oldest first.</summary>
        public static IReadOnlyList<(string className, string method, object[] args)> Calls => calls;

        readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            calls.Add((className, methodName, args ?? new object[0]));
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            CallStatic(methodName, args);
            if (!answers.TryGetValue(methodName, out var value) || value == null) return default(ReturnType);
            if (value is ReturnType typed) return typed;
            return (ReturnType)Convert.ChangeType(value, typeof(ReturnType));
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
