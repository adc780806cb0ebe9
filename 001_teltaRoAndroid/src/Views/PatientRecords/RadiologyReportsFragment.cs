/*
 * Shows the radiology tab of patient records. It weakly subscribes to the view model in
 * OnCreateView, then looks up views and sets up a vertical list in OnViewCreated. The list
 * refreshes only when RadiologyReports is announced as changed. When there are no reports, a
 * container with a message from the view model's text source and an "Open Website" button replaces
 * the list, and the button runs the view model's VisitCommand.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.WeakSubscription;
using teltaRo.Android.Utilities;
using teltaRo.Android.Views.Common;
using teltaRo.Android.Views.PatientRecords.Adapters;
using teltaRo.Core.ViewModels;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.PatientRecords;
using System;
using System.ComponentModel;

namespace teltaRo.Android.Views.PatientRecords
{
    public class RadiologyReportsFragment : BaseFragment
    {
        #region Subscriptions
        private MvvmCross.WeakSubscription.MvxNotifyPropertyChangedEventSubscription _token;
        #endregion

        #region Referenes
        private TextView _txtNoReports;
        private MvvmCross.DroidX.RecyclerView.MvxRecyclerView _rvReports;

        /// <summary>
        /// Container for the empty state; the refresh toggles this container's visibility, not the
        /// text view's.
        /// </summary>
        private LinearLayout _llNoReports;
        private Button _btnVisit;
        #endregion

        private new PatientRecordsViewModel ViewModel => base.ViewModel as PatientRecordsViewModel;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = this.BindingInflate(Resource.Layout.fragment_radiology_reports, container, false);
            _token = ViewModel.WeakSubscribe(ViewModelPropertyChanged);
            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            GetRefs(View);
            SetUpRecyclerView();
            CreateUi();
        }

        private void GetRefs(View view)
        {
            _llNoReports = view.FindViewById<LinearLayout>(Resource.Id.llNoReports);
            _txtNoReports = view.FindViewById<TextView>(Resource.Id.txtNoReports);
            _rvReports = view.FindViewById<MvvmCross.DroidX.RecyclerView.MvxRecyclerView>(Resource.Id.rvReports);
            // The message comes from the view model's text source under the key
            // msgRadiologyReports instead of a fixed string.
            _txtNoReports.Text = ViewModel.TextSource.GetText("msgRadiologyReports");

            _btnVisit = view.FindViewById<Button>(Resource.Id.btnVisit);
            _btnVisit.Text = (!BaseViewModel.IsArabic) ? "Open Website" : "افتح الموقع";
            // Tablets get larger text: 22 instead of 16, as decided by Helper.IsTabletDevice.
            _btnVisit.TextSize = (!Helper.IsTabletDevice()) ? 16 : 22;
            // Turns off all-caps so the label shows exactly as set above.
            _btnVisit.SetAllCaps(false);
            // GetRefs runs on each OnViewCreated and finds the button in the newly created view,
            // so the handler is attached once per view.
            _btnVisit.Click += _btnVisit_Click;
        }

        private void _btnVisit_Click(object sender, EventArgs e)
        {
            // null is passed as the command parameter; what the command opens is decided by the
            // view model.
            ViewModel.VisitCommand.Execute(null);
        }

        private void SetUpRecyclerView()
        {
            if (_rvReports != null)
            {
                _rvReports.HasFixedSize = true;
                var layoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false);
                _rvReports.SetLayoutManager(layoutManager);
                // Rows reuse LabReportsAdapter, so radiology items go through its cast to
                // BraritixPatientLabResultDto.
                _rvReports.Adapter = new LabReportsAdapter(BindingContext, ViewModel, Activity);
                _rvReports.SetItemAnimator(new DefaultItemAnimator());

                // Sets the initial visibility from the current RadiologyReports, which may already
                // be loaded before this view existed.
                UpdateRecyclerView();
            }
        }

        private void CreateUi()
        {
        }

        private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only RadiologyReports notifications refresh this list; LabReports and other property
            // names are ignored here.
            if (e.PropertyName == "RadiologyReports")
            {
                UpdateRecyclerView();
            }
        }

        private void UpdateRecyclerView()
        {
            // Null and empty are treated alike: both hide the list and show the empty-state
            // container with the Visit button.
            if (ViewModel.RadiologyReports != null && ViewModel.RadiologyReports.Count > 0)
            {
                _rvReports.Adapter.NotifyDataSetChanged();
                _rvReports.Visibility = ViewStates.Visible;
                _llNoReports.Visibility = ViewStates.Gone;
            }
            else
            {
                _rvReports.Visibility = ViewStates.Gone;
                _llNoReports.Visibility = ViewStates.Visible;
            }
        }
    }
}
