/*
 * Activity for the CSR section of About Us. It inflates the layout, applies right-to-left
 * direction for Arabic and makes the status bar transparent with light-bar flags. It then looks up
 * its views and builds the toolbar, an image carousel sized from the screen width, and a vertical
 * recycler list backed by AboutUsCSRAdapter. Back and up navigation both run the view model's
 * BackCommand.
 */
using System;
using System.ComponentModel;
using Android.App;
using Android.Content.PM;
using Android.OS;
using AndroidX.AppCompat.Widget;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using CarouselView;
using MvvmCross.Binding.BindingContext;
using teltaRo.Android.Views.Common;
using teltaRo.Android.Views.PatientsAndVisitors;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.ViewModels.AboutUs;
using teltaRo.Core.ViewModels.Common;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace teltaRo.Android.Views.AboutUs
{
    [Activity(Label = "")]
    public class AboutUsCSRView : BaseActivity<AboutUsCSRViewModel>
    {
        #region Variables

        LinearLayout _contentLayout;
        LinearLayout _llCarousel;
        Toolbar _toolbar;
        TextView _toolbarTitle;

        MvxRecyclerView _rvContents;

        CarouselView.CarouselView _cvdata;

        #endregion


        #region Override Methods

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The layout must be set before FindViews, whose lookups would otherwise return null.
            SetContentView(Resource.Layout.content_about_us_csr_layout);

            if (BaseViewModel.IsArabic)
                Window.DecorView.LayoutDirection = LayoutDirection.Rtl;

            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                Window.SetStatusBarColor(global::Android.Graphics.Color.ParseColor("#00000000"));
                // Assigning SystemUiVisibility replaces all earlier visibility flags rather than
                // adding to them.
                var uiOptions = (StatusBarVisibility)SystemUiFlags.LightStatusBar;
                Window.DecorView.SystemUiVisibility = uiOptions;
            }

            if (BaseViewModel.IsArabic)
                Window.DecorView.LayoutDirection = LayoutDirection.Rtl;

            // Views must be found before CreateUi, which reads every field FindViews sets.
            FindViews();
            CreateUi();
        }
        #endregion
        #region Methods

        private void CreateUi()
        {
            // The toolbar has to become the support action bar before SupportActionBar is used
            // below.
            SetSupportActionBar(_toolbar);


            _toolbarTitle.Text = ViewModel.TextSource.GetText("msgAboutUs");


            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);

            int displayWidth = Resources.DisplayMetrics.WidthPixels;
            // Carousel height is half the screen width; e.g. 1080 px wide gives 540 px.
            int height = (int)(displayWidth * 0.50f);
            _cvdata.LayoutParameters.Height = height;

            BuildContentUi();
        }

        private void BuildContentUi()
        {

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


            if (_rvContents != null)
            {
                _rvContents.HasFixedSize = true;



                LinearLayoutManager manager = new LinearLayoutManager(this, LinearLayoutManager.Vertical, false);
                _rvContents.SetLayoutManager(manager);
                _rvContents.SetItemAnimator(new DefaultItemAnimator());
                // The adapter gets the activity's binding context and view model, so rows bind
                // against the same data as the screen.
                _rvContents.Adapter = new AboutUsCSRAdapter(this.BindingContext, this.ViewModel, this);

            }
        }

        void FindViews()
        {
            _llCarousel = FindViewById<LinearLayout>(Resource.Id.llCarousel);
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            _toolbarTitle = FindViewById<TextView>(Resource.Id.toolbarTitle);


            _rvContents = FindViewById<MvxRecyclerView>(Resource.Id.rvContents);
            _cvdata = FindViewById<CarouselView.CarouselView>(Resource.Id.cvData);
        }

        private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the Contents property triggers a full list refresh; all other property changes
            // are ignored.
            if (e.PropertyName == "Contents")
            {
                (_rvContents.Adapter as AboutUsCSRAdapter).NotifyDataSetChanged();

            }
           
        }

        public override bool OnSupportNavigateUp()
        {
            // The up arrow goes through OnBackPressed, so both paths run BackCommand.
            OnBackPressed();
            return base.OnSupportNavigateUp();
        }

        public override void OnBackPressed()
        {
            // base.OnBackPressed is not called, so leaving the screen depends entirely on what
            // BackCommand does.
            ViewModel.BackCommand.Execute(null);

        }
        #endregion
    }
}
