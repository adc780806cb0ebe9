/*
 * Shows either the terms and conditions page or the privacy policy page in a WebView, chosen by
 * the view model's TermsCondition flag, with a matching toolbar title. The page is an HTML file
 * bundled in the app's assets. Toolbar up navigation and the back button both run the view model's
 * BackCommand.
 */
using Android.Annotation;
using Android.App;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using MvvmCross.WeakSubscription;
using teltaRo.Android.Views.Common;
using teltaRo.Core.ViewModels.Settings;
using AppCompatToolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace teltaRo.Android.Views.Settings
{
    [Activity(Label = "")]
    public class TermsConditionView : BaseActivity<TermsConditionViewModel>
    {
        AppCompatToolbar _toolbar;
        private TextView _toolbarTitle;
        private WebView _webview;

        MvxNotifyPropertyChangedEventSubscription token;
        #region Event Handles

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.ActivityTermsNCondition);
            // GetRefs runs after SetContentView so the lookups find the inflated views, and before
            // SetUpToolbar and the title assignment, which use them.
            GetRefs();
            SetUpToolbar();   
            
            if (ViewModel.TermsCondition)
            {
                _toolbarTitle.Text = "Terms and Condition";
                _webview.LoadUrl("file:///android_asset/terms_and_conditions.html");
            }
            else
            {
                _toolbarTitle.Text = "Privacy Policy";
                _webview.LoadUrl("file:///android_asset/privacy_policy.html");
            }

        }

        private void GetRefs()
        {
            _toolbar = FindViewById<AppCompatToolbar>(Resource.Id.toolbar);
            _toolbarTitle = FindViewById<TextView>(Resource.Id.toolbar_title);
            _webview = FindViewById<WebView>(Resource.Id.webview);
        }

        #region UI Logic

        private void SetUpToolbar()
        {
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
        }

        #endregion

        #endregion

        public override bool OnSupportNavigateUp()
        {
            // Up navigation is routed through OnBackPressed, so both paths share the view model's
            // back handling.
            OnBackPressed();
           
            return base.OnSupportNavigateUp();
        }

        public override  void OnBackPressed()
        {
            // The command receives null as its parameter, and the base back behaviour is not
            // invoked.
            ViewModel.BackCommand.Execute(null);
        }

        
    }
}
