// Stand-in for the third-party Android views and helpers the app uses: CarouselView, Com.Goodiebag.Pinview, PhotoView
// (ImageViews.Photo), FFImageLoading's Android side (Into), Xamarin.Essentials' Android Platform hooks, and the namespaces
// the app imports without using anything from them (EDMTDev's listeners, FFImageLoading.Views, AndroidHUD,
// Plugin.CurrentActivity, Plugin.Media). Nothing is drawn.
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using FFImageLoading.Work;

namespace CarouselView
{
    public interface IViewListener
    {
        View SetViewForPosition(int position);
    }

    // Its pages are made by the listener, once both it and the page count are set; only the current page is on screen.
    // The device turns pages by setting CurrentItem.
    public class CarouselView : FrameLayout
    {
        private IViewListener _listener;
        private bool _pagesPosted;

        public CarouselView(Context context) : base(context)
        {
        }

        public int PageCount { get; private set; }

        public int CurrentItem { get; set; }

        public void SetViewListener(IViewListener listener)
        {
            _listener = listener;
            RequestPages();
        }

        public void SetPageCount(int count)
        {
            PageCount = count;
            RequestPages();
        }

        // Pages turn only when the device turns them here, so there is no auto-play to stop.
        public void StopCarousel()
        {
        }

        internal override bool IsChildShown(View child) => IndexOfChild(child) == CurrentItem;

        private void RequestPages()
        {
            if (_pagesPosted)
                return;
            _pagesPosted = true;
            AndroidHost.Post(() =>
            {
                _pagesPosted = false;
                RemoveAllViews();
                for (var i = 0; _listener != null && i < PageCount; i++)
                    AddView(_listener.SetViewForPosition(i));
                CurrentItem = PageCount == 0 ? 0 : System.Math.Min(CurrentItem, PageCount - 1);
            });
        }
    }
}

namespace EDMTDev.CarouselView.Listener
{
    public interface IImageListener
    {
    }
}

namespace Com.Goodiebag.Pinview
{
    // Four one-digit boxes; the device enters a code by setting Value. When every box is filled the listener hears of it.
    public class Pinview : LinearLayout
    {
        private IPinViewEventListener _listener;

        public Pinview(Context context) : base(context)
        {
            for (var i = 0; i < 4; i++)
            {
                var box = new EditText(context);
                box.AfterTextChanged += (sender, e) =>
                {
                    if (Value.Length == ChildCount)
                        _listener?.OnDataEntered(this, true);
                };
                AddView(box);
            }
        }

        public string Value
        {
            get => string.Concat(Boxes.Select(b => b.Text));
            set
            {
                // As the user does: the pin cleared, then typed digit by digit (so only a full pin counts as entered).
                var boxes = Boxes.ToList();
                boxes.ForEach(b => b.Text = "");
                for (var i = 0; i < boxes.Count && i < value?.Length; i++)
                    boxes[i].Text = value[i].ToString();
            }
        }

        private System.Collections.Generic.IEnumerable<EditText> Boxes => Enumerable.Range(0, ChildCount).Select(i => (EditText)GetChildAt(i));

        public void SetPinViewEventListener(IPinViewEventListener listener) => _listener = listener;

        public interface IPinViewEventListener
        {
            void OnDataEntered(Pinview pinview, bool fromUser);
        }
    }
}

namespace ImageViews.Photo
{
    public class PhotoView : ImageView
    {
        public PhotoView(Context context) : base(context)
        {
        }
    }

    // Zoom and pan are drawing only.
    public class PhotoViewAttacher : Java.Lang.Object
    {
        public PhotoViewAttacher(ImageView imageView)
        {
        }

        public void Update()
        {
        }
    }
}

namespace FFImageLoading
{
    public static class TaskParameterExtensions
    {
        // The load finishes at once: the view shows the image by its source (its URL or path, or a stream).
        public static void Into(this TaskParameter parameters, ImageView imageView) =>
            imageView.SetImageDrawable(new Drawable(parameters.Source == ImageSource.Stream ? "stream" : parameters.Path));
    }
}

namespace FFImageLoading.Views
{
    public class ImageViewAsync
    {
    }
}

namespace Xamarin.Essentials
{
    // Essentials here keeps no activity and answers permissions at once, so there is nothing to hand over.
    public static class Platform
    {
        public static void Init(Activity activity, Bundle bundle)
        {
        }

        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }
    }
}

namespace AndroidHUD
{
    public class AndHUD
    {
    }
}

namespace Plugin.CurrentActivity
{
    public static class CrossCurrentActivity
    {
    }
}

namespace Plugin.Media
{
    public static class CrossMedia
    {
    }
}

namespace Plugin.Media.Abstractions
{
    public class MediaFile
    {
    }
}
