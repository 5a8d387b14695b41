// Stand-in for Glide (BumpTech.GlideLib), OneSignal's Xamarin SDK (Com.OneSignal) and Com.Tomergoldst.Tooltips.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Device;
using Android.Views;
using Android.Widget;
using Com.OneSignal.Abstractions;

namespace BumpTech.GlideLib
{
    public class Glide : Java.Lang.Object
    {
        public static RequestManager With(Context context) => new RequestManager();
        public static RequestManager With(AndroidX.Fragment.App.Fragment fragment) => new RequestManager();
    }
    public class RequestManager : Java.Lang.Object { public RequestBuilder Load(string @string) => new RequestBuilder { url = @string }; }
    /// <summary>
    /// The URL is recorded on the view at once, while Glide loads the image asynchronously and sets
    /// it later.
    /// </summary>
    public class RequestBuilder : Java.Lang.Object { internal string url; public void Into(ImageView view) => view.source = url; }
}

namespace Com.OneSignal
{
    public static class OneSignal { public static IOneSignal Current => Phone.Current; }
}

namespace Com.OneSignal.Abstractions
{
    public delegate void NotificationOpened(OSNotificationOpenedResult result);
    public delegate void IdsAvailableCallback(string playerID, string pushToken);
    public enum OSInFocusDisplayOption { Notification }
    public class OSNotificationOpenedResult { public OSNotification notification; }
    public class OSNotification { public OSNotificationPayload payload; }
    public class OSNotificationPayload { public Dictionary<string, object> additionalData; }

    public interface IOneSignal
    {
        Builder StartInit(string appID);
        void IdsAvailable(IdsAvailableCallback idsAvailableCallback);
        void SetSubscription(bool enable);
    }

    public class Builder
    {
        NotificationOpened opened;
        internal Builder() { }
        public Builder HandleNotificationOpened(NotificationOpened handler) { opened = handler; return this; }
        public Builder InFocusDisplaying(OSInFocusDisplayOption option) => this;
        public void EndInit() => Phone.Current.NotificationOpenedHandler = opened;
    }
}

namespace Com.Tomergoldst.Tooltips
{
    public class ToolTip : Java.Lang.Object
    {
        public const int PositionAbove = 0, PositionBelow = 1;
        internal Context context;
        internal View anchor;
        internal ViewGroup root;
        internal string message;

        public class Builder : Java.Lang.Object
        {
            readonly ToolTip tip;
            /// <summary>
            /// The position is ignored in this stub; the library uses it to place the tip above or
            /// below the anchor.
            /// </summary>
            public Builder(Context context, View anchorView, ViewGroup rootView, string message, int position) =>
                tip = new ToolTip { context = context, anchor = anchorView, root = rootView, message = message };
            public ToolTip Build() => tip;
        }
    }

    public class ToolTipsManager : Java.Lang.Object
    {
        readonly ITipListener listener;
        readonly Dictionary<int, View> shown = new Dictionary<int, View>();
        public ToolTipsManager(ITipListener listener) { this.listener = listener; }

        public View Show(ToolTip tip)
        {
            if (tip.anchor == null || tip.root == null) return null;
            if (shown.TryGetValue(tip.anchor.Id, out var v)) return v;
            v = shown[tip.anchor.Id] = new TextView(tip.context) { Text = tip.message };
            v.Click += (s, e) => Dismiss(v, true);
            Phone.Current.Tips.Add(v);
            return v;
        }

        public bool Dismiss(View view, bool byUser)
        {
            var anchorId = shown.FirstOrDefault(kv => kv.Value == view).Key;
            if (!Phone.Current.Tips.Remove(view)) return false;
            shown.Remove(anchorId);
            listener?.OnTipDismissed(view, anchorId, byUser);
            return true;
        }

        public interface ITipListener { void OnTipDismissed(View p0, int p1, bool p2); }
    }
}
