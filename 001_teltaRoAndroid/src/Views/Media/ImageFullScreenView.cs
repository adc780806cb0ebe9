/*
 * Displays one image full-screen with pinch-zoom and previous/next buttons that step through the
 * view model's image list. OnCreate inflates the layout, looks up the views, applies the view
 * model's current state, then subscribes to property changes. Later ImageUrl changes reload the
 * bitmap, and SelectedIndex changes recompute which buttons are enabled. When
 * BaseViewModel.IsArabic is set, the two buttons swap roles, so navigation follows right-to-left
 * reading order.
 */
using System.ComponentModel;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using ImageViews.Photo;
using MvvmCross.WeakSubscription;
using teltaRo.Android.Utilities;
using teltaRo.Android.Views.Common;
using teltaRo.Core.Common.Core;
using teltaRo.Core.Messages;
using teltaRo.Core.ViewModels.Common;
using MvvmCross.Plugin.Messenger;

namespace teltaRo.Android.Views.Media
{
    [Activity(Label = "")]
    public class ImageFullScreenView : BaseActivity<ImageFullScreenViewModel>
    {
        private LinearLayout _llImageNavButtons;
        /// <summary>
        /// Keeps the property-change subscription referenced while the activity is alive.
        /// </summary>
        private MvxNotifyPropertyChangedEventSubscription _token;
        private Button _btnPrev;
        private Button _btnNext;
        private PhotoView _imgFullScreen;
        private PhotoViewAttacher _mAttacher;
        private Bitmap _imageBitmap;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.ImageFullScreenView);
            // Views must be looked up before CreateUi, which uses them.
            GetReferences();
            CreateUi();
            // Subscribing after CreateUi means the initial state is applied directly rather than
            // through a change notification.
            _token = ViewModel.WeakSubscribe(ViewModelPropertyChanged);
        }

        private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ViewModel.ImageUrl))
            {
                // A new attacher is built for each loaded bitmap so zoom works on the new image.
                _imageBitmap = Helper.GetImageBitmapFromUrl(ViewModel.ImageUrl);
                _imgFullScreen.SetImageBitmap(_imageBitmap);
                _mAttacher = new PhotoViewAttacher(_imgFullScreen);
                _mAttacher.Update();
            }

            if (e.PropertyName == nameof(ViewModel.SelectedIndex))
            {
                // The enable rules mirror CreateUi. Example with three images at SelectedIndex 2:
                // left-to-right gives prev enabled (2 > 0) and next disabled (2 < 2 is false);
                // Arabic gives the reverse.
                if (BaseViewModel.IsArabic)
                {
                    _btnPrev.Enabled = ViewModel.SelectedIndex < ViewModel.Images.Count - 1;
                    _btnNext.Enabled = ViewModel.SelectedIndex > 0;
                }
                else
                {
                    _btnPrev.Enabled = ViewModel.SelectedIndex > 0;
                    _btnNext.Enabled = ViewModel.SelectedIndex < ViewModel.Images.Count - 1;
                }

                // The background follows the enabled state: orange when enabled, gray when
                // disabled.
                _btnPrev.SetBackgroundResource(_btnPrev.Enabled
                    ? Resource.Drawable.left_button_orange
                    : Resource.Drawable.left_button_gray);
                _btnNext.SetBackgroundResource(_btnNext.Enabled
                    ? Resource.Drawable.right_button_orange
                    : Resource.Drawable.right_button_gray);
            }
        }

        private void CreateUi()
        {
            // Busy messages are published before and after the image load, which runs
            // synchronously on this thread.
            var messenger = Resolver.CurrentResolver.Resolve<IMvxMessenger>();
            messenger.Publish(new BackgroundActivityMessage(this) {IsActive = true, MessageType = MessageType.Data});
            _imageBitmap = Helper.GetImageBitmapFromUrl(ViewModel.ImageUrl);
            _imgFullScreen.SetImageBitmap(_imageBitmap);
            _mAttacher = new PhotoViewAttacher(_imgFullScreen);
            _mAttacher.Update();
            messenger.Publish(new BackgroundActivityMessage(this) {IsActive = false});
            // With a single image, both buttons are hidden and no click handlers are attached.
            if (ViewModel.IsSingleImage)
            {
                _btnNext.Visibility = ViewStates.Gone;
                _btnPrev.Visibility = ViewStates.Gone;
                return;
            }

            if (BaseViewModel.IsArabic)
            {
                _btnPrev.Enabled = ViewModel.SelectedIndex < ViewModel.Images.Count - 1;
                _btnNext.Enabled = ViewModel.SelectedIndex > 0;
            }
            else
            {
                _btnPrev.Enabled = ViewModel.SelectedIndex > 0;
                _btnNext.Enabled = ViewModel.SelectedIndex < ViewModel.Images.Count - 1;
            }

            _btnPrev.SetBackgroundResource(_btnPrev.Enabled
                ? Resource.Drawable.left_button_orange
                : Resource.Drawable.left_button_gray);
            _btnNext.SetBackgroundResource(_btnNext.Enabled
                ? Resource.Drawable.right_button_orange
                : Resource.Drawable.right_button_gray);

            // In Arabic the prev button runs NextImageCommand and the next button runs
            // PreviousImageCommand, which matches the swapped enable rules above.
            if (BaseViewModel.IsArabic)
            {
                _btnPrev.Click += (sender1, e1) => ViewModel.NextImageCommand.Execute(null);
                _btnNext.Click += (sender1, e1) => ViewModel.PreviousImageCommand.Execute(null);
                return;
            }

            _btnPrev.Click += (sender1, e1) => ViewModel.PreviousImageCommand.Execute(null);
            _btnNext.Click += (sender1, e1) => ViewModel.NextImageCommand.Execute(null);
        }

        private void GetReferences()
        {
            // Each id must exist in the ImageFullScreenView layout, or the later calls on these
            // fields will fail.
            _btnPrev = FindViewById<Button>(Resource.Id.btnPrev);
            _btnNext = FindViewById<Button>(Resource.Id.btnNext);
            _llImageNavButtons = FindViewById<LinearLayout>(Resource.Id.llImageNavButtons);
            _imgFullScreen = FindViewById<PhotoView>(Resource.Id.imgFullScreen);
        }
    }
}
