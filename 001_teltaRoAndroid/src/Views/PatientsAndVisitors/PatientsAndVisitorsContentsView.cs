/*
 * Activity that shows the contents of the view model's current heading under a toolbar. OnCreate
 * inflates the layout and caches its views, and switches the window to right-to-left for Arabic.
 * It then sets the title, headers and carousel height before adding one generated view per content
 * item to the main layout. When the view model's Parent is "Suites", image items are left out of
 * that list and ViewModel.Images fill a carousel instead; otherwise the carousel is hidden. Both
 * the toolbar arrow and the back key run the view model's BackCommand.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidHUD;
using AndroidX.AppCompat.Widget;
using CarouselView;
using teltaRo.Android.Views.Common;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.PatientsAndVisitors;

namespace teltaRo.Android.Views.PatientsAndVisitors
{
    [global::Android.App.Activity(Label = "")]
    public class PatientsAndVisitorsContentsView : BaseActivity<PatientAndVisitorsContentsViewModel>
    {
        private LinearLayout _llMain;
        private LinearLayout _llCarousel;
        private TextView _toolbarTitle;
        private TextView _txtHeader1;
        private TextView _txtHeader2;
        private AndroidX.AppCompat.Widget.Toolbar _toolbar;
        private CarouselView.CarouselView _cvSuites;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.View_PatientsAndVisitorsContents);

            // Must run before CreatUi, which uses every cached view field.
            GetReferences();

            // Set on the decor view, so views added later by BuidContentUi are also laid out
            // right-to-left.
            if (BaseViewModel.IsArabic)
            {
                Window.DecorView.LayoutDirection = global::Android.Views.LayoutDirection.Rtl;
            }

            CreatUi();
        }

        private void GetReferences()
        {
            _llMain = FindViewById<LinearLayout>(Resource.Id.ll_main);
            _llCarousel = FindViewById<LinearLayout>(Resource.Id.ll_carousel);
            _toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            _toolbarTitle = FindViewById<TextView>(Resource.Id.toolbar_title);
            _txtHeader1 = FindViewById<TextView>(Resource.Id.txt_header_1);
            _txtHeader2 = FindViewById<TextView>(Resource.Id.txt_header_2);
            _cvSuites = FindViewById<CarouselView.CarouselView>(Resource.Id.cv_suites);
        }

        private void CreatUi()
        {
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
            _toolbarTitle.Text = BaseViewModel.IsArabic ? "المرضى والغرف" : "Rooms & Suites";

            var displayMetrics = this.Resources.DisplayMetrics;

            var width = displayMetrics.WidthPixels;
            // Height follows screen width, e.g. 1080 px wide gives (int)(820.8) = 820 px.
            var targetHeight = (int)(width * 0.76f);

            _cvSuites.LayoutParameters.Height = targetHeight;



            _txtHeader1.Text = BaseViewModel.IsArabic ? ViewModel.CurrentHeading.NameAr : ViewModel.CurrentHeading.NameEn;
            _txtHeader2.Text = BaseViewModel.IsArabic ? ViewModel.CurrentHeading.NameAr : ViewModel.CurrentHeading.NameEn;

            BuidContentUi();
        }

        private void BuidContentUi()
        {
            // Only the "Suites" parent splits images out; a null or empty Parent takes the else
            // branch.
            if (!string.IsNullOrEmpty(ViewModel.Parent) && ViewModel.Parent == "Suites")
            {
                foreach (var content in ViewModel.CurrentHeading.Contents)
                {
                    // Image items are skipped here because this branch shows ViewModel.Images in
                    // the carousel instead.
                    if (content.Type != Core.CommonBusiness.Contract.Dto.ContentType.Image)
                    {
                        _llMain.AddView(ViewHelper.CreateContent(this, content));
                    }
                }

                if (ViewModel.Images.Count > 0)
                {
                    _llCarousel.Visibility = ViewStates.Visible;
                    // The listener gets the same list whose Count becomes the page count, so every
                    // position it is asked for indexes into that list.
                    _cvSuites.SetViewListener(new ImagesCarouselViewListener(_cvSuites, ViewModel.Images));
                    _cvSuites.SetPageCount(ViewModel.Images.Count);
                    // Stops automatic page cycling, so pages change only when the user swipes.
                    _cvSuites.StopCarousel();
                }
                else
                {
                    _llCarousel.Visibility = ViewStates.Gone;
                }
            }
            else
            {
                foreach (var content in ViewModel.CurrentHeading.Contents)
                {
                    _llMain.AddView(ViewHelper.CreateContent(this, content));
                }
                // Outside "Suites", image items stay in the list and the carousel is not used.
                _llCarousel.Visibility = ViewStates.Gone;
            }
        }

        public override bool OnSupportNavigateUp()
        {
            // Routes the toolbar up arrow through the same BackCommand path as the back key.
            OnBackPressed();
            return base.OnSupportNavigateUp();
        }

        public override void OnBackPressed()
        {
            // The base is not called, so leaving this screen depends on what BackCommand does.
            ViewModel.BackCommand.Execute();
        }
    }
}
