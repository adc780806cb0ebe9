/*
 * Hosts the find-doctor list as a fragment inside a frame container, taking the fragment's view
 * model from the container view model. OnCreate sets the static IsInitialized flag, reads the
 * intent extras, then sets up the toolbar and shows the fragment. When the activity receives a new
 * intent that carries an ObjectId and a current user exists, the fragment is rebuilt with a fresh
 * view model and shown again. The shouldNavigateBackToMainView extra is copied to the view model
 * from every intent that has it.
 */
using System;
using System.ComponentModel;

using Android.OS;

using Android.Content;
using Android.Runtime;
using Android.Webkit;
using System.Net.NetworkInformation;
using Android.Speech;
using Android.App;
using Android.Views;

using MvvmCross.WeakSubscription;
using MvvmCross.Binding.BindingContext;

using teltaRo.Core.ViewModels.Common;
using teltaRo.Android.Views.Common;
using teltaRo.Core;
using teltaRo.Core.ViewModels.Home;
using AndroidX.Fragment.App;
using teltaRo.Android.Views.Home.Fragments;
using MvvmCross.Plugin.Messenger;
using AndroidX.AppCompat.Widget;
using Android.Widget;
using AndroidX.AppCompat.App;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
using FragmentTransaction = AndroidX.Fragment.App.FragmentTransaction;

namespace teltaRo.Android.Views.Home
{
    [Activity(Label = "")]
    public class FindDoctorContainerView : BaseActivity<FindDoctorContainerViewModel>
    {
        private FrameLayout _fragmentContainer;
        FindDoctorFragment _findDoctorFragment;
        private IMenu _menu;
        /// <summary>
        /// Static, so it belongs to the process rather than to one instance. It becomes true when
        /// any instance is created and is not reset in this class.
        /// </summary>
        public static bool IsInitialized;
        MvxSubscriptionToken _token;
        private Toolbar _toolbar;
        private TextView _toolbarTitle;

        protected override void OnCreate(Bundle bundle)
        {
            IsInitialized = true;
            base.OnCreate(bundle);
            // Runs before the layout is set. With existingInstance false it only updates the view
            // model flag and never touches views or fragments.
            HandleIntent(Intent);

            SetContentView(Resource.Layout.FragmentChatHistoryContainerView);
            GetRefs();
            InitializeFragment();
            DisplayFindDoctorFragment();

        }
        private void GetRefs()
        {
            _fragmentContainer = FindViewById<FrameLayout>(Resource.Id.fragmentContainer);
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            _toolbarTitle = FindViewById<TextView>(Resource.Id.toolbar_title);
        }
        /// <summary>
        /// Also sets the RTL direction, the toolbar and its title, so it must run after GetRefs has
        /// found those views.
        /// </summary>
        public void InitializeFragment()
        {
            if (BaseViewModel.IsArabic)
                Window.DecorView.LayoutDirection = global::Android.Views.LayoutDirection.Rtl;
            SetSupportActionBar(_toolbar);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
            _toolbarTitle.Text = ViewModel.TextSource.GetText("msgFindDoctors");

            // On the first call the fragment is created only if the container returns a view
            // model. If none is returned, _findDoctorFragment stays null.
            if (_findDoctorFragment == null)
            {
                FindDoctorViewModel findDoctorViewModel = ViewModel.GetFindDoctorViewModel();
                if (findDoctorViewModel != null)
                {
                    _findDoctorFragment = new FindDoctorFragment();
                    _findDoctorFragment.ViewModel = findDoctorViewModel;
                }
            }
            else
            {
                // An attached fragment is removed first so the new instance can take its place. If
                // no view model is returned, the old reference is kept.
                if (_findDoctorFragment.IsAdded)
                {
                    FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
                    transaction.Remove(_findDoctorFragment);
                    transaction.Commit();
                }

                FindDoctorViewModel findDoctorViewModel = ViewModel.GetFindDoctorViewModel();
                if (findDoctorViewModel != null)
                {
                    _findDoctorFragment = new FindDoctorFragment();
                    _findDoctorFragment.ViewModel = findDoctorViewModel;
                }
            }

        }
        private void DisplayFindDoctorFragment()
        {
            // Replace swaps whatever is in the container for the current fragment, so repeated
            // calls do not stack fragments.
            FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
            transaction.Replace(Resource.Id.fragmentContainer, _findDoctorFragment);
            transaction.Commit();
        }

        public override bool OnSupportNavigateUp()
        {
            OnBackPressed();
            return base.OnSupportNavigateUp();
        }

        private void HomeViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            // Passing true is what allows HandleIntent to rebuild and redisplay the fragment for
            // an activity that is already running.
            HandleIntent(intent, true);
        }
        private void HandleIntent(Intent intent, bool existingInstance = false)
        {
            if (intent.Extras != null)
            {


                string objectId = "";
                // Get returns the boxed value, so the cast requires the extra to have been stored
                // as a bool.
                if (intent.Extras.Get("shouldNavigateBackToMainView") != null)
                {
                    ViewModel.ShouldNavigateToMainView = (bool)intent.Extras.Get("shouldNavigateBackToMainView");
                }
                if (intent.Extras.Get("ObjectId") != null)
                {
                    objectId = intent.Extras.Get("ObjectId").ToString();
                }
                
                // Without an ObjectId the intent only updates the navigation flag. For example, an
                // intent holding only shouldNavigateBackToMainView stops here.
                if (string.IsNullOrEmpty(objectId))
                {
                    return;
                }

                // The fragment is rebuilt only when there is a current user and the call comes
                // from OnNewIntent. The ObjectId value acts as a gate and is not passed on.
                if (ViewModel.CurrentUser != null)
                {
                    if (existingInstance)
                    {
                        InitializeFragment();
                        DisplayFindDoctorFragment();
                    }

                }
            }
        }

        public override void OnBackPressed()
        {
            // Does not call base, so leaving the screen is left to BackCommand, and the up arrow
            // reaches it through OnSupportNavigateUp.
            ViewModel.BackCommand.Execute();
        }
    }
}
