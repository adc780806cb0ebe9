/*
 * Photo gallery screen with an English or Arabic title. Its load command runs once, on the first
 * resume after creation, and not on later returns.
 */
using Android.App;
using Android.OS;
using teltaRo.Android.Views.Common;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.Media;

namespace teltaRo.Android.Views.Media
{
    [Activity(Label = "")]
    public class PictureGalleryView : ToolbarActivity<PictureGalleryViewModel>
    {
        private bool _isFirstLoad = true;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.PictureGalleryView, !BaseViewModel.IsArabic ? "Photo Gallery" : "معرض الصور");
        }

        protected override void OnResume()
        {
            base.OnResume();
            // By the time base OnResume has run here, OnCreate has already set the layout, so
            // loading starts with the screen built.
            if (_isFirstLoad)
            {
                ViewModel.LoadCommand.Execute(null);
                _isFirstLoad = false;
            }
        }
    }
}
