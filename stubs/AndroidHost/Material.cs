// Stand-in for the Material Components binding (Google.Android.Material): bottom navigation (a menu from the layout's
// local:menu; the device taps an item by setting SelectedItemId, which raises ItemSelected as a tap does), tabs set up
// from a view pager (the device taps one with GetTabAt(i).Select()) and the text input views.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.ViewPager.Widget;

namespace Google.Android.Material.Navigation
{
    public class NavigationBarView : FrameLayout
    {
        public NavigationBarView(Context context) : base(context)
        {
            ((Menu)Menu).Exclusive = true;
        }

        public IMenu Menu { get; } = new Menu();

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        public int SelectedItemId
        {
            get
            {
                for (var i = 0; i < Menu.Size(); i++)
                    if (Menu.GetItem(i).IsChecked)
                        return Menu.GetItem(i).ItemId;
                return View.NoId;
            }
            set
            {
                // An id that is not in the menu leaves item null, and with Handled left true
                // SetChecked then throws; the Material view ignores an unknown id.
                var item = Menu.FindItem(value);
                var e = new ItemSelectedEventArgs(true, item);
                ItemSelected?.Invoke(this, e);
                if (e.Handled)
                    item.SetChecked(true);
            }
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(bool handled, IMenuItem item)
            {
                Handled = handled;
                Item = item;
            }

            public bool Handled { get; set; }

            public IMenuItem Item { get; }
        }
    }
}

namespace Google.Android.Material.BottomNavigation
{
    public class BottomNavigationView : Google.Android.Material.Navigation.NavigationBarView
    {
        public BottomNavigationView(Context context) : base(context)
        {
        }
    }
}

namespace Google.Android.Material.Tabs
{
    public class TabLayout : FrameLayout
    {
        private readonly List<Tab> _tabs = new List<Tab>();

        public TabLayout(Context context) : base(context)
        {
        }

        public int TabCount => _tabs.Count;

        public int SelectedTabPosition { get; private set; } = -1;

        public Tab GetTabAt(int index) => index >= 0 && index < _tabs.Count ? _tabs[index] : null;

        // A tab per page, titled by the adapter; the tabs and the pager's current page follow each other.
        public void SetupWithViewPager(ViewPager viewPager)
        {
            _tabs.Clear();
            // The tabs are made once here and do not follow later changes to the adapter's pages
            // as Material's do; a pager with no adapter throws here, where Material just leaves
            // the layout without tabs.
            for (var i = 0; i < viewPager.Adapter.Count; i++)
                _tabs.Add(new Tab(viewPager, i, viewPager.Adapter.GetPageTitleFormatted(i)?.ToString()));
            viewPager.CurrentItemChanged += position => SelectedTabPosition = position;
            SelectedTabPosition = viewPager.CurrentItem;
        }

        public class Tab : Java.Lang.Object
        {
            private readonly ViewPager _viewPager;

            internal Tab(ViewPager viewPager, int position, string text)
            {
                _viewPager = viewPager;
                Position = position;
                Text = text;
            }

            public int Position { get; }

            public string Text { get; }

            public void Select() => _viewPager.CurrentItem = Position;
        }
    }
}

namespace Google.Android.Material.TextField
{
    public class TextInputLayout : LinearLayout
    {
        public TextInputLayout(Context context) : base(context)
        {
        }

        public string Hint { get; set; }
    }

    public class TextInputEditText : EditText
    {
        public TextInputEditText(Context context) : base(context)
        {
        }
    }
}
