/*
 * Activity for the About Us introduction. It fills two titled sections from the view model's
 * Heading1 and Heading2, choosing English or Arabic names by language, and adds each section's
 * non-image content through ViewHelper.CreateContent. It also loads the first image URL into a
 * banner sized from the screen width. Views are looked up before CreateUi, which makes the toolbar
 * the action bar before configuring it, and back and up both go through BackCommand.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;
using AndroidX.AppCompat.Widget;
using Android.Views;
using Android.Widget;
using teltaRo.Android.Views.Common;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.ViewModels.AboutUs;
using teltaRo.Core.ViewModels.Common;
using FFImageLoading;
using FFImageLoading.Transformations;
using teltaRo.Android.Utilities;
using FFImageLoading.Cache;
using FFImageLoading.Views;
using FFImageLoading.Work;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace teltaRo.Android.Views.AboutUs
{
    [Activity(Label = "")]
    public class AboutUsIntroductionView : BaseActivity<AboutUsIntroductionViewModel>
    {
        #region Variables

        LinearLayout _contentLayout1, _contentLayout2;
        Toolbar _toolbar;
        TextView _toolbarTitle, _txtTitle1, _txtTitle2;
        ImageView _ivContent2;

        #endregion


        #region Override Methods

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.content_about_us_introduction);
            // Setting the direction on the decor view flips the child layouts to right-to-left for
            // Arabic.
            if (BaseViewModel.IsArabic)
                Window.DecorView.LayoutDirection = LayoutDirection.Rtl;
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                Window.SetStatusBarColor(global::Android.Graphics.Color.ParseColor("#00000000"));
                var uiOptions = (StatusBarVisibility)SystemUiFlags.LightStatusBar;
                Window.DecorView.SystemUiVisibility = uiOptions;
            }

            FindViews();
            CreateUi();
        }


        #endregion

        #region Methods

        private void CreateUi()
        {
            SetSupportActionBar(_toolbar);


            _toolbarTitle.Text = ViewModel.TextSource.GetText("msgAboutUs");


            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);

            int displayWidth = Resources.DisplayMetrics.WidthPixels;
            int height = (int)(displayWidth * 0.60f);
            // Banner height is 60% of the screen width; e.g. 1080 px gives 648 px.
            _ivContent2.LayoutParameters.Height = height;

            BuildContentUi();
        }

        private void BuildContentUi()
        {
            // Heading1 and Heading2 must already be set on the view model when OnCreate runs,
            // since they are read here without checks.
            _txtTitle1.Text = !BaseViewModel.IsArabic ? ViewModel.Heading1.NameEn : ViewModel.Heading1.NameAr;
            _txtTitle2.Text = !BaseViewModel.IsArabic ? ViewModel.Heading2.NameEn : ViewModel.Heading2.NameAr;

            foreach (ContentDto content in ViewModel.Heading1.Contents)
            {
                // Image entries are skipped in the text sections; the picture shown comes from
                // Images instead.
                if (content.Type != ContentType.Image)
                    _contentLayout1.AddView(ViewHelper.CreateContent(this, content));
            }

            // Only the first URL is used; with an empty list, this is null.
            var url = ViewModel.Images.FirstOrDefault();
            // Shows a bundled placeholder while loading and an error image on failure, retrying up
            // to three times with 200 ms between tries.
            ImageService.Instance.LoadUrl(url)
                                        .LoadingPlaceholder("ic_placeholder.jpg", ImageSource.CompiledResource)
                                        .ErrorPlaceholder("ic_error.png", ImageSource.CompiledResource)
                                        .Retry(3, 200)
                                        .Into(_ivContent2);



            // AddView appends and the layouts are not cleared first, so this method runs once per
            // activity instance from OnCreate.
            foreach (ContentDto content in ViewModel.Heading2.Contents)
            {
                if (content.Type != ContentType.Image)
                    _contentLayout2.AddView(ViewHelper.CreateContent(this, content));
            }
        }

        void FindViews()
        {
            _contentLayout1 = FindViewById<LinearLayout>(Resource.Id.contentLayout1);
            _contentLayout2 = FindViewById<LinearLayout>(Resource.Id.contentLayout2);
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            _toolbarTitle = FindViewById<TextView>(Resource.Id.toolbarTitle);
            _txtTitle1 = FindViewById<TextView>(Resource.Id.txtTitle1);
            _txtTitle2 = FindViewById<TextView>(Resource.Id.txtTitle2);
            _ivContent2 = FindViewById<ImageView>(Resource.Id.ivContent2);
        }

        public override bool OnSupportNavigateUp()
        {
            OnBackPressed();
            return base.OnSupportNavigateUp();
        }

        public override void OnBackPressed()
        {
            // base.OnBackPressed is not called; leaving the screen is up to BackCommand.
            ViewModel.BackCommand.Execute(null);

        }

        #endregion
    }
}
