/*
 * Recycler adapter for the CSR heading list. Each row gets its own MvvmCross binding context and
 * an AboutUsCSRViewHolder that also carries the screen's view model and activity. When a row is
 * bound, the base class runs first, then the row's heading becomes its data context before the
 * holder lays itself out.
 */
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using teltaRo.Core.ViewModels.AboutUs;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Android.App;

namespace teltaRo.Android.Views.AboutUs
{
    public class AboutUsCSRAdapter : MvxRecyclerAdapter
    {
        AboutUsCSRViewModel _vm;
        Activity _activity;
       public AboutUsCSRAdapter(IMvxAndroidBindingContext bindingcontext, AboutUsCSRViewModel vm, Activity activity) : base(bindingcontext)
       {
            this._vm = vm;
            this._activity = activity;
         }

            
   

        public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {

            // The per-row binding context shares the parent's inflater holder, so the inflated row
            // can carry its own bindings.
            var itemBindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);

            var holderView = InflateViewForHolder(parent, viewType, itemBindingContext);
            return new AboutUsCSRViewHolder(holderView, itemBindingContext, _vm, _activity);
        }

        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);

            var aboutUsCSRViewHolder = holder as AboutUsCSRViewHolder;
            // Items must be CSRHeadingDto; any other item type in the source throws
            // InvalidCastException here.
            var heading = (CSRHeadingDto)GetItem(position);

            // The data context is set before ConfigureViewHolder, so the row's bindings point at
            // this heading while it is configured.
            aboutUsCSRViewHolder.DataContext = heading;
            aboutUsCSRViewHolder.ConfigureViewHolder(heading);
        }


    }
}
