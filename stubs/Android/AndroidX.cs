// Stand-in for Xamarin.AndroidX.* (AppCompat, Fragment, DrawerLayout, RecyclerView, SwipeRefreshLayout, ViewPager, Core, CardView) and Xamarin.Google.Android.Material.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace AndroidX.Fragment.App
{
    public class FragmentManager : Java.Lang.Object { }
    public class FragmentActivity : Activity { public FragmentManager SupportFragmentManager { get; } = new FragmentManager(); }

    public class Fragment : Java.Lang.Object
    {
        public Bundle Arguments { get; set; }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
    }

    public abstract class FragmentStatePagerAdapter : AndroidX.ViewPager.Widget.PagerAdapter
    {
        /// <summary>
        /// Ignores the FragmentManager, unlike AndroidX, where the adapter adds and removes page
        /// fragments through it.
        /// </summary>
        public FragmentStatePagerAdapter(FragmentManager fm) { }
        public abstract Fragment GetItem(int position);
        /// <summary>
        /// Calls OnCreateView directly with a null saved state and adds the view, unlike AndroidX,
        /// which attaches the fragment through a fragment transaction and lets its lifecycle create
        /// the view.
        /// </summary>
        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var f = GetItem(position);
            var v = f.OnCreateView(LayoutInflater.From(container.Context), container, null);
            if (v != null) container.AddView(v);
            return f;
        }
    }
}

namespace AndroidX.ViewPager.Widget
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }
        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => null;
    }

    public class ViewPager : ViewGroup
    {
        PagerAdapter adapter;
        public ViewPager(Context context, IAttributeSet attrs) : base(context) { }
        public PagerAdapter Adapter
        {
            get => adapter;
            // Instantiates every page when the adapter is set, unlike AndroidX ViewPager, which
            // creates only the current page and its offscreen neighbours.
            set { adapter = value; RemoveAllViews(); for (int i = 0; i < (value?.Count ?? 0); i++) value.InstantiateItem(this, i); }
        }
    }
}

namespace AndroidX.AppCompat.Graphics.Drawable
{
    public class DrawerArrowDrawable : Android.Graphics.Drawables.Drawable { public int Color { get; set; } }
}

namespace AndroidX.AppCompat.Widget
{
    public class Toolbar : ViewGroup { public Toolbar(Context context) : base(context) { } }
}

namespace AndroidX.AppCompat.App
{
    using AndroidX.AppCompat.Graphics.Drawable;
    using AndroidX.DrawerLayout.Widget;
    using AndroidX.Fragment.App;
    using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

    public class AppCompatActivity : FragmentActivity
    {
        public ActionBar SupportActionBar { get; private set; }
        public void SetSupportActionBar(Toolbar toolbar) => SupportActionBar = new ActionBar();
    }

    public class ActionBar : Java.Lang.Object
    {
        internal bool homeAsUp;
        public void SetHomeAsUpIndicator(Drawable indicator) { }
        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => homeAsUp = showHomeAsUp;
        public void SetDisplayShowTitleEnabled(bool showTitle) { }
    }

    public class ActionBarDrawerToggle : Java.Lang.Object, DrawerLayout.IDrawerListener
    {
        public ActionBarDrawerToggle(Activity activity, DrawerLayout drawerLayout, Toolbar toolbar, int openDrawerContentDescRes, int closeDrawerContentDescRes) { activity.toggle = drawerLayout; }
        public DrawerArrowDrawable DrawerArrowDrawable { get; } = new DrawerArrowDrawable();
        public void SyncState() { }
        public void OnDrawerOpened(View drawerView) { }
        public void OnDrawerClosed(View drawerView) { }
    }
}

namespace AndroidX.DrawerLayout.Widget
{
    public class DrawerLayout : ViewGroup
    {
        public const int LockModeUnlocked = 0, LockModeLockedClosed = 1;
        internal bool open;
        int mode;
        public DrawerLayout(Context context, IAttributeSet attrs) : base(context) { }
        public void SetDrawerLockMode(int lockMode) { mode = lockMode; if (lockMode == LockModeLockedClosed) open = false; }
        public void AddDrawerListener(IDrawerListener listener) { }
        public void CloseDrawers() => open = false;
        internal void Toggle() { if (mode != LockModeLockedClosed) open = !open; }
        internal override IEnumerable<View> Shown => open ? kids : kids.Take(1);
        public interface IDrawerListener { void OnDrawerOpened(View drawerView); void OnDrawerClosed(View drawerView); }
    }
}

namespace AndroidX.RecyclerView.Widget
{
    public class RecyclerView : ViewGroup
    {
        internal Adapter adapter;
        LayoutManager layout;
        internal OnScrollListener single;
        public RecyclerView(Context context) : base(context) { }
        /// <summary>
        /// Creates and binds a holder for every position at once, unlike AndroidX RecyclerView,
        /// which builds only visible rows and recycles holders.
        /// </summary>
        public void SetAdapter(Adapter adapter) { this.adapter = adapter; if (adapter != null) adapter.rv = this; Bind(); }
        public void SetLayoutManager(LayoutManager layout) { this.layout = layout; layout.rv = this; }
        public void SetOnScrollListener(OnScrollListener listener) => single = listener;

        internal void Bind()
        {
            RemoveAllViews();
            for (int i = 0; i < (adapter?.ItemCount ?? 0); i++)
            {
                var holder = adapter.OnCreateViewHolder(this, adapter.GetItemViewType(i));
                adapter.OnBindViewHolder(holder, i);
                AddView(holder.ItemView);
            }
        }

        public abstract class Adapter : Java.Lang.Object
        {
            internal RecyclerView rv;
            public abstract int ItemCount { get; }
            public virtual int GetItemViewType(int position) => 0;
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            /// <summary>
            /// Rebinds every row and ignores the range, unlike AndroidX, which updates only the
            /// inserted items.
            /// </summary>
            public void NotifyItemRangeInserted(int positionStart, int itemCount) => rv?.Bind();
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            public ViewHolder(View itemView) { ItemView = itemView; }
            public View ItemView { get; }
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
            internal RecyclerView rv;
            public int ItemCount => rv?.adapter?.ItemCount ?? 0;
        }

        public abstract class OnScrollListener : Java.Lang.Object
        {
            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy) { }
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public LinearLayoutManager(Context context) { }
        /// <summary>
        /// Always returns the last index, so any scroll counts as reaching the end, unlike
        /// AndroidX, which returns the last position visible on screen.
        /// </summary>
        public int FindLastVisibleItemPosition() => ItemCount - 1;
    }
}

namespace AndroidX.SwipeRefreshLayout.Widget
{
    public class SwipeRefreshLayout : ViewGroup
    {
        public SwipeRefreshLayout(Context context) : base(context) { }
        public bool Refreshing { get; set; }
        public event EventHandler Refresh;
        internal void Pull() { Refreshing = true; Refresh?.Invoke(this, EventArgs.Empty); }
    }
}

namespace AndroidX.Core.Widget
{
    public class NestedScrollView : FrameLayout
    {
        internal IOnScrollChangeListener listener;
        public NestedScrollView(Context context) : base(context) { }
        public void SetOnScrollChangeListener(IOnScrollChangeListener l) => listener = l;
        public interface IOnScrollChangeListener { void OnScrollChange(NestedScrollView v, int scrollX, int scrollY, int oldScrollX, int oldScrollY); }
    }
}

namespace Google.Android.Material.Navigation
{
    public class NavigationView : FrameLayout { public NavigationView(Context context) : base(context) { } }
}

namespace Google.Android.Material.FloatingActionButton
{
    public class FloatingActionButton : ImageButton { public FloatingActionButton(Context context) : base(context) { } }
}

namespace Google.Android.Material.TextField
{
    public class TextInputLayout : LinearLayout
    {
        public TextInputLayout(Context context) : base(context) { }
        public EditText EditText => All.OfType<EditText>().FirstOrDefault();
    }

    public class TextInputEditText : EditText { public TextInputEditText(Context context) : base(context) { } }
}
