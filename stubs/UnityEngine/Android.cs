// Plain stand-in for the Unity engine: AndroidJavaObject / AndroidJavaClass, the bridge to the Android OS and the app's Android plugin.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public static List<string> Calls = new List<string>();

        static AndroidJavaObject()
        {
            Engine.OnReset += () => Calls.Clear();
        }

        readonly string javaName;

        public AndroidJavaObject(string className, params object[] args)
        {
            javaName = className;
            Record("<init>", args);
        }

        internal AndroidJavaObject(string javaName, bool quiet)
        {
            this.javaName = javaName;
        }

        public override string ToString()
        {
            return javaName;
        }

        void Record(string member, object[] args)
        {
            string line = javaName + "." + member + "(" + string.Join(", ", (args ?? new object[] { null }).Select(a => a == null ? "null" : Convert.ToString(a, CultureInfo.InvariantCulture))) + ")";
            Calls.Add(line);
            Debug.Log("Android: " + line);
        }

        /// <summary>
        /// Gives default(T), or for an AndroidJavaObject a placeholder named after the member,
        /// where Unity returns what the Java side gave back; each call is only recorded in Calls
        /// and logged.
        /// </summary>
        T Result<T>(string member)
        {
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(javaName + "." + member, true) : default(T);
        }

        public void Call(string methodName, params object[] args)
        {
            Record(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Record(methodName, args);
            return Result<T>(methodName);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Record(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Record(methodName, args);
            return Result<T>(methodName);
        }

        public T Get<T>(string fieldName)
        {
            Record(fieldName, new object[0]);
            return Result<T>(fieldName);
        }

        public T GetStatic<T>(string fieldName)
        {
            Record(fieldName, new object[0]);
            return Result<T>(fieldName);
        }

        public void SetStatic<T>(string fieldName, T val)
        {
            Record(fieldName, new object[] { val });
        }

        /// <summary>
        /// Empty here, while Unity releases the Java reference.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true)
        {
        }
    }
}
