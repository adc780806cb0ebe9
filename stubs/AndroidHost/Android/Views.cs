// Stand-in for Android.Views (Mono.Android): View and ViewGroup keep their properties and children and raise their
// events; the device performs taps through PerformClick. Nothing is drawn.
// Also the menus (IMenu/IMenuItem), the Window and the enums the app uses.
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        Left = 3,
        Right = 5,
        Top = 48,
        Bottom = 80,
        CenterVertical = 16,
        CenterHorizontal = 1,
        Center = 17,
        Start = 8388611,
        End = 8388613
    }

    public enum LayoutDirection
    {
        Ltr = 0,
        Rtl = 1,
        Inherit = 2,
        Locale = 3
    }

    public enum TextAlignment
    {
        Inherit = 0,
        Gravity = 1,
        TextStart = 2,
        TextEnd = 3,
        Center = 4,
        ViewStart = 5,
        ViewEnd = 6
    }

    public enum TextDirection
    {
        Inherit = 0,
        FirstStrong = 1,
        AnyRtl = 2,
        Ltr = 3,
        Rtl = 4,
        Locale = 5
    }

    [Flags]
    public enum StatusBarVisibility
    {
        Visible = 0,
        Hidden = 1,
        LightStatusBar = 8192
    }

    [Flags]
    public enum SystemUiFlags
    {
        Visible = 0,
        LightStatusBar = 8192
    }

    public enum KeyEventActions
    {
        Down = 0,
        Up = 1
    }

    public enum Keycode
    {
        Back = 4,
        Enter = 66
    }

    public class KeyEvent : Java.Lang.Object
    {
        /// <summary>
        /// This is never set, so it is always Down, whereas Android's key event carries the action
        /// that happened.
        /// </summary>
        public KeyEventActions Action { get; }
    }

    public class View : Java.Lang.Object
    {
        public const int NoId = -1;

        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public int Id { get; set; } = NoId;

        public ViewGroup Parent { get; internal set; }

        public ViewStates Visibility { get; set; }

        public virtual bool Enabled { get; set; } = true;

        public bool Focusable { get; set; }

        public bool Selected { get; set; }

        public LayoutDirection LayoutDirection { get; set; } = LayoutDirection.Inherit;

        public TextAlignment TextAlignment { get; set; }

        public TextDirection TextDirection { get; set; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public float Rotation { get; set; }

        public float Elevation { get; set; }

        public string ContentDescription { get; set; }

        public StatusBarVisibility SystemUiVisibility { get; set; }

        public Drawable Background { get; set; }

        public int PaddingLeft { get; private set; }

        public int PaddingTop { get; private set; }

        public int PaddingRight { get; private set; }

        public int PaddingBottom { get; private set; }

        // The window the view is attached to, as an opaque token: its root view.
        public Java.Lang.Object WindowToken => Parent == null ? this : Parent.WindowToken;

        // On screen: this view and its ancestors are visible, and no ancestor keeps it off screen
        // (a closed drawer, a pager page that is not the current one).
        public bool IsShown => Visibility == ViewStates.Visible && (Parent == null ? this is Window.DecorViewLayout : Parent.IsShown && Parent.IsChildShown(this));

        public bool HasOnClickListeners => Click != null;

        public event EventHandler Click;

        // Keys and long taps are not performed here, so their listeners are never kept.
        public event EventHandler<LongClickEventArgs> LongClick
        {
            add { }
            remove { }
        }

        public event EventHandler<KeyEventArgs> KeyPress
        {
            add { }
            remove { }
        }

        public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);

        public void SetBackgroundResource(int resid) => Background = new Drawable(resid);

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        public virtual bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        public View FindViewById(int id) => id == NoId ? null : FindViewTraversal(id);

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        internal virtual View FindViewTraversal(int id) => Id == id ? this : null;

        // The layout direction this view resolves to, inherited from its parents.
        internal bool IsLayoutRtl
        {
            get
            {
                switch (LayoutDirection)
                {
                    case LayoutDirection.Rtl:
                        return true;
                    case LayoutDirection.Ltr:
                        return false;
                    case LayoutDirection.Locale:
                        return CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft;
                    default:
                        return Parent != null && Parent.IsLayoutRtl;
                }
            }
        }

        public class LongClickEventArgs : EventArgs
        {
        }

        public class KeyEventArgs : EventArgs
        {
            public bool Handled { get; set; }

            /// <summary>
            /// KeyCode and Event are never set here, so KeyCode stays 0 and Event stays null,
            /// whereas Android fills both from the key pressed.
            /// </summary>
            public Keycode KeyCode { get; }

            public KeyEvent Event { get; }
        }
    }

    public class ViewGroup : View
    {
        private readonly List<View> _children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public int ChildCount => _children.Count;

        public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;

        public int IndexOfChild(View child) => _children.IndexOf(child);

        public void AddView(View child) => AddView(child, -1);

        public virtual void AddView(View child, int index)
        {
            if (child.Parent != null)
                throw new InvalidOperationException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            child.Parent = this;
            // Every group gives a child MatchParent by WrapContent margin parameters. Android asks
            // the group for its own defaults, of the layout's own LayoutParams type, such as
            // WrapContent by WrapContent for a plain ViewGroup.
            child.LayoutParameters ??= new MarginLayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
            _children.Insert(index < 0 ? _children.Count : index, child);
        }

        public virtual void RemoveView(View child)
        {
            if (_children.Remove(child))
                child.Parent = null;
        }

        public virtual void RemoveAllViews()
        {
            foreach (var child in _children)
                child.Parent = null;
            _children.Clear();
        }

        internal virtual bool IsChildShown(View child) => true;

        internal override View FindViewTraversal(int id)
        {
            if (Id == id)
                return this;
            foreach (var child in _children)
            {
                var found = child.FindViewTraversal(id);
                if (found != null)
                    return found;
            }
            return null;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }

            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            public int LeftMargin { get; set; }

            public int TopMargin { get; set; }

            public int RightMargin { get; set; }

            public int BottomMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }
        }
    }

    // The window of an activity: its decor view holds the content view.
    public class Window : Java.Lang.Object
    {
        internal Window(Context context)
        {
            DecorView = new DecorViewLayout(context);
        }

        public View DecorView { get; }

        public Color StatusBarColor { get; private set; }

        public void SetStatusBarColor(Color color) => StatusBarColor = color;

        internal void SetContentView(View view)
        {
            var decor = (ViewGroup)DecorView;
            decor.RemoveAllViews();
            // The content view goes straight into the decor, so its Parent is the decor, whereas
            // on Android it sits in a content frame inside the decor.
            decor.AddView(view);
        }

        internal sealed class DecorViewLayout : ViewGroup
        {
            public DecorViewLayout(Context context) : base(context)
            {
            }
        }
    }

    public interface IMenuItem
    {
        int ItemId { get; }

        string Title { get; }

        bool IsVisible { get; }

        bool IsChecked { get; }

        IMenuItem SetTitle(string title);

        IMenuItem SetVisible(bool visible);

        IMenuItem SetChecked(bool @checked);
    }

    public interface IMenu
    {
        IMenuItem FindItem(int id);

        IMenuItem GetItem(int index);

        int Size();

    }

    // A menu as the menu inflater fills it. In an exclusive menu (bottom navigation) one item is checked at a time.
    internal sealed class Menu : Java.Lang.Object, IMenu
    {
        private readonly List<Item> _items = new List<Item>();

        internal bool Exclusive;

        public IMenuItem FindItem(int id) => _items.Find(i => i.ItemId == id);

        public IMenuItem GetItem(int index) => _items[index];

        public int Size() => _items.Count;

        public void Clear() => _items.Clear();

        internal IMenuItem Add(int id, string title, bool visible, bool @checked)
        {
            var item = new Item(this, id) { Title = title, IsVisible = visible };
            _items.Add(item);
            if (@checked)
                item.SetChecked(true);
            return item;
        }

        private sealed class Item : Java.Lang.Object, IMenuItem
        {
            private readonly Menu _menu;

            public Item(Menu menu, int id)
            {
                _menu = menu;
                ItemId = id;
            }

            public int ItemId { get; }

            public string Title { get; set; }

            public bool IsVisible { get; set; }

            public bool IsChecked { get; private set; }

            public IMenuItem SetTitle(string title)
            {
                Title = title;
                return this;
            }

            public IMenuItem SetVisible(bool visible)
            {
                IsVisible = visible;
                return this;
            }

            public IMenuItem SetChecked(bool @checked)
            {
                if (@checked && _menu.Exclusive)
                    _menu._items.ForEach(i => i.IsChecked = false);
                IsChecked = @checked;
                return this;
            }

            public override string ToString() => Title;
        }
    }
}

namespace Android.Views.InputMethods
{
    public class InputMethodManager : Java.Lang.Object
    {
        // Nothing is drawn, so there is no soft keyboard to hide.
        public bool HideSoftInputFromWindow(Java.Lang.Object windowToken, int flags) => windowToken != null;
    }
}
