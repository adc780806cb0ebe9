/*
 * Event details screen that shows the view model's images in a carousel that does not change pages
 * on its own. Tapping the carousel runs the full-screen command with the image on show.
 */
using Android.App;
using Android.OS;
using teltaRo.Android.Views.Common;
using teltaRo.Android.Views.PatientsAndVisitors;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.Media;

namespace teltaRo.Android.Views.Media
{
    [Activity(Label = "")]
    public class EventDetailsView : ToolbarActivity<EventDetailsViewModel>
    {
        private CarouselView.CarouselView _cvData;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.EventDetailsView, !BaseViewModel.IsArabic ? "Events" : "الفعاليات");
            GetReferences();
            CreateUi();
        }

        private void CreateUi()
        {
            _cvData.SetViewListener(new ImagesCarouselViewListener(_cvData, ViewModel.Images));
            // The page count comes from the same Images list the listener reads, so each page
            // matches one image.
            _cvData.SetPageCount(ViewModel.Images.Count);
            // Stops automatic page changes.
            _cvData.StopCarousel();
            // CurrentItem is read at tap time. For example, on the third page the command gets
            // Images[2].
            _cvData.Click += (sender, e) => ViewModel.FullScreenCommand.Execute(ViewModel.Images[_cvData.CurrentItem]);
        }

        private void GetReferences()
        {
            _cvData = FindViewById<CarouselView.CarouselView>(Resource.Id.cvData);
        }
    }
}
