// Stand-in for Mono.Android's Android.App: attributes, Application, Activity, AlertDialog.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.Device;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute { }

    public enum Result { }

    public class Application : ContextWrapper
    {
        public Application() { }
        public Application(IntPtr javaReference, JniHandleOwnership transfer) { }
        public static Context Context => Phone.Current.Application;
        public virtual void OnCreate() { }
    }

    public class Activity : ContextWrapper
    {
        internal readonly FrameLayout root;
        internal AndroidX.DrawerLayout.Widget.DrawerLayout toggle;
        public Activity() { root = new FrameLayout(this) { Id = Android.Resource.Id.Content }; }
        public virtual Intent Intent { get; set; }
        public Application Application { get; internal set; }
        public virtual LayoutInflater LayoutInflater => new LayoutInflater(this);
        protected internal virtual void OnCreate(Bundle savedInstanceState) { }
        protected internal virtual void OnResume() { }
        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }
        public virtual void SetContentView(int layoutResID) { root.RemoveAllViews(); LayoutInflater.Inflate(layoutResID, root, true); }
        public virtual View FindViewById(int id) => root.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
        public virtual void Finish() => Phone.Current.Remove(this);
        public virtual void OnBackPressed() => Finish();
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        /// <summary>
        /// This stub ignores both animation resources and plays no transition, unlike Android,
        /// which applies them to the next activity switch.
        /// </summary>
        public virtual void OverridePendingTransition(int enterAnim, int exitAnim) { }
        public void RunOnUiThread(Action action) => Phone.Current.OnUi(action);
    }

    public class AlertDialog : Java.Lang.Object
    {
        internal Context context;
        internal string title, message;
        internal bool cancelable = true;
        internal readonly SortedDictionary<int, (string text, EventHandler<DialogClickEventArgs> handler)> buttons = new SortedDictionary<int, (string, EventHandler<DialogClickEventArgs>)>();
        public void Show() { if (!Phone.Current.Dialogs.Contains(this)) Phone.Current.Dialogs.Add(this); }

        public class Builder : Java.Lang.Object
        {
            readonly AlertDialog d = new AlertDialog();
            public Builder(Context context) { d.context = context; }
            public Builder SetTitle(string title) { d.title = title; return this; }
            public Builder SetMessage(string message) { d.message = message; return this; }
            public Builder SetCancelable(bool cancelable) { d.cancelable = cancelable; return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { d.buttons[-1] = (text, handler); return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { d.buttons[-2] = (text, handler); return this; }
            /// <summary>
            /// Each call to Create returns the same AlertDialog instance, so later builder calls
            /// still change a dialog that was already created. In Android, each call to create()
            /// builds a new dialog.
            /// </summary>
            public AlertDialog Create() => d;
        }
    }
}
