// Stand-in for the phone itself, device class Android.Device.Phone (new Phone(appAssembly), Run(command)); its home screen shows the app's icon, tapped to launch it again: app, activity stack, main-thread queue (an await on it resumes there, and a command ends only once the app's async work has posted its result), dialogs, tooltips, prefs, OneSignal.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Core.Widget;
using AndroidX.DrawerLayout.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Com.OneSignal.Abstractions;

namespace Android.Device
{
    public class DeviceException : Exception { public DeviceException(string message) : base(message) { } }

    public class Phone : IOneSignal
    {
        internal static Phone Current;
        static readonly XNamespace A = "http://schemas.android.com/apk/res/android";
        readonly Assembly app;
        readonly Type launcher;
        readonly Dictionary<int, string> names = new Dictionary<int, string>();
        readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        readonly Dictionary<string, string> values = new Dictionary<string, string>();
        readonly Dictionary<string, Type> viewTypes = new Dictionary<string, Type>();
        readonly Dictionary<string, Dictionary<string, object>> prefs = new Dictionary<string, Dictionary<string, object>>();
        readonly List<Activity> stack = new List<Activity>();
        readonly List<(long due, long seq, Action action)> queue = new List<(long, long, Action)>();
        readonly List<Intent> opened = new List<Intent>();
        readonly MainThread looper;
        Activity resumed;
        Thread main;
        long now, seq;
        int openedMark, pending;
        internal readonly Application Application;
        internal readonly Resources Resources = new Resources();
        internal readonly HashSet<string> Files;
        internal readonly List<AlertDialog> Dialogs = new List<AlertDialog>();
        internal readonly List<View> Tips = new List<View>();

        public Phone(Assembly app)
        {
            this.app = app;
            Current = this;
            main = Thread.CurrentThread;
            looper = new MainThread(this);
            var resource = app.GetTypes().First(t => t.Name == "Resource" && t.GetNestedType("Id") != null);
            foreach (var kind in resource.GetNestedTypes())
                foreach (var f in kind.GetFields().Where(f => f.IsLiteral))
                    names[ids[kind.Name + "/" + f.Name] = (int)f.GetRawConstantValue()] = kind.Name + "/" + f.Name;
            Files = new HashSet<string>(app.GetManifestResourceNames());
            foreach (var file in Files.Where(n => n.StartsWith("Resources/values/") && n.EndsWith(".xml")))
                foreach (var e in XDocument.Load(app.GetManifestResourceStream(file)).Root.Elements())
                    values[Kind(e.Name.LocalName) + "/" + (string)e.Attribute("name")] = e.Value;
            var caller = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(looper);
            try
            {
                var appType = app.GetTypes().FirstOrDefault(t => t.IsDefined(typeof(ApplicationAttribute)));
                var ctor = appType?.GetConstructor(new[] { typeof(IntPtr), typeof(Android.Runtime.JniHandleOwnership) });
                Application = appType == null ? new Application() : (Application)(ctor?.Invoke(new object[] { IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer }) ?? Activator.CreateInstance(appType));
                Application.OnCreate();
                launcher = app.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true) ?? throw new DeviceException("no MainLauncher activity");
                Start(new Intent(Application, launcher));
                Drain();
            }
            finally { SynchronizationContext.SetSynchronizationContext(caller); }
        }

        public Activity Activity => stack.LastOrDefault();
        public string OneSignalUserId { get; } = Guid.NewGuid().ToString();
        public bool? Subscribed { get; private set; }
        internal NotificationOpened NotificationOpenedHandler;

        Builder IOneSignal.StartInit(string appID) => new Builder();
        void IOneSignal.IdsAvailable(IdsAvailableCallback callback) => callback(OneSignalUserId, "token-" + OneSignalUserId);
        void IOneSignal.SetSubscription(bool enable) => Subscribed = enable;

        public string Run(string command)
        {
            var caller = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(looper);
            try { return Execute(command); }
            finally { SynchronizationContext.SetSynchronizationContext(caller); }
        }

        string Execute(string command)
        {
            Current = this;
            main = Thread.CurrentThread;
            var line = command.Trim();
            int sp = line.IndexOf(' ');
            string cmd = sp < 0 ? line : line[..sp], arg = sp < 0 ? "" : line[(sp + 1)..].Trim();
            if (cmd != "screen") openedMark = opened.Count;
            var top = Activity;
            if (top == null && cmd == "tap" && arg == app.GetName().Name) Start(new Intent(Application, launcher));
            else if (top == null && cmd != "screen" && cmd != "quit") throw new DeviceException("the app is closed");
            switch (cmd)
            {
                case "screen": case "quit": case "tap" when top == null: break;
                case "tap": Tap(top, arg); break;
                case "type":
                    sp = arg.IndexOf(' ');
                    (Find(top, sp < 0 ? arg : arg[..sp]) as TextView ?? throw new DeviceException("not a text field: " + arg)).Text = sp < 0 ? "" : arg[(sp + 1)..];
                    break;
                case "back":
                    var dialog = Dialogs.LastOrDefault(d => d.context == top);
                    var drawer = Visible(top.root).OfType<DrawerLayout>().FirstOrDefault(d => d.open);
                    if (dialog != null) { if (dialog.cancelable) Dialogs.Remove(dialog); }
                    else if (drawer != null) drawer.CloseDrawers();
                    else top.OnBackPressed();
                    break;
                case "up":
                    if (top.toggle != null) top.toggle.Toggle();
                    else if ((top as AppCompatActivity)?.SupportActionBar?.homeAsUp == true) top.OnOptionsItemSelected(new MenuItem { ItemId = Android.Resource.Id.Home });
                    else throw new DeviceException("no home button");
                    break;
                case "scroll":
                    var v = Find(top, arg);
                    if (v is RecyclerView rv) rv.single?.OnScrolled(rv, 0, 100);
                    else if (v is NestedScrollView ns) ns.listener?.OnScrollChange(ns, 0, 100, 0, 0);
                    else throw new DeviceException("cannot scroll " + arg);
                    break;
                case "refresh": (Find(top, arg) as SwipeRefreshLayout ?? throw new DeviceException("cannot refresh " + arg)).Pull(); break;
                case "push":
                    var handler = NotificationOpenedHandler ?? throw new DeviceException("no notification handler");
                    var data = JsonDocument.Parse(arg).RootElement.EnumerateObject().ToDictionary(p => p.Name, p => Json(p.Value));
                    handler(new OSNotificationOpenedResult { notification = new OSNotification { payload = new OSNotificationPayload { additionalData = data } } });
                    break;
                default: throw new DeviceException("unknown command: " + cmd);
            }
            Drain();
            return Screen();
        }

        static object Json(JsonElement e) => e.ValueKind switch
        {
            JsonValueKind.String => e.GetString(),
            JsonValueKind.Number => e.TryGetInt64(out var l) ? l : (object)e.GetDouble(),
            JsonValueKind.True => true,
            JsonValueKind.False => false,
            JsonValueKind.Null => null,
            _ => e.GetRawText()
        };

        void Tap(Activity top, string target)
        {
            var dialog = Dialogs.LastOrDefault(d => d.context == top);
            if (dialog != null)
            {
                var b = dialog.buttons.FirstOrDefault(b => b.Value.text == target);
                if (b.Value.text == null) throw new DeviceException($"a dialog is open: {dialog.title}");
                Dialogs.Remove(dialog);
                b.Value.handler?.Invoke(dialog, new DialogClickEventArgs());
                return;
            }
            for (var v = Find(top, target); v != null; v = v.parent)
                if (v.Clickable) { v.PerformClick(); return; }
        }

        View Find(Activity top, string target)
        {
            if (!target.StartsWith("#"))
                return Visible(top.root).Concat(Tips.Where(t => t.Context == top)).OfType<TextView>().FirstOrDefault(t => t.Text == target)
                    ?? throw new DeviceException("no visible view with text: " + target);
            var parts = target[1..].Split(':');
            int id = int.TryParse(parts[0], out var n) ? n : ids.TryGetValue("Id/" + parts[0], out n) ? n : throw new DeviceException("unknown id: " + target);
            return Visible(top.root).Where(v => v.Id == id).ElementAtOrDefault(parts.Length > 1 ? int.Parse(parts[1]) - 1 : 0)
                ?? throw new DeviceException("no visible view " + target);
        }

        static IEnumerable<View> Visible(View v) => v.Visibility != ViewStates.Visible ? Enumerable.Empty<View>() : v.Shown.SelectMany(Visible).Prepend(v);

        string Screen()
        {
            var top = Activity;
            var sb = new StringBuilder(top == null ? "(home screen)\n" + app.GetName().Name : top.GetType().Name).AppendLine();
            if (top != null) foreach (var v in top.root.Shown) Render(sb, v, 0);
            foreach (var d in Dialogs.Where(d => d.context == top))
                sb.AppendLine($"dialog: {d.title} / {d.message}" + string.Concat(d.buttons.Values.Select(b => $" [{b.text}]")));
            foreach (var t in Tips.Where(t => t.Context == top)) sb.AppendLine("tooltip: " + ((TextView)t).Text);
            foreach (var i in opened.Skip(openedMark)) sb.AppendLine("opened: " + i);
            return sb.ToString().TrimEnd();
        }

        void Render(StringBuilder sb, View v, int depth)
        {
            if (v.Visibility != ViewStates.Visible) return;
            var info = v.Info;
            bool shown = v.Id != -1 || info != null;
            if (shown) sb.Append(' ', 2 * depth).Append(v.Id == -1 ? "" : "#" + IdName(v.Id) + " ").Append(v.GetType().Name).AppendLine(info);
            foreach (var c in v.Shown) Render(sb, c, shown ? depth + 1 : depth);
        }

        string IdName(int id) => names.TryGetValue(id, out var n) && n.StartsWith("Id/") ? n[3..] : id.ToString();

        internal void Post(Action action, long delay) { lock (queue) { queue.Add((now + delay, seq++, action)); Monitor.PulseAll(queue); } }
        internal void OnUi(Action action) { if (Thread.CurrentThread == main) action(); else Post(action, 0); }

        void Drain()
        {
            for (int i = 0; ; i++)
            {
                var top = Activity;
                // Only OnResume runs, and only when the top activity differs from the last one
                // resumed; unlike Android, no OnStart, OnPause or OnStop is called on either
                // activity.
                if (top != null && top != resumed) { resumed = top; top.OnResume(); }
                (long due, long seq, Action action) next;
                lock (queue)
                {
                    while (queue.Count == 0 && pending > 0) Monitor.Wait(queue);
                    if (queue.Count == 0) return;
                    next = queue.MinBy(q => (q.due, q.seq));
                    queue.Remove(next);
                }
                // A queue that never empties ends the command with an exception once 10,001 items
                // have run, where a real main thread would just keep running.
                if (i > 10000) throw new DeviceException("the main thread never idles");
                // Time is simulated: the clock jumps to the due time of the next item, so a
                // delayed post runs as soon as earlier items finish, with no real waiting, unlike
                // Android, which holds it until the delay has passed.
                now = Math.Max(now, next.due);
                next.action();
            }
        }

        internal void Start(Intent intent)
        {
            // An intent with no activity type is only listed as opened in the screen output;
            // unlike Android, nothing is started and the app stays in front, and clearing resumed
            // makes the top activity get OnResume again on the next drain.
            if (intent.type == null) { opened.Add(intent); resumed = null; }
            else Post(() => Launch(intent), 0);
        }

        void Launch(Intent intent)
        {
            if (Activity?.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true) Remove(Activity);
            var activity = (Activity)Activator.CreateInstance(intent.type);
            activity.Intent = intent;
            activity.Application = Application;
            stack.Add(activity);
            activity.OnCreate(null);
        }

        internal void Remove(Activity activity)
        {
            stack.Remove(activity);
            Dialogs.RemoveAll(d => d.context == activity);
        }

        internal Dictionary<string, object> Prefs(string name) => prefs.TryGetValue(name, out var p) ? p : prefs[name] = new Dictionary<string, object>();

        static string Kind(string k) => k switch { "string" => "String", "color" => "Color", "dimen" => "Dimension", "id" or "+id" => "Id", "layout" => "Layout", "drawable" => "Drawable", "anim" => "Animation", _ => k };

        /// <summary>
        /// A missing ID, or one of another kind, throws a Java.Lang.Exception whose message names
        /// Resources$NotFoundException, not the Resources.NotFoundException that Android throws.
        /// </summary>
        string Name(int id, params string[] kinds) =>
            names.TryGetValue(id, out var n) && kinds.Contains(n.Split('/')[0]) ? n : throw new Java.Lang.Exception($"Resources$NotFoundException: Resource ID #0x{id:x}");

        string Value(string key)
        {
            if (!values.TryGetValue(key, out var v)) throw new Java.Lang.Exception("Resources$NotFoundException: " + key);
            v = Regex.Replace(v.Trim(), @"\s+", " ");
            return v.StartsWith("@") ? Resolve(v) : Regex.Replace(v.Trim('"'), @"\\(.)", m => m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value);
        }

        string Resolve(string s) => s?.StartsWith("@") == true ? Value(Kind(s[1..s.IndexOf('/')]) + s[s.IndexOf('/')..]) : s;
        internal string GetString(int id) => Value(Name(id, "String", "Color"));
        /// <summary>
        /// The number is returned as written in the resource, without the scaling to pixels by
        /// screen density that Android applies to dp and sp units.
        /// </summary>
        internal float GetDimension(int id) => float.Parse(Regex.Match(Value(Name(id, "Dimension")), @"^-?[\d.]+").Value, System.Globalization.CultureInfo.InvariantCulture);

        internal Drawable GetDrawable(int id)
        {
            var n = Name(id, "Drawable")[9..];
            if (!Files.Any(f => f.StartsWith("Resources/drawable") && f[(f.LastIndexOf('/') + 1)..].Split('.')[0] == n))
                throw new Java.Lang.Exception("Resources$NotFoundException: drawable " + n);
            return new Drawable { name = "@drawable/" + n };
        }

        internal View Inflate(Context context, int layout, ViewGroup root, bool attach)
        {
            var stream = app.GetManifestResourceStream("Resources/" + Name(layout, "Layout").Replace("Layout/", "layout/") + ".xml")
                ?? throw new Java.Lang.Exception("Resources$NotFoundException: layout #0x" + layout.ToString("x"));
            var v = Build(context, XDocument.Load(stream).Root);
            if (!attach) return v;
            root.AddView(v);
            return root;
        }

        View Build(Context context, XElement e)
        {
            string At(string n) => (string)e.Attribute(A + n);
            View v;
            if (e.Name.LocalName == "include") v = Inflate(context, ids["Layout/" + ((string)e.Attribute("layout")).Split('/')[1]], null, false);
            else
            {
                var type = ViewType(e.Name.LocalName.Split('.').Last());
                var c = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
                // Views get a null attribute set, so only id, text, hint, visibility, include and
                // child elements are taken from the layout, while Android passes every attribute
                // to the view.
                v = (View)(c != null ? c.Invoke(new object[] { context, null }) : Activator.CreateInstance(type, context));
            }
            if (At("id") is string id) v.Id = ids["Id/" + id.Split('/')[1]];
            if (v is TextView tv) { tv.Text = Resolve(At("text")); tv.Hint = Resolve(At("hint")); }
            if (At("visibility") is string vis) v.Visibility = vis == "gone" ? ViewStates.Gone : vis == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            foreach (var child in e.Elements()) ((ViewGroup)v).AddView(Build(context, child));
            return v;
        }

        Type ViewType(string tag)
        {
            if (viewTypes.TryGetValue(tag, out var t)) return t;
            t = app.GetTypes().Concat(typeof(View).Assembly.GetTypes()).FirstOrDefault(x => x.Name == tag && typeof(View).IsAssignableFrom(x))
                ?? throw new Java.Lang.Exception("android.view.InflateException: Error inflating class " + tag);
            return viewTypes[tag] = t;
        }

        class MenuItem : Java.Lang.Object, IMenuItem { public int ItemId { get; set; } }

        // The main thread's SynchronizationContext: posts go to its queue; it counts the async void methods still running.
        sealed class MainThread : SynchronizationContext
        {
            readonly Phone phone;
            internal MainThread(Phone phone) { this.phone = phone; }
            public override void Post(SendOrPostCallback d, object state) => phone.Post(() => d(state), 0);
            public override void OperationStarted() { lock (phone.queue) phone.pending++; }
            public override void OperationCompleted() { lock (phone.queue) { phone.pending--; Monitor.PulseAll(phone.queue); } }
        }
    }
}
