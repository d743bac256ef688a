// Stand-in for Unity's bridge to Android (AndroidJavaClass, AndroidJavaObject, AndroidJNI): a stand-in device that keeps
// each call with its arguments, so that a call on an object such as startActivity writes out the whole object it was given,
// and that answers the Android constants the game reads.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected string name;
        private string calls = string.Empty;

        public AndroidJavaObject(string className, params object[] args)
        {
            name = className + "(" + string.Join(", ", args) + ")";
        }

        public T Call<T>(string methodName, params object[] args)
        {
            calls += "." + methodName + "(" + string.Join(", ", args) + ")";
            // Gives back this object, unlike Unity, which returns what the Java method returned.
            return (T)(object)this;
        }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log(this + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public override string ToString()
        {
            return name + calls;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        private static readonly Dictionary<string, int> constants = new Dictionary<string, int>
        {
            { "android.content.Intent.FLAG_GRANT_READ_URI_PERMISSION", 1 }
        };

        public AndroidJavaClass(string className) : base(className)
        {
            name = className;
        }

        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(int))
            {
                return (T)(object)constants[name + "." + fieldName];
            }
            return (T)(typeof(T) == typeof(string) ? name + "." + fieldName : (object)new AndroidJavaClass(name + "." + fieldName));
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)(object)new AndroidJavaObject(name + "." + methodName, args);
        }
    }

    public static class AndroidJNI
    {
        public static IntPtr FindClass(string name)
        {
            // Always zero here, unlike Unity, which returns a reference to the Java class.
            return IntPtr.Zero;
        }

        public static IntPtr GetStaticFieldID(IntPtr clazz, string name, string sig)
        {
            return IntPtr.Zero;
        }

        public static int GetStaticIntField(IntPtr clazz, IntPtr fieldID)
        {
            return 0;
        }
    }
}
