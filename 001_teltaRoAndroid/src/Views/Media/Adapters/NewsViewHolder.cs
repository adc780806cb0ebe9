/*
 * Shows one news row: the constructor finds the title and date TextViews, narrowing the title to
 * width 380 when hosted by MediaView, and ConfigureViewHolder writes a NewsDto's Title and Date
 * into them.
 */
using Android.App;
using Android.Views;
using Android.Widget;

using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using teltaRo.Core.Home.Contract.Dto;

namespace teltaRo.Android.Views.Media.Adapters
{
	public class NewsViewHolder : MvxRecyclerViewHolder
	{
		Activity _activity;
		TextView _txtNews;
		TextView _txtDate;

		public NewsDto Article { get; set; }

		public NewsViewHolder(Activity activity, View itemview, IMvxAndroidBindingContext context) : base(itemview, context)
		{
			_activity = activity;
			_txtNews = itemview.FindViewById<TextView>(Resource.Id.TxtNews);
			_txtDate = itemview.FindViewById<TextView>(Resource.Id.TxtDate);
			
			if (_activity.GetType() == typeof(MediaView))
			{
				_txtNews.LayoutParameters.Width = 380;
			}

		}

		public void ConfigureViewHolder(NewsDto news)
		{
			// A null item still replaces Article but returns before touching the texts.
			Article = news;

			if (news == null)
				return;

			_txtNews.Text = news.Title;
			_txtDate.Text = news.Date;

		}

	}
}
