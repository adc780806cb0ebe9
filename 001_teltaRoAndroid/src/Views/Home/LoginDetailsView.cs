/*
 * Sets up an account screen with three password fields. It inflates the layout, mirrors it
 * right-to-left for Arabic, makes the status bar transparent, then looks up the views and fills
 * their localized text before configuring the toolbar. Both back and up navigation are handed to
 * the view model's BackCommand.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using AndroidX.AppCompat.Widget;
using Google.Android.Material.BottomNavigation;
using Google.Android.Material.TextField;
using teltaRo.Android.Utilities;
using teltaRo.Android.Views.Common;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.Login;
using MvvmCross;
using MvvmCross.Platforms.Android.Binding.Views;
using Google.Android.Material.Tabs;
using MvvmCross.DroidX.RecyclerView;
using Xamarin.Essentials;
using Android.Graphics;

namespace teltaRo.Android.Views.Home
{
    [Activity(Label = "")]
    public class LoginDetailsView : BaseActivity<LoginDetailsViewModel>
    {
        /// <summary>
        /// Wrappers for the password fields; GetReferences sets each one's hint from the view
        /// model's TextSource.
        /// </summary>
        TextInputLayout _lblNewPassword, _lblConfirmPassword, _lblOldPassword;
        private AndroidX.AppCompat.Widget.Toolbar _toolbar;
        private global::Android.Widget.TextView _toolbarTitle, _lblGender;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LoginDetailsView);
            if (BaseViewModel.IsArabic)
            {
                Window.DecorView.LayoutDirection = global::Android.Views.LayoutDirection.Rtl;
            }
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                Window.SetStatusBarColor(Color.Transparent);
                var flags = global::Android.Views.StatusBarVisibility.LightStatusBar;
                // Assigning SystemUiVisibility replaces every UI flag already set with the single
                // light-status-bar flag, rather than adding to them.
                this.Window.DecorView.SystemUiVisibility = flags;
            }
            // Order matters: GetReferences fills _toolbar and _toolbarTitle, and CreateUi then
            // uses both.
            GetReferences();
            CreateUi();
        }
        private void CreateUi()
        { 
            if (BaseViewModel.IsArabic)
            {
                Window.DecorView.LayoutDirection = global::Android.Views.LayoutDirection.Rtl;
            }

            // Installs the layout's toolbar as the action bar, so the up arrow enabled below
            // routes to OnSupportNavigateUp.
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
            _toolbarTitle.Text = ViewModel.TextSource.GetText("msgMyAccount");
        }

        public override bool OnSupportNavigateUp()
        {
            OnBackPressed();
            return base.OnSupportNavigateUp();
        }
        /// <summary>
        /// The base is not called, so this method does not finish the activity; leaving the screen
        /// is up to the view model's BackCommand.
        /// </summary>
        public override void OnBackPressed()
        {
            ViewModel.BackCommand.Execute(null);
        }
        private void GetReferences()
        {
            _toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            _toolbarTitle = FindViewById<global::Android.Widget.TextView>(Resource.Id.toolbarTitle);
            _lblOldPassword = FindViewById<Google.Android.Material.TextField.TextInputLayout>(Resource.Id.input_Layout_OldPassword);
            _lblOldPassword.Hint = ViewModel.TextSource.GetText("msgOldPassword");
            _lblNewPassword = FindViewById<Google.Android.Material.TextField.TextInputLayout>(Resource.Id.input_Layout_NewPassword);
            _lblNewPassword.Hint = ViewModel.TextSource.GetText("msgNewPassword");
            _lblConfirmPassword = FindViewById<Google.Android.Material.TextField.TextInputLayout>(Resource.Id.input_Layout_ConfirmPassword);
            _lblConfirmPassword.Hint = ViewModel.TextSource.GetText("msgConfirmPassword");
        }
    }
}
