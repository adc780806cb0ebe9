/*
 * Recycler adapter for the find-a-doctor list. Each row gets its own MvvmCross binding context and
 * a FindADoctorViewHolder that also holds the screen's view model and activity. On every bind, the
 * base adapter first sets the row's data, and then the holder's Configure runs on that row.
 */
using Android.App;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using teltaRo.Android.Views.Home;
using teltaRo.Core.ViewModels.Home;

namespace teltaRo.Android.Adapters
{
    public class FindADoctorAdapter : MvxRecyclerAdapter
    {
        private FindDoctorViewModel _vm;
        private Activity _activity;

        public FindADoctorAdapter(IMvxAndroidBindingContext bindingcontext, FindDoctorViewModel vm, Activity activity) : base(bindingcontext)
        {
            _vm = vm;
            _activity = activity;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // A new context per holder keeps each row's bindings apart while reusing the parent's
            // layout inflater holder.
            var itemBindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);
            return new FindADoctorViewHolder(InflateViewForHolder(parent, viewType, itemBindingContext), itemBindingContext, _vm, _activity);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // The base binding must run first, because Configure works on the row data that was
            // just bound.
            base.OnBindViewHolder(holder, position);
            ((FindADoctorViewHolder)holder).Configure();
        }
    }
}
