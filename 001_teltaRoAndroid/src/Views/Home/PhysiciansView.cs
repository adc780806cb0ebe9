/*
 * Shows the physician list screen. OnCreate mirrors the window for Arabic, inflates the layout,
 * caches view references and configures the toolbar and RecyclerView. It then weakly subscribes to
 * view-model property changes. The first OnResume runs the load command. When Physicians changes,
 * the handler refreshes the adapter and switches between the list and an empty-state message.
 * Toolbar up and the hardware back key both go to the view model's back command.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using FFImageLoading;
using FFImageLoading.Transformations;
using teltaRo.Android.Utilities;
using teltaRo.Android.Views.Common;
using teltaRo.Core.Home.Contract.Dto;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.Home;
using MvvmCross;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.WeakSubscription;
using System;
using static Android.Resource;

namespace teltaRo.Android.Views.Home
{
    [Activity(Label = "")]
    public class PhysiciansView : BaseActivity<PhysiciansViewModel>
    {
        MvxListView _lstPhysicians;
        MvxSpinner _spnDepartment;
        global::Android.Widget.TextView _lblInOrder, _txtNoPhysicians;
        private AndroidX.AppCompat.Widget.Toolbar _toolbar;
        private global::Android.Widget.TextView _toolbarTitle;
        /// <summary>
        /// Keeps the subscription token reachable for the activity's lifetime, because an MvvmCross
        /// weak subscription ends once its token is disposed or collected.
        /// </summary>
        private IDisposable _token;
        private MvxRecyclerView _recyclerView;
        /// <summary>
        /// Limits loading to once per activity instance, so returning from another screen doesn't
        /// reload; a recreated activity starts true again.
        /// </summary>
        private bool _isFirstLoad = true;

        protected override void OnResume()
        {
            base.OnResume();
            if (_isFirstLoad)
            {
                ViewModel.LoadCommand.Execute(null);
                _isFirstLoad = false;
            }
        }
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            if (BaseViewModel.IsArabic)
            {
                // Set on the decor view so child views that inherit layout direction lay out
                // right-to-left.
                Window.DecorView.LayoutDirection = global::Android.Views.LayoutDirection.Rtl;
            }

            SetContentView(Resource.Layout.PhysiciansView);
            // References must exist before CreateUi uses them, and subscribing last means the
            // handler only runs once the views are assigned.
            GetReferences();
            CreateUi();
            _token = ViewModel.WeakSubscribe(ViewModelPropertyChanged);
        }

        private void ViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Notifications for any other property are ignored.
            if (e.PropertyName == nameof(ViewModel.Physicians))
            {
                // Null and empty are treated alike: a count of 0 shows the no-physicians text and
                // hides both the list and the ordering label.
                if (ViewModel.Physicians != null && ViewModel.Physicians.Count > 0)
                {
                    _recyclerView.Adapter.NotifyDataSetChanged();
                    _txtNoPhysicians.Visibility = global::Android.Views.ViewStates.Gone;
                    _lblInOrder.Visibility = global::Android.Views.ViewStates.Visible;
                    _recyclerView.Visibility = global::Android.Views.ViewStates.Visible;
                }
                else
                {
                    _txtNoPhysicians.Visibility = global::Android.Views.ViewStates.Visible;
                    _lblInOrder.Visibility = global::Android.Views.ViewStates.Gone;
                    _recyclerView.Visibility = global::Android.Views.ViewStates.Gone;
                }

            }
        }

        private void CreateUi()
        {
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);

            _toolbarTitle.Text = !BaseViewModel.IsArabic ? "Doctors" : "الأطباء";
            _lblInOrder.Text = !BaseViewModel.IsArabic ? "In Alphabetical Order" : "بالترتيب الأبجدي";
            // Stays hidden until the property handler receives a non-empty list.
            _lblInOrder.Visibility = global::Android.Views.ViewStates.Gone;

            if (_recyclerView != null)
            {
                // Tells the RecyclerView that adapter changes won't alter its own dimensions, so
                // it can skip re-measuring itself.
                _recyclerView.HasFixedSize = true;
                var verticalLayoutManager = new LinearLayoutManager(this, LinearLayoutManager.Vertical, false);

                _recyclerView.SetLayoutManager(verticalLayoutManager);

                // The adapter gets this screen's binding context, view model and activity.
                _recyclerView.Adapter = new PhysicianAdapter((IMvxAndroidBindingContext)BindingContext, ViewModel, this);
            }
        }

        public override bool OnSupportNavigateUp()
        {
            // Routes the toolbar up arrow through the same back command as the hardware back key.
            OnBackPressed();
            return base.OnSupportNavigateUp();
        }
        public override void OnBackPressed()
        {
            // The base OnBackPressed is not called, so leaving the screen depends entirely on the
            // view model's back command.
            ViewModel.BackCommand.Execute(null);
        }
        private void GetReferences()
        {
            // Each lookup yields null if the id is absent from the PhysiciansView layout.
            _toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            _toolbarTitle = FindViewById<global::Android.Widget.TextView>(Resource.Id.toolbarTitle);
            _txtNoPhysicians = FindViewById<global::Android.Widget.TextView>(Resource.Id.txt_NoPhysicians);
            _lstPhysicians = FindViewById<MvxListView>(Resource.Id.lstPhysicians);
            _spnDepartment = FindViewById<MvxSpinner>(Resource.Id.spn_Department);
            _lblInOrder = FindViewById<global::Android.Widget.TextView>(Resource.Id.lbl_InOrder);
            _recyclerView = FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);
        }
    }
}
