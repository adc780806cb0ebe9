// Stand-in for Android.Widget and Android.Webkit (Mono.Android): the widgets keep their text, hint, colour, image, checked
// state and selection, and raise TextChanged/AfterTextChanged, CheckedChange, ItemClick and ItemSelected. The device types
// by setting Text, taps with PerformClick, picks list rows with PerformItemClick and spinner items with SetSelection.
// List views make a row view per adapter item; a spinner shows its selected item; nothing is drawn.
using System;
using Acr.UserDialogs;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }

    public class TextView : View
    {
        private string _text = "";

        public TextView(Context context) : base(context)
        {
        }

        public string Text
        {
            get => _text;
            set
            {
                value ??= "";
                // Setting the text the view already has raises no events here, whereas Android
                // runs its text watchers on every setText, even with the same text.
                if (value == _text)
                    return;
                _text = value;
                TextChanged?.Invoke(this, new TextChangedEventArgs());
                AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs());
            }
        }

        public string Hint { get; set; }

        public GravityFlags Gravity { get; set; }

        public InputTypes InputType { get; set; }

        public float TextSize { get; set; } = 14;

        public int CurrentTextColor { get; private set; } = Color.Black.ToArgb();

        public TextUtils.TruncateAt Ellipsize { get; set; }

        public PaintFlags PaintFlags { get; set; }

        public TypefaceStyle TypefaceStyle { get; private set; }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        public void SetTextColor(Color color) => CurrentTextColor = color.ToArgb();

        /// <summary>
        /// The unit is ignored, so TextSize keeps the number as given, whereas Android converts it
        /// to pixels and TextSize then reports pixels.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size) => TextSize = size;

        /// <summary>
        /// Only the style is kept and the typeface itself is dropped, whereas Android applies the
        /// typeface.
        /// </summary>
        public void SetTypeface(Typeface tf, TypefaceStyle style) => TypefaceStyle = style;

        // Drawing-only settings: nothing is drawn.
        public void SetAllCaps(bool allCaps)
        {
        }

        public void SetMaxLines(int maxLines)
        {
        }

        public void SetSingleLine(bool singleLine)
        {
        }

        public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom)
        {
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
            Focusable = true;
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }
    }

    public class CheckedTextView : TextView
    {
        public CheckedTextView(Context context) : base(context)
        {
        }
    }

    public class CompoundButton : Button
    {
        private bool _checked;

        public CompoundButton(Context context) : base(context)
        {
        }

        public bool Checked
        {
            get => _checked;
            set
            {
                if (value == _checked)
                    return;
                _checked = value;
                if (value && this is RadioButton && Parent is RadioGroup group)
                    group.OnChildChecked(this);
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs());
            }
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public virtual void Toggle() => Checked = !Checked;

        // A tap toggles the button, then its click listeners run.
        public override bool PerformClick()
        {
            Toggle();
            base.PerformClick();
            // This always returns true, whereas Android returns whether a click listener ran.
            return true;
        }

        public class CheckedChangeEventArgs : EventArgs
        {
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context)
        {
        }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context)
        {
        }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context)
        {
        }

        public override void Toggle()
        {
            if (!Checked)
                Checked = true;
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        public Drawable Drawable { get; private set; }

        public void SetImageResource(int resId) => Drawable = new Drawable(resId);

        public void SetImageBitmap(Bitmap bm) => Drawable = bm == null ? null : new Drawable("bitmap, " + bm.ByteCount + " bytes");

        public void SetImageDrawable(Drawable drawable) => Drawable = drawable;

        // Drawing-only settings: nothing is drawn.
        public void SetAdjustViewBounds(bool adjustViewBounds)
        {
        }

        public void SetScaleType(ScaleType scaleType)
        {
        }

        public sealed class ScaleType : Java.Lang.Object
        {
            public static readonly ScaleType FitXy = new ScaleType();
            public static readonly ScaleType FitCenter = new ScaleType();
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context)
        {
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        public Orientation Orientation { get; set; }

        public GravityFlags Gravity { get; private set; }

        public void SetGravity(GravityFlags gravity) => Gravity = gravity;

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(int width, int height, float weight) : base(width, height)
            {
                Weight = weight;
            }

            public float Weight { get; set; }

            public GravityFlags Gravity { get; set; }
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context)
        {
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context)
        {
        }
    }

    // Only one radio button of the group is checked.
    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context) : base(context)
        {
        }

        internal void OnChildChecked(CompoundButton button)
        {
            for (var i = 0; i < ChildCount; i++)
                if (GetChildAt(i) is RadioButton other && other != button)
                    other.Checked = false;
        }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context)
        {
        }
    }

    public class SeekBar : ProgressBar
    {
        private int _progress;

        public SeekBar(Context context) : base(context)
        {
        }

        public int Progress
        {
            get => _progress;
            set
            {
                // The value is not clamped, and the event is raised even when the value is
                // unchanged, whereas Android keeps progress between its min and max and notifies
                // only on a change.
                _progress = value;
                ProgressChanged?.Invoke(this, new ProgressChangedEventArgs());
            }
        }

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        public class ProgressChangedEventArgs : EventArgs
        {
        }
    }

    // The date a date picker dialog holds; Month is 0-based as in Android.
    public class DatePicker : FrameLayout
    {
        public DatePicker(Context context) : base(context)
        {
        }

        public int Year { get; private set; }

        public int Month { get; private set; }

        public int DayOfMonth { get; private set; }

        public void UpdateDate(int year, int month, int dayOfMonth)
        {
            Year = year;
            Month = month;
            DayOfMonth = dayOfMonth;
        }
    }

    public abstract class BaseAdapter : Java.Lang.Object
    {
        internal event Action Changed;

        public abstract int Count { get; }

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);

        public void NotifyDataSetChanged() => Changed?.Invoke();
    }

    // Shows its adapter's items; it lays them out on the UI thread after the adapter is set or its data changes.
    public abstract class AdapterView : ViewGroup
    {
        private BaseAdapter _adapter;
        private bool _layoutPosted;

        protected AdapterView(Context context) : base(context)
        {
        }

        public BaseAdapter Adapter
        {
            get => _adapter;
            set
            {
                if (_adapter != null)
                    _adapter.Changed -= RequestLayout;
                _adapter = value;
                if (_adapter != null)
                    _adapter.Changed += RequestLayout;
                RequestLayout();
            }
        }

        public int SelectedItemPosition { get; protected set; } = -1;

        public event EventHandler<ItemClickEventArgs> ItemClick;

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        public bool PerformItemClick(View view, int position, long id)
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(position));
            return ItemClick != null;
        }

        protected void OnItemSelected(int position) => ItemSelected?.Invoke(this, new ItemSelectedEventArgs(position));

        private void RequestLayout()
        {
            if (_layoutPosted)
                return;
            _layoutPosted = true;
            AndroidHost.PostFrame(() =>
            {
                _layoutPosted = false;
                Layout();
            });
        }

        protected abstract void Layout();

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(int position)
            {
                Position = position;
            }

            public int Position { get; }
        }

        public class ItemSelectedEventArgs : ItemClickEventArgs
        {
            public ItemSelectedEventArgs(int position) : base(position)
            {
            }
        }
    }

    // Every item of the adapter gets its row view.
    public class ListView : AdapterView
    {
        public ListView(Context context) : base(context)
        {
        }

        protected override void Layout()
        {
            RemoveAllViews();
            // Every item gets a row view and no view is passed for reuse, whereas Android builds
            // rows only for what fits on screen and passes recycled views as convertView.
            for (var i = 0; Adapter != null && i < Adapter.Count; i++)
                AddView(Adapter.GetView(i, null, this));
        }
    }

    // Shows its selected item; the first item is selected once there are items, as Android does.
    public class Spinner : AdapterView
    {
        private int _selected = -1;

        public Spinner(Context context) : base(context)
        {
        }

        public void SetSelection(int position)
        {
            SelectedItemPosition = position;
            Layout();
        }

        protected override void Layout()
        {
            var count = Adapter?.Count ?? 0;
            SelectedItemPosition = count == 0 ? -1 : SelectedItemPosition < 0 || SelectedItemPosition >= count ? 0 : SelectedItemPosition;
            RemoveAllViews();
            if (SelectedItemPosition >= 0)
                AddView(Adapter.GetView(SelectedItemPosition, null, this));
            if (SelectedItemPosition == _selected)
                return;
            _selected = SelectedItemPosition;
            if (_selected >= 0)
                OnItemSelected(_selected);
        }
    }

    public class Toast : Java.Lang.Object
    {
        private Toast(string text)
        {
            Text = text;
        }

        public string Text { get; }

        /// <summary>
        /// The duration is dropped, whereas Android shows the toast for the short or long time
        /// asked.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        // Shown with Acr.UserDialogs' toasts, where the device reads them.
        public void Show() => UserDialogs.Instance.Toast(Text);
    }
}

namespace Android.Webkit
{
    // Keeps the page it was asked to load; the page is loaded on the UI thread's next turn, and then its client hears so.
    public class WebView : Android.Widget.FrameLayout
    {
        private WebViewClient _client;

        public WebView(Context context) : base(context)
        {
        }

        public string Url { get; private set; }

        public void SetWebViewClient(WebViewClient client) => _client = client;

        public void LoadUrl(string url)
        {
            Url = url;
            AndroidHost.Post(() => _client?.OnPageFinished(this, url));
        }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual void OnPageFinished(WebView view, string url)
        {
        }
    }
}
