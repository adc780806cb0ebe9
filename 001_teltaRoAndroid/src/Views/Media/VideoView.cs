/*
 * Video screen with an English or Arabic title that opens the selected video's URL in a web view.
 */
using Android.App;
using Android.OS;
using Android.Webkit;
using teltaRo.Android.Views.Common;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.Media;

namespace teltaRo.Android.Views.Media
{
    [Activity(Label = "")]
    public class VideoView : ToolbarActivity<VideoViewModel>
    {
        private WebView _webview;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.VideoView, !BaseViewModel.IsArabic ? "Videos" : "الفيديوهات");
            GetReferences();
            CreateUi();
        }

        private void CreateUi()
        {
            // Video must already be set on the view model when this screen is created, or reading
            // Url throws.
            _webview.LoadUrl(ViewModel.Video.Url);
        }

        private void GetReferences()
        {
            _webview = FindViewById<WebView>(Resource.Id.webview);
        }
    }
}
