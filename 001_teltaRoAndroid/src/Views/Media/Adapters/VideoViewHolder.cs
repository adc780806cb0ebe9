/*
 * Shows one video row: the constructor finds two TextViews, narrowing the name to width 380 under
 * MediaView, and ConfigureViewHolder fills them from a VideoDto.
 */
using Android.App;
using Android.Views;
using Android.Widget;

using AndroidX.CardView.Widget;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using teltaRo.Core.Home.Contract.Dto;

namespace teltaRo.Android.Views.Media.Adapters
{
	public class VideoViewHolder : MvxRecyclerViewHolder
	{
		TextView _txtVideo;
		TextView _txtDate;
		Activity _activity;

		public VideoDto Article { get; set; }

		public VideoViewHolder(Activity activity, View itemview, IMvxAndroidBindingContext context) : base(itemview, context)
		{
			_activity = activity;
			_txtVideo = itemview.FindViewById<TextView>(Resource.Id.TxtVideo);
			_txtDate = itemview.FindViewById<TextView>(Resource.Id.TxtDate);
			// Compares exact types, so subclasses of MediaView don't get the narrower width.
			if (_activity.GetType() == typeof(MediaView))
			{
				_txtVideo.LayoutParameters.Width = 380;
			}
		}

		public void ConfigureViewHolder(VideoDto Video)
		{
			Article = Video;
			if (Video == null)
				return;
			_txtVideo.Text = Video.Name;
			// The TxtDate view receives the video's Description, not a date.
			_txtDate.Text = Video.Description;
		}
	}
}
