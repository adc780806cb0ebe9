/*
 * Hosts the patient records screen: a toolbar with the view model's title, plus lab and radiology
 * report tabs paged by a ViewPager. Both tab fragments are given this activity's
 * PatientRecordsViewModel, so one view model feeds both lists, and each fragment reacts only to
 * its own property. Data is loaded only on the first OnResume. Both back and up navigation run the
 * view model's BackCommand.
 */
using Android.App;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using Com.Syncfusion.Sfbusyindicator.Enums;
using Google.Android.Material.Tabs;
using MvvmCross.Platforms.Android.Views;
using teltaRo.Android.Views.Common;
using teltaRo.Core.ViewModels;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.PatientRecords;

namespace teltaRo.Android.Views.PatientRecords
{
    [Activity(Label = "")]
    public class PatientRecordsView : BaseActivity<PatientRecordsViewModel>
    {
        private ViewPager viewPager;

        private TabAdapter tabAdapter;
        private TabLayout tabLayout;

        #region Referances
        private Toolbar _toolbar;
        private global::Android.Widget.TextView _toolbarTitle;
        private LabReportsFragment _labReportsFragment;
        private RadiologyReportsFragment _radiologyReportsFragment;
        #endregion

        protected override void OnResume()
        {
            base.OnResume();
            // isFirst gates the load so that coming back to this screen from another activity does
            // not run LoadCommand again.
            if (isFirst)
            {
                ViewModel.LoadCommand.Execute(true);
                isFirst = false;
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.activity_patient_records);
            // SetStatusBarColor exists only from Lollipop (API 21) onward, hence the version
            // check.
            if (global::Android.OS.Build.VERSION.SdkInt >= global::Android.OS.BuildVersionCodes.Lollipop)
            {
                this.Window.SetStatusBarColor(global::Android.Graphics.Color.Transparent);
                // Adding LightStatusBar to Visible requests dark status-bar icons over the now
                // transparent bar.
                StatusBarVisibility uiOptions = StatusBarVisibility.Visible | (StatusBarVisibility)SystemUiFlags.LightStatusBar;
                this.Window.DecorView.SystemUiVisibility = uiOptions;
            }
            // The references must be found first, because toolbar and tab setup both use them.
            GetReferences();
            SetupToolbar();
            SetupTabs();
        }

        private void GetReferences()
        {
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            _toolbarTitle = FindViewById<global::Android.Widget.TextView>(Resource.Id.toolbar_title);
            viewPager = FindViewById<ViewPager>(Resource.Id.viewpager);
            tabLayout = FindViewById<TabLayout>(Resource.Id.tabs);
        }

        private void SetupToolbar()
        {
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);

            _toolbarTitle.Text = ViewModel.Title;
        }

        private void SetupTabs()
        {
            _labReportsFragment = new LabReportsFragment();
            // The view model is assigned before the pager creates the fragment's view, so its
            // OnCreateView can subscribe to it.
            _labReportsFragment.ViewModel = ViewModel;
            _radiologyReportsFragment = new RadiologyReportsFragment();
            _radiologyReportsFragment.ViewModel = ViewModel;

            var tabFragments = new System.Collections.Generic.List<AndroidX.Fragment.App.Fragment>() { _labReportsFragment, _radiologyReportsFragment };
            // Titles are kept in the same order as tabFragments: index 0 is lab, index 1 is
            // radiology.
            var tabTexts = new System.Collections.Generic.List<string>()
            {
                BaseViewModel.IsArabic ? "تقارير المختبرات" : "LAB REPORTS",
                BaseViewModel.IsArabic ? "تقارير الأشعة" : "RADIOLOGY REPORTS"
            };

            tabAdapter = new TabAdapter(SupportFragmentManager, tabFragments, tabTexts);
            viewPager.Adapter = tabAdapter;
            // With only two pages, this keeps both fragments alive when switching tabs instead of
            // destroying the one off screen.
            viewPager.OffscreenPageLimit = 2;
            tabLayout.SetupWithViewPager(viewPager);
        }

        public override bool OnSupportNavigateUp()
        {
            // The up arrow is routed through OnBackPressed so it also runs BackCommand; the base
            // result is returned afterwards.
            OnBackPressed();
            return base.OnSupportNavigateUp();
        }

        public override void OnBackPressed()
        {
            // base.OnBackPressed is not called, so leaving the screen depends entirely on what
            // BackCommand does.
            ViewModel.BackCommand.Execute(null);
        }

    }
}
