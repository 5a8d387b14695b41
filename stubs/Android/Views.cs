// Stand-in for Mono.Android's Android.Views, Android.Text, Android.Widget and Android.Webkit: views keep state and raise events.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Device;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Util;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }
    public enum MotionEventActions { Down = 0, Up = 1, Cancel = 3 }
    public interface IMenu { }
    public interface IMenuItem { int ItemId { get; } }
    public class MotionEvent : Java.Lang.Object { public MotionEventActions Action { get; } public float RawY { get; } }

    public class View : Java.Lang.Object
    {
        public static readonly Property X = new Property((v, x) => ((View)v).x = x);
        float x;
        internal ViewGroup parent;
        internal readonly List<View> kids = new List<View>();
        readonly Dictionary<int, Java.Lang.Object> tags = new Dictionary<int, Java.Lang.Object>();
        public View(Context context) { Context = context; }
        public Context Context { get; }
        public int Id { get; set; } = -1;
        public ViewStates Visibility { get; set; }
        public Drawable Background { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public string TransitionName { get; set; }
        public event EventHandler Click;
        internal virtual bool Clickable => Click != null;
        public virtual bool PerformClick() { Click?.Invoke(this, EventArgs.Empty); return Click != null; }
        public void SetTag(int key, Java.Lang.Object tag) => tags[key] = tag;
        public Java.Lang.Object GetTag(int key) => tags.TryGetValue(key, out var t) ? t : null;
        public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);
        public void BringToFront() { if (parent != null) { parent.kids.Remove(this); parent.kids.Add(this); } }
        /// <summary>
        /// The listener is dropped here, so it is never called, unlike Android, which delivers
        /// touch events to it.
        /// </summary>
        public void SetOnTouchListener(IOnTouchListener l) { }
        public float GetX() => x;
        public View FindViewById(int id) => All.FirstOrDefault(v => v.Id == id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
        internal IEnumerable<View> All => kids.SelectMany(k => k.All).Prepend(this);
        internal virtual IEnumerable<View> Shown => kids;
        internal virtual string Info => null;
        public interface IOnTouchListener { bool OnTouch(View v, MotionEvent e); }
    }

    public class ViewGroup : View
    {
        public ViewGroup(Context context) : base(context) { }
        public void AddView(View child)
        {
            if (child.parent != null) throw new Java.Lang.Exception("The specified child already has a parent.");
            child.parent = this;
            kids.Add(child);
        }
        public void RemoveAllViews() { kids.ForEach(k => k.parent = null); kids.Clear(); }
        public class LayoutParams : Java.Lang.Object { public const int MatchParent = -1, WrapContent = -2; public LayoutParams(int width, int height) { } }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        readonly Context context;
        internal LayoutInflater(Context context) { this.context = context; }
        public static LayoutInflater From(Context context) => new LayoutInflater(context);
        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);
        public View Inflate(int resource, ViewGroup root, bool attachToRoot) => Phone.Current.Inflate(context, resource, root, attachToRoot);
    }
}

namespace Android.Text
{
    public class TextChangedEventArgs : EventArgs { }
}

namespace Android.Widget
{
    using Android.Views;

    public class FrameLayout : ViewGroup { public FrameLayout(Context context) : base(context) { } }
    public class RelativeLayout : ViewGroup { public RelativeLayout(Context context) : base(context) { } }
    public class ScrollView : FrameLayout { public ScrollView(Context context) : base(context) { } }
    public class ProgressBar : View { public ProgressBar(Context context) : base(context) { } }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            /// <summary>
            /// Margins, like the width and height given to either LayoutParams constructor, are not
            /// kept in this stub, while Android stores them and uses them for layout.
            /// </summary>
            public void SetMargins(int left, int top, int right, int bottom) { }
        }
    }

    public class TextView : View
    {
        string text = "";
        public TextView(Context context) : base(context) { }
        public string Text { get => text; set { text = value ?? ""; TextChanged?.Invoke(this, new TextChangedEventArgs()); } }
        public string Hint { get; set; }
        public float TextSize { get; set; }
        public int CurrentTextColor { get; private set; }
        public event EventHandler<TextChangedEventArgs> TextChanged;
        public void SetTextColor(Color color) => CurrentTextColor = (int)color;
        /// <summary>
        /// The typeface and style are ignored here; Android changes the font the text is drawn
        /// with.
        /// </summary>
        public void SetTypeface(Typeface tf, TypefaceStyle style) { }
        internal override string Info => text != "" ? $" \"{text.Replace('\n', ' ')}\"" : string.IsNullOrEmpty(Hint) ? null : $" hint \"{Hint}\"";
    }

    public class EditText : TextView { public EditText(Context context) : base(context) { } }
    public class Button : TextView { public Button(Context context) : base(context) { } }
    public class CheckBox : CompoundButton { public CheckBox(Context context) : base(context) { } }
    public class Switch : CompoundButton { public Switch(Context context) : base(context) { } }

    public class CompoundButton : Button
    {
        bool on;
        public CompoundButton(Context context) : base(context) { }
        public bool Checked { get => on; set { if (on == value) return; on = value; CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value)); } }
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        internal override bool Clickable => true;
        public override bool PerformClick() { Checked = !on; base.PerformClick(); return true; }
        internal override string Info => base.Info + (on ? " [x]" : " [ ]");
        public class CheckedChangeEventArgs : EventArgs { public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; } public bool IsChecked { get; } }
    }

    public class ImageView : View
    {
        internal string source;
        public ImageView(Context context) : base(context) { }
        public void SetImageDrawable(Drawable drawable) => source = drawable?.name;
        internal override string Info => source == null ? null : $" [{source}]";
    }

    public class ImageButton : ImageView { public ImageButton(Context context) : base(context) { } }

    public class VideoView : View
    {
        string uri;
        public VideoView(Context context) : base(context) { }
        public bool IsPlaying { get; private set; }
        public void SetVideoURI(Android.Net.Uri uri) => this.uri = uri?.ToString();
        public void Start() => IsPlaying = true;
        internal override string Info => uri == null ? null : $" [{uri}]" + (IsPlaying ? " playing" : "");
    }

}

namespace Android.Webkit
{
    using Android.Views;

    public class WebSettings : Java.Lang.Object { public bool JavaScriptEnabled { get; set; } }

    public class WebView : View
    {
        string shown;
        public WebView(Context context) : base(context) { }
        public WebSettings Settings { get; } = new WebSettings();
        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
        {
            // Nothing is rendered or run here, whatever Settings.JavaScriptEnabled holds: head,
            // style and script elements and elements styled display:none are cut out, and the rest
            // is reduced to its decoded text with tags and runs of whitespace turned into single
            // spaces.
            var text = Regex.Replace(data ?? "", @"<(head|style|script|(\w+)[^>]*display:none)\b.*?</(\1|\2)\s*>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            text = Regex.Replace(WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", " ")), @"\s+", " ").Trim();
            shown = $" \"{text}\"";
        }
        internal override string Info => shown;
    }
}
