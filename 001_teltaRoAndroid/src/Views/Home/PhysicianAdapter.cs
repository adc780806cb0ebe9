/*
 * Recycler adapter for a physician list. Every row holder it creates receives the list's view
 * model and the hosting activity, and each row is then bound to its PhysicianDto item.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using static Android.Widget.AdapterView;
using AndroidX.RecyclerView.Widget;
using teltaRo.Core.Home.Contract.Dto;
using MvvmCross.DroidX.RecyclerView;
using teltaRo.Core.ViewModels.Home;
using teltaRo.Core.ViewModels.Common;

namespace teltaRo.Android.Views.Home
{
   public class PhysicianAdapter : MvxRecyclerAdapter
    {

        private Activity _activity;
        private PhysiciansViewModel _vm;

        public PhysicianAdapter(IMvxAndroidBindingContext bindingcontext, PhysiciansViewModel vm, Activity activity) : base(bindingcontext)
        {
            _activity = activity;
            _vm = vm;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Each holder gets its own binding context, built from the parent's Context and the
            // adapter's shared inflater holder.
            IMvxAndroidBindingContext bindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);
            return new PhysicianViewHolder(InflateViewForHolder(parent, viewType, bindingContext), bindingContext, _vm, _activity);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);
            var vh = holder as PhysicianViewHolder;

            // Items must be PhysicianDto, because this direct cast throws InvalidCastException for
            // anything else. The holder's DataContext is set before ConfigureViewHolder runs.
            PhysicianDto item = (PhysicianDto)GetItem(position);
            vh.DataContext = item;
            vh.ConfigureViewHolder(item);

        }
    }
}
