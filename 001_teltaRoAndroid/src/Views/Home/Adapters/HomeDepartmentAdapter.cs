/*
 * Supplies the rows of the home screen's department grid, one view holder per item. Each holder
 * gets its own binding context, inflated from the layout that the item template selector picks for
 * the view type. It also receives the shared HomeViewModel and the Android context. The base
 * adapter binds the item's data first, and only then is the holder's Configure called, so
 * Configure sees the item already bound.
 */
using AndroidX.RecyclerView.Widget;
using Android.Widget;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Android.Views;
using Android.Content;
using teltaRo.Core.ViewModels;

namespace teltaRo.Android.Views.Home.Adapters
{
    public class HomeDepartmentAdapter : MvxRecyclerAdapter
    {

    
        HomeViewModel _departmentsListViewModel;

        private Context _activity;

        public HomeDepartmentAdapter(IMvxAndroidBindingContext context, HomeViewModel departmentsListViewModel, Context activity) : base(context)
        {
            _departmentsListViewModel = departmentsListViewModel;
            _activity = activity;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
          

            // A fresh binding context per holder keeps each row's bindings apart while still
            // sharing the adapter's layout inflater.
            var bindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);
            return new HomeDepartmentItemHolder(InflateViewForHolder(parent, viewType, bindingContext), bindingContext, _departmentsListViewModel, _activity);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);

            (holder as HomeDepartmentItemHolder).Configure();
        }

        protected override View InflateViewForHolder(ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext)
        {
            var findViewTemplateId = ItemTemplateSelector.GetItemLayoutId(viewType);
            // False keeps the inflated view detached, because the RecyclerView adds the holder's
            // view to the parent itself.
            return bindingContext.BindingInflate(findViewTemplateId, parent, false);

        }
    }
}
