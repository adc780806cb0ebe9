// Stand-in for the AndroidX bindings the app uses: AppCompat (AppCompatActivity with its support action bar, Toolbar,
// ActionBarDrawerToggle), Fragment (fragments with their lifecycle following the activity's, FragmentManager and
// transactions, FragmentPagerAdapter), RecyclerView (the adapter makes and binds a view holder per item, so rows exist as
// views), ViewPager, DrawerLayout (drawers open and close; the device opens one with OpenDrawer or the toolbar's navigation
// button), CardView, SwipeRefreshLayout and Core (ActivityCompat, ContextCompat, NotificationCompat). Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace AndroidX.Fragment.App
{
    /// <summary>
    /// Lifecycle callbacks run synchronously through MoveTo, and every savedInstanceState argument
    /// is null, unlike AndroidX, which passes the saved state back when an activity is recreated.
    /// Committed transactions run all their operations in one posted callback. Pagers add every
    /// page at once, and recycler views create a holder for every row.
    /// </summary>
    public class Fragment : Java.Lang.Object
    {
        // 0 not created / destroyed, 1 created with its view, 2 started, 3 resumed.
        internal int State;

        public FragmentActivity Activity { get; private set; }

        public Context Context => Activity;

        public View View { get; private set; }

        public bool IsAdded { get; internal set; }

        public bool IsHidden { get; internal set; }

        public bool HasOptionsMenu { get; set; }

        // The id of the container (or of the layout's <fragment> element).
        public int Id { get; internal set; }

        public string Tag { get; internal set; }

        public virtual void OnAttach(Context context)
        {
        }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnViewCreated(View view, Bundle savedInstanceState)
        {
        }

        public virtual void OnStart()
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnStop()
        {
        }

        public virtual void OnDestroyView()
        {
        }

        public virtual void OnDestroy()
        {
        }

        public virtual void OnDetach()
        {
        }

        public virtual void OnHiddenChanged(bool hidden)
        {
        }

        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
        }

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        // Brings the fragment up or down to the state; its view goes into the container (a layout fragment's view
        // is put in place by the inflater instead).
        internal void MoveTo(int target, FragmentActivity activity, ViewGroup container)
        {
            for (; State < target; State++)
            {
                if (State == 0)
                {
                    Activity = activity;
                    OnAttach(activity);
                    OnCreate(null);
                    View = OnCreateView(LayoutInflater.From(activity), container, null);
                    if (View == null)
                        continue;
                    if (IsHidden)
                        View.Visibility = ViewStates.Gone;
                    container?.AddView(View);
                    OnViewCreated(View, null);
                }
                else if (State == 1)
                    OnStart();
                else
                    OnResume();
            }
            for (; State > target; State--)
            {
                if (State == 3)
                    OnPause();
                else if (State == 2)
                    OnStop();
                else
                {
                    OnDestroyView();
                    View?.Parent?.RemoveView(View);
                    View = null;
                    OnDestroy();
                    OnDetach();
                }
            }
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        private readonly List<Fragment> _added = new List<Fragment>();

        internal FragmentManager(FragmentActivity activity)
        {
            Activity = activity;
        }

        internal FragmentActivity Activity { get; }

        public IList<Fragment> Fragments => _added.ToList();

        public Fragment FindFragmentById(int id) => _added.LastOrDefault(f => f.Id == id);

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        internal View AddFromLayout(Fragment fragment, int id, ViewGroup parent)
        {
            fragment.Id = id;
            fragment.IsAdded = true;
            _added.Add(fragment);
            fragment.MoveTo(Math.Max(1, Activity.State), Activity, null);
            return fragment.View ?? new FrameLayout(Activity);
        }

        internal void Add(Fragment fragment, int containerViewId, string tag)
        {
            fragment.Id = containerViewId;
            fragment.Tag = tag;
            fragment.IsAdded = true;
            _added.Add(fragment);
            MoveToActivityState(fragment);
        }

        internal void Remove(Fragment fragment)
        {
            _added.Remove(fragment);
            fragment.IsAdded = false;
            fragment.MoveTo(0, Activity, null);
        }

        internal void SetHidden(Fragment fragment, bool hidden)
        {
            if (fragment.IsHidden == hidden)
                return;
            fragment.IsHidden = hidden;
            if (fragment.View != null)
                fragment.View.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
            fragment.OnHiddenChanged(hidden);
        }

        internal void DispatchState() => _added.ToList().ForEach(MoveToActivityState);

        private void MoveToActivityState(Fragment fragment)
        {
            var container = fragment.State == 0 && Activity.State > 0
                ? Activity.FindViewById<ViewGroup>(fragment.Id) ?? throw new InvalidOperationException("No view found for id 0x" + fragment.Id.ToString("x") + " for fragment " + fragment.GetType().Name)
                : null;
            fragment.MoveTo(Activity.State, Activity, container);
        }
    }

    // Committed transactions run on the UI thread after the current work, as Android runs them.
    public class FragmentTransaction : Java.Lang.Object
    {
        private readonly FragmentManager _manager;
        private readonly List<Action> _ops = new List<Action>();

        internal FragmentTransaction(FragmentManager manager)
        {
            _manager = manager;
        }

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => Op(() => _manager.Add(fragment, containerViewId, tag));

        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Op(() =>
        {
            foreach (var old in _manager.Fragments.Where(f => f.Id == containerViewId))
                _manager.Remove(old);
            _manager.Add(fragment, containerViewId, null);
        });

        public FragmentTransaction Remove(Fragment fragment) => Op(() => _manager.Remove(fragment));

        public FragmentTransaction Hide(Fragment fragment) => Op(() => _manager.SetHidden(fragment, true));

        public FragmentTransaction Show(Fragment fragment) => Op(() => _manager.SetHidden(fragment, false));

        public int Commit()
        {
            AndroidHost.Post(() =>
            {
                _ops.ForEach(op => op());
                if (_manager.Activity.State > 0)
                    _manager.Activity.InvalidateOptionsMenu();
            });
            // Always returns 0, unlike AndroidX, where Commit returns a negative number when
            // AddToBackStack was not called.
            return 0;
        }

        private FragmentTransaction Op(Action op)
        {
            _ops.Add(op);
            return this;
        }
    }

    public class FragmentActivity : Activity
    {
        public FragmentActivity()
        {
            SupportFragmentManager = new FragmentManager(this);
        }

        public FragmentManager SupportFragmentManager { get; }

        // Items the activity does not handle go to its shown fragments with options menus.
        public override bool OnMenuItemSelected(int featureId, IMenuItem item) =>
            base.OnMenuItemSelected(featureId, item) || MenuFragments.Any(f => f.OnOptionsItemSelected(item));

        internal override void CreateFragmentOptionsMenus(IMenu menu) => MenuFragments.ToList().ForEach(f => f.OnCreateOptionsMenu(menu, MenuInflater));

        internal override void DispatchState() => SupportFragmentManager.DispatchState();

        private IEnumerable<Fragment> MenuFragments => SupportFragmentManager.Fragments.Where(f => f.HasOptionsMenu && !f.IsHidden && f.State > 0);
    }

    // Adds a fragment per page to the pager.
    public abstract class FragmentPagerAdapter : AndroidX.ViewPager.Widget.PagerAdapter
    {
        private readonly FragmentManager _manager;

        protected FragmentPagerAdapter(FragmentManager fm)
        {
            _manager = fm;
        }

        public abstract Fragment GetItem(int position);

        internal override void Populate(AndroidX.ViewPager.Widget.ViewPager pager)
        {
            var transaction = _manager.BeginTransaction();
            // Every page is added as a fragment at once, unlike AndroidX's FragmentPagerAdapter,
            // which creates pages only as the ViewPager needs them around the current item.
            for (var i = 0; i < Count; i++)
                transaction.Add(pager.Id, GetItem(i), "android:switcher:" + pager.Id + ":" + i);
            transaction.Commit();
        }
    }
}

namespace AndroidX.ViewPager.Widget
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }

        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position) => null;

        internal virtual void Populate(ViewPager pager)
        {
        }
    }

    // Its pages are its children; only the current one is on screen.
    public class ViewPager : ViewGroup
    {
        private PagerAdapter _adapter;
        private int _currentItem;

        public ViewPager(Context context) : base(context)
        {
        }

        public PagerAdapter Adapter
        {
            get => _adapter;
            set
            {
                _adapter = value;
                value?.Populate(this);
            }
        }

        /// <summary>
        /// Stored only and read nowhere here, unlike ViewPager, which keeps this many pages on each
        /// side of the current one and destroys the rest.
        /// </summary>
        public int OffscreenPageLimit { get; set; } = 1;

        public int CurrentItem
        {
            get => _currentItem;
            set
            {
                // The value is not clamped to the adapter's page range, and listeners are told
                // even when it is unchanged, unlike ViewPager, which clamps the index.
                _currentItem = value;
                CurrentItemChanged?.Invoke(value);
            }
        }

        internal event Action<int> CurrentItemChanged;

        internal override bool IsChildShown(View child) => IndexOfChild(child) == CurrentItem;
    }
}

namespace AndroidX.AppCompat.Widget
{
    // Its navigation button (NavigationIcon not null) is tapped with PerformNavigationClick.
    public class Toolbar : ViewGroup
    {
        internal readonly Menu ToolbarMenu = new Menu();

        public Toolbar(Context context) : base(context)
        {
        }

        public string Title { get; set; }

        public IMenu Menu => ToolbarMenu;

        public Drawable NavigationIcon { get; set; }

        internal Action NavigationListener { get; set; }

        public void InflateMenu(int resId) => new MenuInflater(Context).Inflate(resId, Menu);

        public void PerformNavigationClick() => NavigationListener?.Invoke();
    }
}

namespace AndroidX.AppCompat.App
{
    public class ActionBar : Java.Lang.Object
    {
        private readonly AndroidX.AppCompat.Widget.Toolbar _toolbar;

        internal ActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar)
        {
            _toolbar = toolbar;
        }

        internal bool HomeAsUp { get; private set; }

        public string Title
        {
            get => _toolbar.Title;
            set => _toolbar.Title = value;
        }

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp)
        {
            HomeAsUp = showHomeAsUp;
            _toolbar.NavigationIcon = showHomeAsUp ? new Drawable("up") : null;
        }

        public void SetDisplayShowHomeEnabled(bool showHome)
        {
        }
    }

    public class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity
    {
        private static readonly IMenuItem HomeItem = new Menu().Add(Android.Resource.Id.Home, "Up", true, false);

        private AndroidX.AppCompat.Widget.Toolbar _toolbar;

        public ActionBar SupportActionBar { get; private set; }

        // A toolbar set as the action bar holds the options menu, and its navigation button is Home/Up.
        public void SetSupportActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar)
        {
            _toolbar = toolbar;
            SupportActionBar = new ActionBar(toolbar);
            toolbar.NavigationListener = () => OnMenuItemSelected(0, HomeItem);
        }

        public virtual bool OnSupportNavigateUp() => false;

        public override bool OnMenuItemSelected(int featureId, IMenuItem item) => base.OnMenuItemSelected(featureId, item)
            || item.ItemId == Android.Resource.Id.Home && SupportActionBar?.HomeAsUp == true && OnSupportNavigateUp();

        internal override Menu MenuForOptions => _toolbar?.ToolbarMenu ?? base.MenuForOptions;
    }

    // The toolbar's navigation button opens and closes the start drawer.
    public class ActionBarDrawerToggle : Java.Lang.Object, AndroidX.DrawerLayout.Widget.DrawerLayout.IDrawerListener
    {
        public ActionBarDrawerToggle(Activity activity, AndroidX.DrawerLayout.Widget.DrawerLayout drawerLayout, AndroidX.AppCompat.Widget.Toolbar toolbar, int openDrawerContentDescRes, int closeDrawerContentDescRes)
        {
            var start = (int)GravityFlags.Start;
            toolbar.NavigationIcon = new Drawable("drawer");
            toolbar.NavigationListener = () =>
            {
                if (drawerLayout.IsDrawerOpen(start))
                    drawerLayout.CloseDrawer(start);
                else
                    drawerLayout.OpenDrawer(start);
            };
        }

        public virtual void OnDrawerOpened(View drawerView)
        {
        }

        public virtual void OnDrawerClosed(View drawerView)
        {
        }

        // The indicator's look follows the drawer; nothing is drawn.
        public void SyncState()
        {
        }
    }
}

namespace AndroidX.DrawerLayout.Widget
{
    // Children with a layout_gravity are drawers: on screen only while open.
    public class DrawerLayout : ViewGroup
    {
        private readonly HashSet<View> _open = new HashSet<View>();
        private readonly List<IDrawerListener> _listeners = new List<IDrawerListener>();

        public DrawerLayout(Context context) : base(context)
        {
        }

        // The scrim is drawing only.
        public void SetScrimColor(int color)
        {
        }

        public void AddDrawerListener(IDrawerListener listener) => _listeners.Add(listener);

        public bool IsDrawerOpen(int drawerGravity) => _open.Contains(FindDrawer(drawerGravity));

        public void OpenDrawer(int gravity)
        {
            var drawer = FindDrawer(gravity) ?? throw new InvalidOperationException("No drawer view found with gravity " + gravity);
            if (_open.Add(drawer))
                _listeners.ToList().ForEach(l => l.OnDrawerOpened(drawer));
        }

        public void CloseDrawer(int gravity) => Close(FindDrawer(gravity));

        public void CloseDrawers() => _open.ToList().ForEach(Close);

        internal override bool IsChildShown(View child) => (child.LayoutParameters as LayoutParams)?.Gravity is null or GravityFlags.NoGravity || _open.Contains(child);

        private void Close(View drawer)
        {
            if (drawer != null && _open.Remove(drawer))
                _listeners.ToList().ForEach(l => l.OnDrawerClosed(drawer));
        }

        private View FindDrawer(int gravity)
        {
            int Absolute(int g)
            {
                g &= 0x800007;
                return g == (int)GravityFlags.Start ? (IsLayoutRtl ? 5 : 3) : g == (int)GravityFlags.End ? (IsLayoutRtl ? 3 : 5) : g & 7;
            }

            for (var i = 0; i < ChildCount; i++)
                if (GetChildAt(i).LayoutParameters is LayoutParams p && p.Gravity != GravityFlags.NoGravity && Absolute((int)p.Gravity) == Absolute(gravity))
                    return GetChildAt(i);
            return null;
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public GravityFlags Gravity { get; set; }
        }

        public interface IDrawerListener
        {
            void OnDrawerClosed(View drawerView);

            void OnDrawerOpened(View drawerView);
        }
    }
}

namespace AndroidX.RecyclerView.Widget
{
    // Lays out on the UI thread after the adapter is set or its data changes: a view holder per item, created and bound.
    public class RecyclerView : ViewGroup
    {
        private Adapter _adapter;
        private bool _layoutPosted;

        public RecyclerView(Context context) : base(context)
        {
        }

        public bool HasFixedSize { get; set; }

        public virtual Adapter GetAdapter() => _adapter;

        public virtual void SetAdapter(Adapter adapter)
        {
            if (_adapter != null)
                _adapter.Changed -= RequestLayout;
            _adapter = adapter;
            if (adapter != null)
                adapter.Changed += RequestLayout;
            RequestLayout();
        }

        // Layout managers, animations and decorations are drawing only: items are children in order.
        public void SetLayoutManager(LayoutManager layout)
        {
        }

        public void SetItemAnimator(ItemAnimator animator)
        {
        }

        public void AddItemDecoration(ItemDecoration decor)
        {
        }

        private void RequestLayout()
        {
            if (_layoutPosted)
                return;
            _layoutPosted = true;
            AndroidHost.PostFrame(() =>
            {
                _layoutPosted = false;
                RemoveAllViews();
                // A holder is created and bound for every item, with none recycled, unlike
                // RecyclerView, which creates holders only for the visible rows and rebinds
                // recycled ones.
                for (var i = 0; _adapter != null && i < _adapter.ItemCount; i++)
                {
                    var holder = _adapter.OnCreateViewHolder(this, _adapter.GetItemViewType(i));
                    holder.AdapterPosition = i;
                    _adapter.OnBindViewHolder(holder, i);
                    AddView(holder.ItemView);
                }
            });
        }

        public abstract class Adapter : Java.Lang.Object
        {
            internal event Action Changed;

            public abstract int ItemCount { get; }

            public virtual int GetItemViewType(int position) => 0;

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public void NotifyDataSetChanged() => Changed?.Invoke();
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView;
            }

            public View ItemView { get; }

            public int AdapterPosition { get; internal set; } = -1;
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
        }

        public abstract class ItemAnimator : Java.Lang.Object
        {
        }

        public abstract class ItemDecoration : Java.Lang.Object
        {
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        /// <summary>
        /// reverseLayout is ignored here, unlike LinearLayoutManager, which lays items out from the
        /// end when it is true.
        /// </summary>
        public LinearLayoutManager(Context context, int orientation, bool reverseLayout)
        {
            Orientation = orientation;
        }

        public int Orientation { get; }
    }

    public class GridLayoutManager : LinearLayoutManager
    {
        /// <summary>
        /// spanCount is ignored and items stay one list of children, unlike GridLayoutManager,
        /// which arranges them in spanCount columns.
        /// </summary>
        public GridLayoutManager(Context context, int spanCount) : base(context, Vertical, false)
        {
        }
    }

    public class DefaultItemAnimator : RecyclerView.ItemAnimator
    {
    }

    public class DividerItemDecoration : RecyclerView.ItemDecoration
    {
        public DividerItemDecoration(Context context, int orientation)
        {
        }

        public Drawable Drawable { get; set; }
    }
}

namespace AndroidX.CardView.Widget
{
    public class CardView : FrameLayout
    {
        public CardView(Context context) : base(context)
        {
        }
    }
}

namespace AndroidX.SwipeRefreshLayout.Widget
{
    public class SwipeRefreshLayout : ViewGroup
    {
        public SwipeRefreshLayout(Context context) : base(context)
        {
        }
    }
}

namespace AndroidX.Core.App
{
    public static class ActivityCompat
    {
        // Answered at once from the device's permissions, with OnRequestPermissionsResult called back.
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode) => AndroidHost.RequestPermissions(activity, permissions, requestCode);

        /// <summary>
        /// Always false, unlike ActivityCompat, which returns true after the user has denied the
        /// permission without asking not to be asked again.
        /// </summary>
        public static bool ShouldShowRequestPermissionRationale(Activity activity, string permission) => false;
    }

    public static class NotificationCompat
    {
        public class Builder : Java.Lang.Object
        {
            private string _title;
            private string _text;

            public Builder(Context context, string channelId)
            {
            }

            public Builder SetContentTitle(string title) => With(() => _title = title);

            public Builder SetContentText(string text) => With(() => _text = text);

            // The tap, sound, icon and auto-cancel are the system UI's; nothing is tapped, drawn or played.
            public Builder SetContentIntent(PendingIntent intent) => this;

            public Builder SetAutoCancel(bool autoCancel) => this;

            public Builder SetSound(Android.Net.Uri sound) => this;

            public Builder SetSmallIcon(int icon) => this;

            public Notification Build() => new Notification(_title, _text);

            private Builder With(Action set)
            {
                set();
                return this;
            }
        }
    }
}

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        public static Permission CheckSelfPermission(Context context, string permission) => context.CheckSelfPermission(permission);

        public static Drawable GetDrawable(Context context, int id) => new Drawable(id);
    }
}
