/*
 * Fills one recycled list row with a lab result: the constructor looks up the row's icon and two
 * text views once, and ConfigureViewHolder writes a report's values into them each time the row is
 * bound.
 */
using Android.Views;
using Android.Widget;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using teltaRo.Core.CommonBusiness.Contract.Dto;

using teltaRo.Core.ViewModels.PatientRecords;

using Android.App;
using Android.Graphics;

using teltaRo.Core.ViewModels.Common;

namespace teltaRo.Android.Views.PatientRecords.Adapters
{
    public class LabReportsViewHolder : MvxRecyclerViewHolder
    {
        private Activity _activity;
        private ImageView _ivFileType;
        public TextView _txtName, _txtDescription;
        private PatientRecordsViewModel _vm;

        /// <summary>
        /// Looking the views up here, rather than on every bind, lets each rebind touch only the
        /// cached references.
        /// </summary>
        public LabReportsViewHolder(View itemview, IMvxAndroidBindingContext context, PatientRecordsViewModel vm, Activity activity) : base(itemview, context)
        {
            _activity = activity;
            _vm = vm;
            _ivFileType = itemview.FindViewById<ImageView>(Resource.Id.ivDocType);
            _txtName = itemview.FindViewById<TextView>(Resource.Id.txtName);
            _txtDescription = itemview.FindViewById<TextView>(Resource.Id.txtDesc);
        }

        public void ConfigureViewHolder(BraritixPatientLabResultDto report)
        {
            // A null report returns early without clearing anything, so the row keeps the text
            // from whatever item it showed before.
            if (report == null)
            {
                return;
            }

            // Prefixes the form number with a label; a form_no of 42 displays as "File No.: 42".
            _txtName.Text = $"{"File No." + ": " + report.form_no}";
            _txtDescription.Text = $"{report.ios_main}";
            // Every row gets the same lab icon, whatever the report holds.
            _ivFileType.SetImageResource(Resource.Drawable.lab_icon);
        }
    }
}
