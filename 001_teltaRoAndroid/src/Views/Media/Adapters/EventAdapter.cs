/*
 * Feeds event rows to an MvvmCross RecyclerView: each created row is inflated with its own binding
 * context and wrapped in an EventViewHolder carrying the host activity, and each bind passes the
 * EventDto at that position to the holder.
 */
using Android.App;
using Android.Views;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace teltaRo.Android.Views.Media.Adapters
{
	public class EventAdapter : MvxRecyclerAdapter
	{
		Activity _activity;

		public EventAdapter(Activity activity, IMvxAndroidBindingContext bindingcontext) : base(bindingcontext)
		{
			_activity = activity;
		}

		public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			// A fresh binding context per holder, sharing the adapter's inflater holder.
			var bindingContext = new MvxAndroidBindingContext(parent.Context, this.BindingContext.LayoutInflaterHolder);
			return new EventViewHolder(_activity, InflateViewForHolder(parent, viewType, bindingContext), bindingContext);
		}

		public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
		{
			base.OnBindViewHolder(holder, position);

			var viewHolder = holder as EventViewHolder;
			// Hard cast: every item must be an EventDto.
			var item = (teltaRo.Core.Home.Contract.Dto.EventDto)GetItem(position);
			viewHolder.DataContext = item;
			viewHolder.ConfigureViewHolder(item);
		}

	}
}
