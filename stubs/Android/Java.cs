// Stand-in for Mono.Android's Java.Lang, Android.Runtime, Android.Resource, Android.Net, Android.OS, Android.Util and Android.Animation.
using System;
using Android.Device;

namespace Java.Lang
{
    public class Object
    {
        internal readonly string v;
        public Object() { }
        internal Object(string value) { v = value; }
        public override string ToString() => v ?? base.ToString();
        public static implicit operator Object(string value) => value == null ? null : new String(value);
        public static implicit operator Object(bool value) => new Object(value ? "true" : "false");
    }

    public sealed class String : Object { public String(string s) : base(s) { } }
    public class Exception : System.Exception { public Exception(string message) : base(message) { } }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public class GeneratedEnumAttribute : Attribute { }
    public enum JniHandleOwnership { DoNotTransfer = 0 }
}

namespace Android
{
    public class Resource { public class Id { public const int Content = 16908290, Home = 16908332; } }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        Uri(string s) : base(s) { }
        public static Uri Parse(string uriString) => new Uri(uriString);
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        readonly System.Collections.Generic.Dictionary<string, string> strings = new System.Collections.Generic.Dictionary<string, string>();
        public void PutString(string key, string value) => strings[key] = value;
        public string GetString(string key) => strings.TryGetValue(key, out var value) ? value : null;
    }

    public class Handler : Java.Lang.Object
    {
        public bool PostDelayed(Action action, long delayMillis) { Phone.Current.Post(action, delayMillis); return true; }
    }
}

namespace Android.Util
{
    public interface IAttributeSet { }
    public class DisplayMetrics : Java.Lang.Object { public int WidthPixels { get; set; } = 1080; }

    public class Property : Java.Lang.Object
    {
        internal readonly Action<Java.Lang.Object, float> set;
        internal Property(Action<Java.Lang.Object, float> setter) { set = setter; }
    }
}

namespace Android.Animation
{
    using Android.Util;

    public abstract class Animator : Java.Lang.Object
    {
        /// <summary>
        /// Always false in this stub, unlike Android, where an animator reports true from Start
        /// until it ends.
        /// </summary>
        public bool IsRunning => false;
        public abstract void Start();
    }

    public class ObjectAnimator : Animator
    {
        Java.Lang.Object target; Property property; float[] values;
        public static ObjectAnimator OfFloat(Java.Lang.Object target, Property property, params float[] values) =>
            new ObjectAnimator { target = target, property = property, values = values };
        public ObjectAnimator SetDuration(long duration) => this;
        /// <summary>
        /// Sets the last value at once and ignores the duration, unlike Android, which animates
        /// through the values over time on later frames.
        /// </summary>
        public override void Start() => property.set(target, values[^1]);
    }
}
