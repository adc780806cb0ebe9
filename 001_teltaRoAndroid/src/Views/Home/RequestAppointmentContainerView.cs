/*
 * Hosts the request-appointment screen as a single fragment inside a toolbar activity. OnCreate
 * reads the intent extras and inflates the layout. It then builds a RequestAppointmentFragment
 * bound to the view model returned by GetRequestAppointmentViewModel and swaps it into the
 * container. When a running instance receives a new intent with a non-empty ObjectId and a current
 * user exists, the fragment is rebuilt and swapped in the same way. This class sets the static
 * IsInitialized flag on creation and never clears it.
 */
using Android.App;
using Android.OS;
using AndroidX.AppCompat.Widget;
using teltaRo.Android.Views.Common;
using teltaRo.Android.Views.Home.Fragments;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.Home;
using MvvmCross.Plugin.Messenger;
using System.ComponentModel;

namespace teltaRo.Android.Views.Home
{
    [Activity(Label = "")]
    public class RequestAppointmentContainerView : BaseActivity<RequestAppointmentContainerViewModel>
    {
        private global::Android.Widget.FrameLayout _fragmentContainer;
        private RequestAppointmentFragment _requestAppointmentFragment;

        global::Android.Views.IMenu _menu;
        MvxSubscriptionToken _token;
        private AndroidX.AppCompat.Widget.Toolbar _toolbar;
        private global::Android.Widget.TextView _toolbarTitle;

        public static bool IsInitialized;
        

        protected override void OnCreate(Bundle bundle)
        {
            // This is set before base.OnCreate, so it is already true while the base activity is
            // being created.
            IsInitialized = true;
            base.OnCreate(bundle);

            // The call passes existingInstance as false, so here it can only update
            // ShouldNavigateToMainView; the fragment itself is built further down.
            HandleIntent(Intent, false);
            SetContentView(Resource.Layout.RequestAppointmentContainerView);

            GetRefs();

            InitializeFragment();
            DisplayRequestAppointmentFragment();
        }

        private void GetRefs()
        {
            _fragmentContainer = FindViewById<global::Android.Widget.FrameLayout>(Resource.Id.fragmentContainer);
            _toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            _toolbarTitle = FindViewById<global::Android.Widget.TextView>(Resource.Id.toolbarTitle);
        }
        public void InitializeFragment()
        {
            if (BaseViewModel.IsArabic)
            {
                Window.DecorView.LayoutDirection = global::Android.Views.LayoutDirection.Rtl;
            }

            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
            _toolbarTitle.Text = ViewModel.TextSource.GetText("msgRequestAppointment");

            // On the first call the fragment is created; if GetRequestAppointmentViewModel returns
            // null, the field stays null.
            if (_requestAppointmentFragment == null)
            {
              
                var appointmentViewModel = ViewModel.GetRequestAppointmentViewModel();
                if (appointmentViewModel != null)
                {
                    _requestAppointmentFragment = new RequestAppointmentFragment();
                    _requestAppointmentFragment.ViewModel = appointmentViewModel;

                }
            }
            else
            {
                // On a repeat call, the old fragment is removed if it is attached and replaced by
                // a new one holding a freshly fetched view model. If that fetch returns null, the
                // field keeps the old instance.
                if (_requestAppointmentFragment.IsAdded)
                {
                    var fragmentTransaction = SupportFragmentManager.BeginTransaction();
                    fragmentTransaction.Remove(_requestAppointmentFragment);
                    fragmentTransaction.Commit();
                }

                var appointmentViewModel = ViewModel.GetRequestAppointmentViewModel();
                if (appointmentViewModel != null)
                {
                    _requestAppointmentFragment = new RequestAppointmentFragment();
                    _requestAppointmentFragment.ViewModel = appointmentViewModel;

                }
            }
        }

        private void DisplayRequestAppointmentFragment()
        {
            AndroidX.Fragment.App.FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
            // Replace drops whatever the container currently holds before adding this fragment.
            transaction.Replace(Resource.Id.fragmentContainer, _requestAppointmentFragment);
            transaction.Commit();
        }
        public override bool OnSupportNavigateUp()
        {
            OnBackPressed();
            return base.OnSupportNavigateUp();
        }

        void HomeViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {            
        }

        protected override void OnNewIntent(global::Android.Content.Intent intent)
        {
            base.OnNewIntent(intent);
            HandleIntent(intent, true);
        }

        void HandleIntent(global::Android.Content.Intent intent, bool existingInstance = false) 
        {
            if (intent.Extras != null)
            {
                var ObjectId = string.Empty;

                if (intent.Extras.Get("shouldNavigateBackToMainView")!=null)
                {
                    // The extra is cast straight to bool, so it must have been stored as a
                    // boolean.
                    ViewModel.ShouldNavigateToMainView = (bool)intent.Extras.Get("shouldNavigateBackToMainView");
                }

                if (intent.Extras.Get("ObjectId") != null)
                {
                    ObjectId = intent.Extras.Get("ObjectId").ToString();
                }

                // ObjectId is only checked as a gate here: without it no rebuild happens, although
                // the navigation flag above has already been applied.
                if (string.IsNullOrEmpty(ObjectId))
                {
                    return;
                }

                if (ViewModel.CurrentUser != null)
                {
                    // Only a running instance that receives OnNewIntent rebuilds and redisplays
                    // the fragment here; OnCreate does that itself once the layout exists.
                    if (existingInstance)
                    {
                        InitializeFragment();
                        DisplayRequestAppointmentFragment();
                    }
                        
        
                }
            }
        }
        /// <summary>
        /// The base call is skipped, so leaving the screen is up to the view model's BackCommand.
        /// The toolbar's up arrow also reaches it through OnSupportNavigateUp.
        /// </summary>
        public override void OnBackPressed()
        {
            ViewModel.BackCommand.Execute(null);
        }
    }
}
