// Stand-in for the Android device (not Android itself), with its ad and billing services:
// AndroidJavaClass/AndroidJavaObject call small C# classes that stand for the Java classes Tongji
// names. The device signs with its own key, so Tongji's signature check refuses here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly object instance;
        readonly Type type;

        internal AndroidJavaObject(object instance, Type type)
        {
            this.instance = instance;
            this.type = type;
        }

        public void Call(string methodName, params object[] args) { Invoke(instance, methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return Wrap<T>(Invoke(instance, methodName, args)); }
        public T CallStatic<T>(string methodName, params object[] args) { return Wrap<T>(Invoke(null, methodName, args)); }
        public T Get<T>(string fieldName) { return Wrap<T>(Member(fieldName, BindingFlags.Instance).GetValue(instance)); }
        public T GetStatic<T>(string fieldName) { return Wrap<T>(Member(fieldName, BindingFlags.Static).GetValue(null)); }
        /// <summary>
        /// Empty here, whereas Unity's Dispose releases the Java reference the object holds.
        /// </summary>
        public void Dispose() { }

        object Invoke(object target, string methodName, object[] args)
        {
            // Finds the method by name alone and passes the arguments unconverted, so an
            // overloaded name throws AmbiguousMatchException; Unity picks the Java overload from
            // the argument types.
            MethodInfo m = type.GetMethod(methodName, BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance));
            if (m == null) throw new MissingMethodException(type.Name, methodName);
            return m.Invoke(target, args);
        }

        FieldInfo Member(string fieldName, BindingFlags kind)
        {
            FieldInfo f = type.GetField(fieldName, BindingFlags.Public | kind);
            if (f == null) throw new MissingFieldException(type.Name, fieldName);
            return f;
        }

        // Java objects come back wrapped, and an array of them as AndroidJavaObject[].
        static T Wrap<T>(object value)
        {
            if (value != null && typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(value, value.GetType());
            if (value is Array a && typeof(T) == typeof(AndroidJavaObject[]))
                return (T)(object)a.Cast<object>().Select(v => new AndroidJavaObject(v, v.GetType())).ToArray();
            return (T)value;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(null, AndroidDevice.JavaClass(className)) { }
    }

    // The stand-in device: what its ad and billing services were asked for.
    public static class AndroidDevice
    {
        public static readonly List<string> interstitials = new List<string>();
        public static readonly List<string> purchaseRequests = new List<string>();

        static AndroidDevice() { Host.reset += () => { interstitials.Clear(); purchaseRequests.Clear(); }; }

        internal static Type JavaClass(string className)
        {
            switch (className)
            {
                case "com.unity3d.player.UnityPlayer": return typeof(UnityPlayer);
                case "com.zalvirio.pintu.MainActivity": return typeof(GameActivity);
                // An unknown class throws TypeLoadException here, where Unity throws
                // AndroidJavaException.
                default: throw new TypeLoadException("No Java class " + className + " on the stand-in device");
            }
        }

        class UnityPlayer
        {
            public static Activity currentActivity = new Activity();
        }

        class Activity
        {
            /// <summary>
            /// Always this fixed name, whereas Android returns the running app's own package.
            /// </summary>
            public string getPackageName() { return "com.example.standin"; }
            public PackageManager getPackageManager() { return new PackageManager(); }
        }

        class PackageManager
        {
            public static int GET_SIGNATURES = 64;

            public PackageInfo getPackageInfo(string packageName, int flags)
            {
                var signature = new Signature { bytes = Encoding.ASCII.GetBytes("stand-in device signing key") };
                return new PackageInfo { signatures = (flags & GET_SIGNATURES) != 0 ? new[] { signature } : null };
            }
        }

        class PackageInfo
        {
            public Signature[] signatures;
        }

        class Signature
        {
            public byte[] bytes;

            // As Java hashes a byte array.
            public int hashCode()
            {
                int h = 1;
                foreach (byte b in bytes) h = 31 * h + (sbyte)b;
                return h;
            }
        }

        // The game's own activity: interstitial ads, purchases (always unpaid here) and exit.
        class GameActivity
        {
            static readonly GameActivity instance = new GameActivity();
            public static GameActivity getInstance() { return instance; }

            public void ChapingGG()
            {
                interstitials.Add("interstitial");
                Debug.Log("Ad stand-in: interstitial shown");
            }

            public void Buy(string productId)
            {
                purchaseRequests.Add(productId);
                Debug.Log("Billing stand-in: " + productId + " not paid");
            }

            public void ExitGame() { Application.Quit(); }
        }
    }
}
