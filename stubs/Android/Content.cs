// Stand-in for Mono.Android's Android.Content (Context, Intent, SharedPreferences), Android.Content.PM/Res and Android.Graphics(.Drawables).
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.Content.Res;
using Android.Device;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public AssetManager Assets { get; } = new AssetManager();
        public Resources Resources => Phone.Current.Resources;
        public Context ApplicationContext => Phone.Current.Application;
        public string GetString(int resId) => Phone.Current.GetString(resId);
        public Drawable GetDrawable(int id) => Phone.Current.GetDrawable(id);
        public virtual void StartActivity(Intent intent) => Phone.Current.Start(intent);
        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => new Prefs { d = Phone.Current.Prefs(name) };
    }

    public class ContextWrapper : Context { }
    public enum FileCreationMode { Private = 0 }
    [Flags] public enum ActivityFlags { NewTask = 0x10000000 }
    public class DialogClickEventArgs : EventArgs { }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW", ActionSend = "android.intent.action.SEND", ExtraSubject = "android.intent.extra.SUBJECT",
            ExtraText = "android.intent.extra.TEXT", ExtraTitle = "android.intent.extra.TITLE";
        const string ExtraIntent = "android.intent.extra.INTENT";
        internal readonly Dictionary<string, object> extras = new Dictionary<string, object>();
        internal readonly System.Type type;
        public Intent(Context packageContext, System.Type type) { this.type = type; }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public string Action { get; }
        public Android.Net.Uri Data { get; }
        Intent Put(string name, object value) { extras[name] = value; return this; }
        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, int value) => Put(name, value);
        public int GetIntExtra(string name, int defaultValue) => extras.TryGetValue(name, out var v) && v is int i ? i : defaultValue;
        public string GetStringExtra(string name) => extras.TryGetValue(name, out var v) ? v as string : null;
        /// <summary>
        /// This stub ignores the flags and leaves the intent unchanged, unlike Android, where
        /// AddFlags ORs them into the intent's flags.
        /// </summary>
        public Intent AddFlags(ActivityFlags flags) => this;
        /// <summary>
        /// This stub discards the MIME type, unlike Android, where SetType stores it on the intent
        /// (and clears any data URI).
        /// </summary>
        public Intent SetType(string type) => this;
        public static Intent CreateChooser(Intent target, string title) => new Intent("android.intent.action.CHOOSER").Put(ExtraTitle, title).Put(ExtraIntent, target);
        public override string ToString() => Action + " " + (Data?.ToString() ?? (extras.TryGetValue(ExtraIntent, out var t) ? GetStringExtra(ExtraTitle) + ": " + t : GetStringExtra(ExtraText)));
    }

    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);
        bool GetBoolean(string key, bool defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor Remove(string key);
        void Apply();
    }

    class Prefs : Java.Lang.Object, ISharedPreferences, ISharedPreferencesEditor
    {
        internal Dictionary<string, object> d;
        readonly List<Action> edits = new List<Action>();
        T Get<T>(string key, T def) => d.TryGetValue(key, out var v) ? (T)v : def;
        public string GetString(string key, string defValue) => Get(key, defValue);
        public bool GetBoolean(string key, bool defValue) => Get(key, defValue);
        public ISharedPreferencesEditor Edit() => new Prefs { d = d };
        ISharedPreferencesEditor Put(string key, object value) { edits.Add(() => { if (value == null) d.Remove(key); else d[key] = value; }); return this; }
        public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
        public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
        public ISharedPreferencesEditor Remove(string key) => Put(key, null);
        public void Apply() { edits.ForEach(e => e()); edits.Clear(); }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Portrait = 1 }
}

namespace Android.Content.Res
{
    public class AssetManager : Java.Lang.Object { }
    [Flags] public enum UiMode { TypeNormal = 1, NightNo = 16, NightYes = 32, NightMask = 48 }
    public class Configuration : Java.Lang.Object { public UiMode UiMode { get; set; } = UiMode.NightNo | UiMode.TypeNormal; }

    public class Resources : Java.Lang.Object
    {
        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();
        public Configuration Configuration { get; } = new Configuration();
        public float GetDimension(int id) => Phone.Current.GetDimension(id);
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;
        Color(int argb) { this.argb = argb; }
        public static Color White => new Color(-1);
        public static Color Transparent => new Color(0);
        public static explicit operator int(Color color) => color.argb;
        /// <summary>
        /// Only "#RRGGBB" and "#AARRGGBB" are accepted, and six digits get full alpha, so "#336699"
        /// gives 0xFF336699. Android's parseColor also accepts color names such as "red", which
        /// throw here, and it throws IllegalArgumentException rather than ArgumentException.
        /// </summary>
        public static Color ParseColor(string colorString)
        {
            var s = colorString?.TrimStart('#');
            if (colorString?.StartsWith("#") != true || (s.Length != 6 && s.Length != 8) || !uint.TryParse(s, NumberStyles.HexNumber, null, out var u))
                throw new ArgumentException("Unknown color: " + colorString);
            return new Color((int)(s.Length == 6 ? u | 0xFF000000 : u));
        }
    }

    public enum TypefaceStyle { Normal = 0, Bold = 1 }
    public class PorterDuff : Java.Lang.Object { public enum Mode { SrcAtop } }

    public class Typeface : Java.Lang.Object
    {
        public static Typeface CreateFromAsset(AssetManager mgr, string path) =>
            Phone.Current.Files.Contains("Assets/" + path) ? new Typeface() : throw new Java.Lang.Exception("Font asset not found " + path);
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        internal string name;
        internal Drawable() { }
        public void SetColorFilter(Color color, PorterDuff.Mode mode) { }
    }

    public class ColorDrawable : Drawable { public ColorDrawable(Color color) { } }
}
