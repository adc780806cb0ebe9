/*
 * Shows one event row: the constructor finds the name and date TextViews and fixes the name width
 * inside MediaView, then ConfigureViewHolder copies an EventDto's NameBind and Date into them.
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
	public class EventViewHolder : MvxRecyclerViewHolder
	{
		TextView _txtEvent;
		TextView _txtDate;
		Activity _activity;
		CardView cvMain;
		LinearLayout llMain;

		public EventDto Article { get; set; }

		public EventViewHolder(Activity activity, View itemview, IMvxAndroidBindingContext context) : base(itemview, context)
		{
			_activity = activity;

			_txtEvent = itemview.FindViewById<TextView>(Resource.Id.TxtEvent);
			_txtDate = itemview.FindViewById<TextView>(Resource.Id.TxtDate);
			
			// Exact type match, so activities derived from MediaView keep the layout's width.
			if (_activity.GetType() == typeof(MediaView))
			{
				_txtEvent.LayoutParameters.Width = 380;
			}
		}

		public void ConfigureViewHolder(EventDto @event)
		{
			// Stored even when null; a null event then leaves the previous texts in place.
			Article = @event;

			if (@event == null)
				return;

            _txtEvent.Text = @event.NameBind;
			_txtDate.Text = @event.Date;
		}

	}
}
