/*
 * Screen with a fixed toolbar title that loads the view model's image URL into one image view
 * through FFImageLoading.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Work;
using teltaRo.Android.Views.Common;
using teltaRo.Core.ViewModels.Home;

namespace teltaRo.Android.Views.Home
{
    [Activity(Label = "")]
    public class SocialMediaDetailView : ToolbarActivity<SocialMediaDetailViewModel>
    {
        ImageView _ivImage;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.SocialMediaDetailView, "Snapchat");
            // The image view must be found before CreateUi loads into it.
            GetReferences();
            CreateUi();
        }

        void CreateUi()
        {
            // A bundled placeholder shows while loading, and another bundled image replaces it on
            // failure. The load is retried up to 3 times with 200 ms between attempts.
            ImageService.Instance.LoadUrl(ViewModel.ImageUrl)
                                        .LoadingPlaceholder("ic_placeholder.jpg", ImageSource.CompiledResource)
                                        .ErrorPlaceholder("ic_error.png", ImageSource.CompiledResource)
                                        .Retry(3, 200)
                                        .Into(_ivImage);
        }

        void GetReferences()
        {
            _ivImage = FindViewById<ImageView>(Resource.Id.ivImage);
        }
    }
}
