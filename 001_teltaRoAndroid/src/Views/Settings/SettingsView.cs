/*
 * Shows the settings screen. OnCreate inflates ActivitySettings, looks up the toolbar, its title
 * and the language field, then installs the toolbar as the action bar with an up arrow and sets
 * the texts. Both the up arrow and the system back button end in the view model's BackCommand, so
 * the view model decides how the screen is left.
 */
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Binding.BindingContext;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.Settings;
using Org.Json;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using MvvmCross;
using teltaRo.Android.Views.Common;
using Google.Android.Material.TextField;
using AppCompatToolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace teltaRo.Android.Views.Settings
{
    [Activity(Label = "")]
    public class SettingsView : BaseActivity<SettingsViewModel>
    {
        private TextView _toolbarTitle;
        private TextView _txtTermsCondition;
        private TextView _txtPrivacy;

        private MvxSpinner _spnLanguage;

        private AppCompatToolbar _toolbar;
        private TextInputLayout _lblLanguage;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The layout must be set before GetReferences, because FindViewById searches only the
            // inflated view tree and would otherwise return null.
            SetContentView(Resource.Layout.ActivitySettings);

            GetReferences();
            // CreateUi reads _toolbar, _toolbarTitle and _lblLanguage, so it must run after
            // GetReferences.
            CreateUi();
        }

        private void CreateUi()
        {
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);

            // The status bar colour is changed only on API 21 and later. The LightStatusBar flag
            // asks for dark status bar icons over the transparent bar.
            if (global::Android.OS.Build.VERSION.SdkInt >= global::Android.OS.BuildVersionCodes.Lollipop)
            {
                Window.SetStatusBarColor(Color.Transparent);
                var statusBarFlags = (StatusBarVisibility)SystemUiFlags.LightStatusBar;
                Window.DecorView.SystemUiVisibility = statusBarFlags;
            }

            // The title language follows the shared BaseViewModel.IsArabic flag; the hint stays in
            // English either way.
            _toolbarTitle.Text = BaseViewModel.IsArabic ? "الإعدادات" : "Settings";
            _lblLanguage.Hint = "App Language:";
        }

        public override bool OnSupportNavigateUp()
        {
            OnBackPressed();
            return base.OnSupportNavigateUp();
        }

        /// <summary>
        /// base.OnBackPressed is not called, so the activity does not finish itself here.
        /// </summary>
        public override void OnBackPressed()
        {
            ViewModel.BackCommand.Execute();
        }

        private void GetReferences()
        {
            _toolbar = FindViewById<AppCompatToolbar>(Resource.Id.toolbar);
            _toolbarTitle = FindViewById<TextView>(Resource.Id.toolbar_title);
            _lblLanguage = FindViewById<TextInputLayout>(Resource.Id.lblLanguage);
        }
    }
}
