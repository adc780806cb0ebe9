/*
 * Shows the lab-report tab of patient records. It inflates a list layout, weakly subscribes to the
 * view model's property changes, and sets up a vertical RecyclerView with LabReportsAdapter. When
 * the view model announces a LabReports change, the list is refreshed and either the list or a "no
 * reports" label is shown. The subscription starts in OnCreateView, while the views it toggles are
 * looked up later in OnViewCreated.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.WeakSubscription;
using teltaRo.Android.Views.Common;
using teltaRo.Android.Views.PatientRecords.Adapters;
using teltaRo.Core.ViewModels;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.PatientRecords;
using System.ComponentModel;

namespace teltaRo.Android.Views.PatientRecords
{
    public class LabReportsFragment : BaseFragment
    {
        #region Subscriptions
        private MvvmCross.WeakSubscription.MvxNotifyPropertyChangedEventSubscription _token;
        #endregion

        #region Referenes
        private TextView _txtNoReports;
        private MvvmCross.DroidX.RecyclerView.MvxRecyclerView _rvReports;
        #endregion
        
        /// <summary>
        /// Hides the base ViewModel with a typed one; it is null when the base view model is not a
        /// PatientRecordsViewModel.
        /// </summary>
        private new PatientRecordsViewModel ViewModel => base.ViewModel as PatientRecordsViewModel;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = this.BindingInflate(Resource.Layout.layout_rv, container, false);

            // The subscription is stored in _token so it stays referenced for as long as the
            // fragment lives.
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
            _txtNoReports = view.FindViewById<TextView>(Resource.Id.txtNoReports);
            _rvReports = view.FindViewById<MvvmCross.DroidX.RecyclerView.MvxRecyclerView>(Resource.Id.rvNotifications);
        }

        private void SetUpRecyclerView()
        {
            if (_rvReports != null)
            {
                // Tells RecyclerView that item changes do not change the list's own size, so it
                // can skip relayout of the container.
                _rvReports.HasFixedSize = true;
                var layoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false);
                _rvReports.SetLayoutManager(layoutManager);
                _rvReports.Adapter = new LabReportsAdapter(BindingContext, ViewModel, Activity);
                _rvReports.SetItemAnimator(new DefaultItemAnimator());
                // Arabic or English label, chosen by the app-wide IsArabic flag.
                _txtNoReports.Text = BaseViewModel.IsArabic ? "لا تسجيلات" : "No reports";
                // Sets the initial visibility from whatever LabReports holds now, because the view
                // model may already have loaded before this view existed.
                UpdateRecyclerView();
            }
        }

        private void CreateUi()
        {
        }

        private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only this property name triggers a refresh. Changes inside the collection that raise
            // no PropertyChanged for LabReports are not seen here.
            if (e.PropertyName == "LabReports")
            {
                UpdateRecyclerView();
            }
        }

        private void UpdateRecyclerView()
        {
            // Null and empty are treated alike: both hide the list and show the label.
            // NotifyDataSetChanged rebinds every row rather than diffing.
            if (ViewModel.LabReports != null && ViewModel.LabReports.Count > 0)
            {
                _rvReports.Adapter.NotifyDataSetChanged();
                _rvReports.Visibility = ViewStates.Visible;
                _txtNoReports.Visibility = ViewStates.Gone;
            }
            else
            {
                _rvReports.Visibility = ViewStates.Gone;
                _txtNoReports.Visibility = ViewStates.Visible;
            }
        }
    }
}
