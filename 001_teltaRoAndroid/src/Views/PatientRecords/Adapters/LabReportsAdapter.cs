/*
 * Adapts lab result items for an MvvmCross RecyclerView. Each row gets its own binding context and
 * a LabReportsViewHolder, which is also given the shared PatientRecordsViewModel and the host
 * Activity. On bind, the row's item becomes the holder's data context and is passed to
 * ConfigureViewHolder.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.ViewModels.PatientRecords;


using Android.App;
using Android.Graphics;
using teltaRo.Core.ViewModels.Common;

namespace teltaRo.Android.Views.PatientRecords.Adapters
{
    public class LabReportsAdapter : MvxRecyclerAdapter
    {
        private Activity _activity;
        private PatientRecordsViewModel _vm;

        public LabReportsAdapter( IMvxAndroidBindingContext bindingcontext, PatientRecordsViewModel vm, Activity activity) : base(bindingcontext)
        {
            _activity = activity;
            _vm = vm;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Each row gets a new binding context that reuses the parent's layout inflater holder,
            // so each row keeps its own bindings apart from the list's context.
            var itemBindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);

            var itemView = InflateViewForHolder(parent, viewType, itemBindingContext);
            return new LabReportsViewHolder(itemView, itemBindingContext, _vm, _activity);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // The base call runs MvvmCross's default item binding before the explicit data context
            // and configuration below.
            base.OnBindViewHolder(holder, position);
            var viewHolder = holder as LabReportsViewHolder;
            // Every item must be a BraritixPatientLabResultDto; any other item type throws
            // InvalidCastException at this cast.
            var report = (BraritixPatientLabResultDto)GetItem(position);

            viewHolder.DataContext = report;
            viewHolder.ConfigureViewHolder(report);
        }
    }
}
