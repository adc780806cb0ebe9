/*
 * Detail screen for one achievement. After the layout and status-bar setup it finds its views,
 * sets up the toolbar and sizes the image carousel from the screen width. It then fills a header,
 * the current heading's non-image content and, when there are images, the carousel. The view
 * model's CurrentHeading must be set before OnCreate, since BuidContentUi reads it without a
 * check.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using AndroidX.AppCompat.Widget;
using Android.Views;
using Android.Widget;
using CarouselView;
using teltaRo.Android.Views.Common;
using teltaRo.Android.Views.PatientsAndVisitors;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.ViewModels.Achievements;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.PatientsAndVisitors;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace teltaRo.Android.Views.Achievements
{
    [Activity(Label = "")]
    public class AchievementsView : BaseActivity<AchievementsViewModel>
    {
        #region Variables

        LinearLayout _llMain, _llCarousel;
        TextView _toolbarTitle, _txtHeader;
        Toolbar _toolbar;
        CarouselView.CarouselView _cvdata;
        #endregion


        #region Override Methods

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (BaseViewModel.IsArabic)
                Window.DecorView.LayoutDirection = LayoutDirection.Rtl;
            SetContentView(Resource.Layout.layout_achievement);

            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                Window.SetStatusBarColor(global::Android.Graphics.Color.ParseColor("#00000000"));
                var uiOptions = (StatusBarVisibility)SystemUiFlags.LightStatusBar;
                Window.DecorView.SystemUiVisibility = uiOptions;
            }
            // Views must be looked up before CreatUi uses them.
            GetReferences();
            CreatUi();
        }
        #endregion

        #region Methods

        private void CreatUi()
        {
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);

            _toolbarTitle.Text = !BaseViewModel.IsArabic ? "Achievements" : "الإنجازات";


            int displayWidth = Resources.DisplayMetrics.WidthPixels;
            // Carousel height is 51% of the width; e.g. 1080 px gives 550 px after truncating
            // 550.8.
            int height = (int)(displayWidth * 0.51f);
            _cvdata.LayoutParameters.Height = height;

            BuidContentUi();
        }

        public override bool OnSupportNavigateUp()
        {
            OnBackPressed();
            return base.OnSupportNavigateUp();
        }

        public override void OnBackPressed()
        {
            // base.OnBackPressed is not called, so leaving the screen is up to BackCommand.
            ViewModel.BackCommand.Execute(null);

        }

        private void BuidContentUi()
        {
            // Picks the English or Arabic name from the global language flag.
            _txtHeader.Text = !BaseViewModel.IsArabic ? ViewModel.CurrentHeading.NameEn : ViewModel.CurrentHeading.NameAr;

            foreach (ContentDto content in ViewModel.CurrentHeading.Contents)
            {
                // Image entries are not added inline; pictures appear in the carousel from Images.
                if (content.Type != ContentType.Image)
                    _llMain.AddView(ViewHelper.CreateContent(this, content));
            }

            if (ViewModel.Images.Count > 0)
            {
                _llCarousel.Visibility = ViewStates.Visible;
                // Each page is built by the listener from ViewModel.Images, and StopCarousel halts
                // automatic page turning.
                _cvdata.SetViewListener(new ImagesCarouselViewListener(_cvdata, ViewModel.Images));
                _cvdata.SetPageCount(ViewModel.Images.Count);
                _cvdata.StopCarousel();
            }
            else
                _llCarousel.Visibility = ViewStates.Gone;
        }

        void GetReferences()
        {
            _llMain = FindViewById<LinearLayout>(Resource.Id.llMain);
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            _toolbarTitle = FindViewById<TextView>(Resource.Id.toolbarTitle);
            _txtHeader = FindViewById<TextView>(Resource.Id.txtHeader);
            _llCarousel = FindViewById<LinearLayout>(Resource.Id.llCarousel);
            _cvdata = FindViewById<CarouselView.CarouselView>(Resource.Id.cvData);
        }

        #endregion
    }
}
