/*
 * Hosts the main screen: a toolbar, a side drawer holding a navigation-list fragment, and a bottom
 * navigation bar that switches among four tab fragments sharing one placeholder. OnCreate inflates
 * the layout, looks up the views, builds the UI, subscribes to view-model changes and subscribes
 * to a messaging topic. On the first launch only, OnResume requests a Firebase installation token
 * and runs the view model's load command. Each tab fragment is created with its view model up
 * front, added to the placeholder the first time it is shown, and only shown or hidden after that,
 * so it keeps its state across tab switches.
 */
using Android.App;
using Android.Content.PM;
using MvvmCross.Commands;
using MvvmCross.Navigation.EventArguments;
using System;
using System.ComponentModel;
using AndroidX.DrawerLayout.Widget;
using teltaRo.Android.Views.Common;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.Home;
using Firebase.Installations;
using Firebase.Messaging;
using Android.OS;
using Android.Gms.Tasks;
using Firebase;
using Newtonsoft.Json;
using teltaRo.Core.Common.Core;
using teltaRo.Core.Core.ExceptionHandling;
using AndroidX.Fragment.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using teltaRo.Android.Views.Home.Fragments;
using Google.Android.Material.BottomNavigation;
using Google.Android.Material.Navigation;
using MvvmCross.ViewModels;
using teltaRo.Core.ViewModels;
using Xamarin.Essentials;
using Android.Content;
using AndroidX.Core.Content;
using Android;
using AndroidX.Core.App;
using MvvmCross.WeakSubscription;

namespace teltaRo.Android.Views.Home
{
    [Activity(Label = "")]
    public class MainView : BaseActivity<MainViewModel>, IOnSuccessListener
    {
        /// <summary>
        /// Drawer content fragment, looked up by id in CreateUi; it stays null if the layout has no
        /// such fragment.
        /// </summary>
        private NavigationListFragment _navigationListFragment;
        private DrawerLayout _drawer;
        /// <summary>
        /// Created only when the layout contains a drawer, so it is null otherwise.
        /// </summary>
        private MyActionBarDrawerToggle _drawerToggle;
        private AndroidX.AppCompat.Widget.Toolbar _toolbar;
        private TextView _toolbarTitle;
        private BottomNavigationView _bottomNavigationView;

        /// <summary>
        /// The four tab fragments are created once in InitializeFragments and reused; each Display
        /// method adds its own fragment on first use and hides whichever of the others are already
        /// added.
        /// </summary>
        private HomeFragment _homeFragment;
        private RequestAppointmentFragment _requestAppointmentFragment;
        private FindDoctorFragment _findDoctorFragment;
        private AccountFragment _accountFragment;

        /// <summary>
        /// Menu id of the tab currently displayed. Only the Display methods set it, and it is used
        /// to re-check that item when access to the appointment or account tab is refused.
        /// </summary>
        private int _selectedNavItemId;

        /// <summary>
        /// Keeps the weak property-changed subscription alive; without a strong reference the
        /// subscription could be collected and stop delivering events.
        /// </summary>
        private MvxNotifyPropertyChangedEventSubscription _token;

        #region Overrides

        protected override void OnCreate(Bundle bundle)
        {
            // SetContentView must run before GetReferences, and GetReferences before CreateUi,
            // because CreateUi dereferences the toolbar, title and bottom navigation views without
            // null checks.
            base.OnCreate(bundle);

            // Initialising Essentials here is what lets OnRequestPermissionsResult hand permission
            // results back to it.
            Xamarin.Essentials.Platform.Init(this, bundle);

            SetContentView(Resource.Layout.MainView);

            GetReferences();
            CreateUi();

            _token = ViewModel.WeakSubscribe(ViewModelPropertyChanged);

            // In Arabic the whole window is mirrored to right-to-left, which also moves the drawer
            // to the right edge (see OnBackPressed).
            if (BaseViewModel.IsArabic)
                Window.DecorView.LayoutDirection = LayoutDirection.Rtl;

            try
            {
                // A failed topic subscription is routed to ExceptionHandler under the
                // connection-error message key, and creation continues.
                FirebaseMessaging.Instance.SubscribeToTopic("General");
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "msgConnectionError", true);
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            // OnResume runs on every return to the activity, but this block runs only while
            // IsFirstTimeLaunch is true and then clears it.
            if (IsFirstTimeLaunch)
            {
                // Passing false asks for the current token without forcing a refresh. The activity
                // itself is the success listener, so the result arrives in OnSuccess.
                FirebaseInstallations.GetInstance(FirebaseApp.Instance).GetToken(false)
                    .AddOnSuccessListener(this);

                ViewModel.LoadCommand.Execute();
                IsFirstTimeLaunch = false;
            }
        }

        private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        #endregion

        #region Members

        /// <summary>
        /// Each lookup returns null if the id is missing from the MainView layout.
        /// </summary>
        private void GetReferences()
        {
            _toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.myToolbar);
            _toolbarTitle = FindViewById<TextView>(Resource.Id.toolbarTitle);
            _bottomNavigationView = FindViewById<BottomNavigationView>(Resource.Id.navigationView);
        }

        /// <summary>
        /// Requires ViewModel to be set already, because the tab titles are read from its
        /// TextSource. Ends with the Home tab displayed.
        /// </summary>
        private void CreateUi()
        {
            #region Status bar translucency

            if (global::Android.OS.Build.VERSION.SdkInt >= global::Android.OS.BuildVersionCodes.Lollipop)
            {
                Window.SetStatusBarColor(Color.Transparent);
                // The flag is assigned rather than combined, so any other system UI flags on the
                // decor view are replaced. Light status bar requests dark icons over the
                // transparent bar.
                StatusBarVisibility flags = (StatusBarVisibility)SystemUiFlags.LightStatusBar;
                Window.DecorView.SystemUiVisibility = flags;
            }


            #endregion

            #region Navigation bar

            var navigationHome = _bottomNavigationView.Menu.FindItem(Resource.Id.navigationHome);
            var navigationAppointment = _bottomNavigationView.Menu.FindItem(Resource.Id.navigationAppointment);
            var navigationFindDoctor = _bottomNavigationView.Menu.FindItem(Resource.Id.navigationFindDoctor);
            var navigationAccount = _bottomNavigationView.Menu.FindItem(Resource.Id.navigationMyAccount);

            // Tab titles are looked up by key in the view model's text source, so they follow the
            // current language.
            navigationHome.SetTitle(ViewModel.TextSource.GetText("msgHome"));
            navigationAppointment.SetTitle(ViewModel.TextSource.GetText("msgAppointments"));
            navigationFindDoctor.SetTitle(ViewModel.TextSource.GetText("msgFindDoctors"));
            navigationAccount.SetTitle(ViewModel.TextSource.GetText("msgAccount"));

            #endregion

            SetSupportActionBar(_toolbar);
            // Matches the title DisplayHomeFragment sets, because Home is the tab shown first.
            _toolbarTitle.Text = BaseViewModel.IsArabic ? "الرئيسية" : "Home";
            _toolbar.InflateMenu(Resource.Menu.homemenu);

            _navigationListFragment = (NavigationListFragment)SupportFragmentManager.FindFragmentById(Resource.Id.navigationViewFragment);
            if (_navigationListFragment != null)
            {
                // The drawer fragment gets a directly constructed view model, not one produced by
                // the MvvmCross loader used for the tab fragments.
                _navigationListFragment.ViewModel = new NavigationListViewModel();            
            }

            _drawer = FindViewById<DrawerLayout>(Resource.Id.drawerLayout);
			if(_drawer != null)
			{
                // A transparent scrim leaves the content behind an open drawer undimmed.
                _drawer.SetScrimColor((int)Color.Transparent);

                _drawerToggle = new MyActionBarDrawerToggle(
                       this,
                       _drawer,
                       _toolbar,
                       Resource.String.drawer_open,
                       Resource.String.drawer_close);
                // Rebuilding the options menu on every close and open keeps the toolbar items in
                // step with the drawer state.
                _drawerToggle.DrawerClosed += (e, s) =>
                {
                    // to activate the options menu in drawer closed
                    InvalidateOptionsMenu();
                };
                _drawerToggle.DrawerOpened += (e, s) =>
                {
                    // to invalidate the options menu
                    InvalidateOptionsMenu();
                };

                _drawer.AddDrawerListener(_drawerToggle);
                // Aligns the toolbar toggle icon with the drawer's current open or closed state.
                _drawerToggle.SyncState();
            }
            
            _bottomNavigationView.ItemSelected += _bottomNavigationView_NavigationItemSelected;

            // Must precede LoadDefaultFragment: every Display method reads IsAdded on all four
            // fragment fields and would throw on a null one.
            InitializeFragments();
            LoadDefaultFragment();
        }

        #endregion

        #region Events Subscription

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions,
            [global::Android.Runtime.GeneratedEnum] Permission[] grantResults)
        {
            // Essentials receives the result first, then the base activity's own handling runs.
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        #endregion


        #region Overrides

        public override void OnBackPressed()
        {
            // Both edges are checked, but only one counts: the right edge in Arabic
            // (right-to-left) and the left edge otherwise. An open drawer is closed and the back
            // press goes no further.
            var left = _drawer.IsDrawerOpen((int)GravityFlags.Left);
            var right = _drawer.IsDrawerOpen((int)GravityFlags.Right);
            if (BaseViewModel.IsArabic ? right : left)
            {
                _drawer.CloseDrawers();
                return;
            }

            // With no drawer open, back asks for confirmation instead of leaving directly.
            global::Android.App.AlertDialog.Builder alert = new global::Android.App.AlertDialog.Builder(this);
            alert.SetTitle(BaseViewModel.IsArabic ? "تؤكد" : "Confirm");
            alert.SetMessage(BaseViewModel.IsArabic ? "هل أنت متأكد أنك تريد الخروج؟" : "Are you sure you want to exit?");
            alert.Create();

            alert.SetPositiveButton(BaseViewModel.IsArabic ? "نعم فعلا" : "Yes", (sender, args) =>
            {
                // Finishes this activity and any below it in the same task, so the app's screens
                // close together.
                FinishAffinity();
                return;
            });

            alert.SetNegativeButton(BaseViewModel.IsArabic ? "لا" : "No", (sender, args) =>
            {
                // Nothing
                return;
            });

            alert.Show();
        }

        #endregion

        #region Events Implementation

        public void OnSuccess(Java.Lang.Object result)
        {
            // The success result is an untyped Java object, so the token is read by invoking its
            // getToken method through Java reflection.
            string token = result.Class.GetMethod("getToken").Invoke(result).ToString();

            // An empty token ends here, and the update command does not run.
            if (string.IsNullOrEmpty(token))
                return;
            ViewModel.UpdateFcmTokenCommand.Execute();
        }

        #endregion 

        #region Navigation Fragments

        private void InitializeFragments()
        {
            _homeFragment = new HomeFragment();
            // Each tab's view model is loaded through the MvvmCross view model loader with no
            // parameters or saved state, then cast to the type its fragment expects.
            _homeFragment.ViewModel = (teltaRo.Core.ViewModels.HomeViewModel)Resolver.CurrentResolver.Resolve<IMvxViewModelLoader>().LoadViewModel(new MvxViewModelRequest(typeof(teltaRo.Core.ViewModels.HomeViewModel)), null, null);
            _requestAppointmentFragment = new RequestAppointmentFragment();
            _requestAppointmentFragment.ViewModel = (RequestAppointmentViewModel)Resolver.CurrentResolver.Resolve<IMvxViewModelLoader>().LoadViewModel(new MvxViewModelRequest(typeof(RequestAppointmentViewModel)), null, null);
            _findDoctorFragment = new FindDoctorFragment();
            _findDoctorFragment.ViewModel = (FindDoctorViewModel)Resolver.CurrentResolver.Resolve<IMvxViewModelLoader>().LoadViewModel(new MvxViewModelRequest(typeof(FindDoctorViewModel)), null, null);
            _accountFragment = new AccountFragment();
            _accountFragment.ViewModel = (MyAccountViewModel)Resolver.CurrentResolver.Resolve<IMvxViewModelLoader>().LoadViewModel(new MvxViewModelRequest(typeof(MyAccountViewModel)), null, null);
        }

        /// <summary>
        /// Home and Find Doctor switch immediately. Appointments and Account first await an access
        /// check from the view model. When the check fails, the previously displayed tab is
        /// re-checked so the bar matches the visible fragment. Example: on Find Doctor, tapping
        /// Account while RequestAccount returns false re-checks the Find Doctor item, and that
        /// fragment stays shown.
        /// </summary>
        private async void _bottomNavigationView_NavigationItemSelected(object sender, NavigationBarView.ItemSelectedEventArgs e)
        {
            switch (e.Item.ItemId)
            {
                case Resource.Id.navigationHome:
                    {
                        DisplayHomeFragment();
                    }
                    break;
                case Resource.Id.navigationAppointment:
                    {
                        // Awaited, so the tab switch happens only after the check completes.
                        // Because the handler is async void, an exception here is not returned to
                        // the caller.
                        var correctAccess = await ViewModel.RequestAppointment();
                        if (correctAccess)
                        {
                            DisplayAppointmentFragment();
                        }
                        else
                        {
                            // Reverts the highlight that the tap moved to the refused tab.
                            _bottomNavigationView.Menu.FindItem(_selectedNavItemId).SetChecked(true);
                        }
                        break;
                    }
                case Resource.Id.navigationFindDoctor:
                    {
                        DisplayFindDoctorFragment();
                    }
                    break;
                case Resource.Id.navigationMyAccount:
                    {
                        var correctAccess = await ViewModel.RequestAccount();
                        if (correctAccess)
                        {
                            DisplayAccountFragment();
                        }
                        else
                        {
                            _bottomNavigationView.Menu.FindItem(_selectedNavItemId).SetChecked(true);
                        }
                        break;
                    }

            }
        }

        /// <summary>
        /// Home is the first tab shown when the screen is built.
        /// </summary>
        private void LoadDefaultFragment()
        {
            DisplayHomeFragment();
        }

        /// <summary>
        /// One transaction shows Home, or adds it with tag "home" the first time, and hides each
        /// other fragment that is already added. Fragments never added are skipped.
        /// </summary>
        private void DisplayHomeFragment()
        {
            _bottomNavigationView.Menu.FindItem(Resource.Id.navigationHome).SetChecked(true);
            _selectedNavItemId = Resource.Id.navigationHome;
            _toolbarTitle.Text = BaseViewModel.IsArabic ? "الرئيسية" : "Home";
            var transaction = SupportFragmentManager.BeginTransaction();
            if (_homeFragment.IsAdded)
            {
                transaction.Show(_homeFragment);
            }
            else
            {
                transaction.Add(Resource.Id.fragmentPlaceholder, _homeFragment, "home");
            }
            if (_requestAppointmentFragment.IsAdded)
            {
                transaction.Hide(_requestAppointmentFragment);
            }
            if (_findDoctorFragment.IsAdded)
            {
                transaction.Hide(_findDoctorFragment);
            }
            if (_accountFragment.IsAdded)
            {
                transaction.Hide(_accountFragment);
            }
            // Commit schedules the transaction, so the fragment swap is applied after this method
            // returns, not within it.
            transaction.Commit();
        }

        /// <summary>
        /// Same pattern as DisplayHomeFragment for the appointments tab, tagged "appointment"; it
        /// is reached only after RequestAppointment succeeds.
        /// </summary>
        private void DisplayAppointmentFragment()
        {
            _bottomNavigationView.Menu.FindItem(Resource.Id.navigationAppointment).SetChecked(true);
            _selectedNavItemId = Resource.Id.navigationAppointment;
            _toolbarTitle.Text = BaseViewModel.IsArabic ? "طلب موعد" : "Online Appointment";
            var transaction = SupportFragmentManager.BeginTransaction();
            if (_requestAppointmentFragment.IsAdded)
            {
                transaction.Show(_requestAppointmentFragment);
            }
            else
            {
                transaction.Add(Resource.Id.fragmentPlaceholder, _requestAppointmentFragment, "appointment");
            }
            if (_homeFragment.IsAdded)
            {
                transaction.Hide(_homeFragment);
            }
            if (_findDoctorFragment.IsAdded)
            {
                transaction.Hide(_findDoctorFragment);
            }
            if (_accountFragment.IsAdded)
            {
                transaction.Hide(_accountFragment);
            }
            transaction.Commit();
        }

        /// <summary>
        /// Same pattern for the doctors tab, tagged "findDoctor".
        /// </summary>
        private void DisplayFindDoctorFragment()
        {
            _bottomNavigationView.Menu.FindItem(Resource.Id.navigationFindDoctor).SetChecked(true);
            _selectedNavItemId = Resource.Id.navigationFindDoctor;
            _toolbarTitle.Text = BaseViewModel.IsArabic ? "الطبيب" : "Doctors";
            var transaction = SupportFragmentManager.BeginTransaction();
            if (_findDoctorFragment.IsAdded)
            {
                transaction.Show(_findDoctorFragment);
            }
            else
            {
                transaction.Add(Resource.Id.fragmentPlaceholder, _findDoctorFragment, "findDoctor");
            }
            if (_homeFragment.IsAdded)
            {
                transaction.Hide(_homeFragment);
            }
            if (_requestAppointmentFragment.IsAdded)
            {
                transaction.Hide(_requestAppointmentFragment);
            }
            if (_accountFragment.IsAdded)
            {
                transaction.Hide(_accountFragment);
            }
            transaction.Commit();
        }

        /// <summary>
        /// Same pattern for the account tab, tagged "Account"; it is reached only after
        /// RequestAccount succeeds. Setting the title before the checked item has no effect on the
        /// outcome.
        /// </summary>
        private void DisplayAccountFragment()
        {
            _toolbarTitle.Text = BaseViewModel.IsArabic ? "الحساب" : "Account";
            _bottomNavigationView.Menu.FindItem(Resource.Id.navigationMyAccount).SetChecked(true);
            _selectedNavItemId = Resource.Id.navigationMyAccount;
            var transaction = SupportFragmentManager.BeginTransaction();
            if (_accountFragment.IsAdded)
            {
                transaction.Show(_accountFragment);
            }
            else
            {
                transaction.Add(Resource.Id.fragmentPlaceholder, _accountFragment, "Account");
            }
            if (_homeFragment.IsAdded)
            {
                transaction.Hide(_homeFragment);
            }
            if (_requestAppointmentFragment.IsAdded)
            {
                transaction.Hide(_requestAppointmentFragment);
            }
            if (_findDoctorFragment.IsAdded)
            {
                transaction.Hide(_findDoctorFragment);
            }
            transaction.Commit();
        }

        #endregion
    }
}
