/*
 * List screen for achievements that reuses the settings layout and its list view. It gives the
 * list a CustomListAdapter over the activity's binding context and asks the view model to load
 * data on the first resume only. Back and up both run BackCommand.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using AndroidX.AppCompat.Widget;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using teltaRo.Android.Views.Common;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.ViewModels.Achievements;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using teltaRo.Core.ViewModels.Common;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace teltaRo.Android.Views.Achievements
{
    [Activity(Label = "")]
    public class AchievementListView : BaseActivity<AchievementsListViewModel>
    {
        #region Variables

        private MvxListView _lstAchievement;

        Toolbar _toolbar;
        TextView _toolbarTitle;

        #endregion
        #region Override Methods

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Direction is set before the layout is inflated here, so the content is laid out
            // right-to-left from the start.
            if (BaseViewModel.IsArabic)
                Window.DecorView.LayoutDirection = LayoutDirection.Rtl;
            SetContentView(Resource.Layout.layout_settings);

            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                Window.SetStatusBarColor(global::Android.Graphics.Color.ParseColor("#00000000"));
                var uiOptions = (StatusBarVisibility)SystemUiFlags.LightStatusBar;
                Window.DecorView.SystemUiVisibility = uiOptions;
            }
            GetReferences();
            CreateUi();
            
        }

        #endregion
        #region Methods


        private void CreateUi()
        {
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);

            // The title text is fixed per language instead of being read from the view model's
            // text source.
            _toolbarTitle.Text = !BaseViewModel.IsArabic ? "Achievements" : "الإنجازات";

            _lstAchievement.Adapter = new CustomListAdapter(this, BindingContext);
        }

        void GetReferences()
        {
            // The list id comes from the shared settings layout set in OnCreate.
            _lstAchievement = FindViewById<MvxListView>(Resource.Id.lstSetting);

            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            _toolbarTitle = FindViewById<TextView>(Resource.Id.toolbarTitle);
        }
        #endregion

        /// <summary>
        /// This is a per-instance flag, so a recreated activity, e.g. after rotation, starts with
        /// it true again and loads again.
        /// </summary>
        private bool _isFirstLoad = true;
        protected override void OnResume()
        {
            base.OnResume();
            // Loading runs on the first resume only, so returning to this screen from another one
            // does not refetch the list.
            if (_isFirstLoad)
            {
                ViewModel.LoadCommand.Execute(null);
                _isFirstLoad = false;
            }
        }


        public override bool OnSupportNavigateUp()
        {
            OnBackPressed();
            // The up arrow goes through OnBackPressed, so both paths run BackCommand.
            return base.OnSupportNavigateUp();
        }

        public override void OnBackPressed()
        {
            ViewModel.BackCommand.Execute(null);
        }
    }
}
