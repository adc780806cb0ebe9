using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using teltaRo.Android.Views.Common;
using teltaRo.Android.Views.PatientsAndVisitors;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.Media;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace teltaRo.Android.Views.Media
{
    [Activity(Label = "")]
    public class EventDetailsView : BaseActivity<EventDetailsViewModel>
    {
        private Toolbar _toolbar;
        private TextView _toolbarTitle;
        private CarouselView.CarouselView _cvData;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (BaseViewModel.IsArabic)
                Window.DecorView.LayoutDirection = LayoutDirection.Rtl;
            SetContentView(Resource.Layout.EventDetailsView);
            GetReferences();
            CreateUi();
        }

        private void CreateUi()
        {
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
            _toolbarTitle.Text = !BaseViewModel.IsArabic ? "Events" : "الفعاليات";

            _cvData.SetViewListener(new ImagesCarouselViewListener(_cvData, ViewModel.Images));
            _cvData.SetPageCount(ViewModel.Images.Count);
            _cvData.StopCarousel();
            _cvData.Click += (sender, e) => ViewModel.FullScreenCommand.Execute(ViewModel.Images[_cvData.CurrentItem]);
        }

        private void GetReferences()
        {
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            _toolbarTitle = FindViewById<TextView>(Resource.Id.toolbar_title);
            _cvData = FindViewById<CarouselView.CarouselView>(Resource.Id.cvData);
        }

        public override bool OnSupportNavigateUp()
        {
            OnBackPressed();
            return base.OnSupportNavigateUp();
        }

        public override void OnBackPressed()
        {
            ViewModel.BackCommand.Execute(null);
        }
    }
}
