/*
 * Shows a list of rooms and suites and keeps it in step with PatientsAndVisitorsViewModel.
 * OnCreate looks up the widgets and sets up the toolbar. It gives the recycler view a
 * RoomsAndSuitesAdapter built on the binding context and view model, then subscribes to view model
 * property changes. The first OnResume runs LoadCommand, and a later PatientRooms change tells the
 * adapter that its whole data set changed. Back and up navigation both go through BackCommand.
 */
using System.ComponentModel;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using MvvmCross;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.WeakSubscription;
using teltaRo.Android.Views.Home.Adapters;
using teltaRo.Android.Views.Common;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.PatientsAndVisitors;

namespace teltaRo.Android.Views.PatientsAndVisitors
{
    [global::Android.App.Activity(Label = "")]
    public class PatientsAndVisitorsView : BaseActivity<PatientsAndVisitorsViewModel>
    {
        private MvxRecyclerView _rvRooms;
        private AndroidX.AppCompat.Widget.Toolbar _toolbar;
        private TextView _toolbarTitle;
        private LinearLayout _llMain;
        private bool _isFirstLoad = true;
        /// <summary>
        /// Held in a field because a weak subscription stops firing once its token is collected.
        /// </summary>
        private MvvmCross.WeakSubscription.MvxNotifyPropertyChangedEventSubscription _token;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.View_PatientsAndVisitors);

            GetReferences();

            CreateUi();

            _token = ViewModel.WeakSubscribe(ViewModelPropertyChanged);
        }

        private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a PatientRooms change triggers a redraw; other property names are ignored here.
            // The cast relies on CreateUi having installed a RoomsAndSuitesAdapter.
            if (e.PropertyName == "PatientRooms")
            {
                (this._rvRooms.Adapter as RoomsAndSuitesAdapter).NotifyDataSetChanged();
            }
        }

        private void CreateUi()
        {
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
            _toolbarTitle.Text = BaseViewModel.IsArabic ? "المرضى والغرف" : "Rooms & Suites";

            // The adapter receives the view model itself, and its rows are redrawn from
            // ViewModelPropertyChanged.
            _rvRooms.Adapter = new RoomsAndSuitesAdapter(BindingContext, ViewModel);
        }

        public override bool OnSupportNavigateUp()
        {
            // The toolbar up arrow follows the same path as the hardware back button.
            OnBackPressed();
            return base.OnSupportNavigateUp();
        }


        /// <summary>
        /// Base is not called, so leaving the screen is up to BackCommand.
        /// </summary>
        public override void OnBackPressed()
        {
            ViewModel.BackCommand.Execute();
        }

        private void GetReferences()
        {
            _toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            _toolbarTitle = FindViewById<TextView>(Resource.Id.toolbar_title);
            _rvRooms = FindViewById<MvxRecyclerView>(Resource.Id.rv_rooms);
            _llMain = FindViewById<LinearLayout>(Resource.Id.ll_main);
        }


        protected override void OnResume()
        {
            base.OnResume();

            // Rooms load on the first resume only, so returning to this activity does not reload
            // them.
            if (_isFirstLoad)
            {
                ViewModel.LoadCommand.Execute();
                _isFirstLoad = false;
            }


        }
    }
}
