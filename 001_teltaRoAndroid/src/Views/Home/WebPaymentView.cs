/*
 * Payment screen that opens the view model's URL in a web view. The view model's load command runs
 * each time a page in it finishes loading.
 */
using Android.App;
using Android.OS;
using Android.Webkit;
using teltaRo.Android.Views.Common;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.Home;

namespace teltaRo.Android.Views.Home
{
    [Activity(Label = "")]
    public class WebPaymentView : ToolbarActivity<WebPaymentViewModel>
    {
        WebView _webview;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.WebPaymentView, !BaseViewModel.IsArabic ? "Payment" : "الدفع");
            GetReferences();
            CreateUi();
        }

        void CreateUi()
        {
            // The client is set before LoadUrl so that the first page's finish is also reported.
            _webview.SetWebViewClient(new PaymentWebViewClient(ViewModel.LoadCommand));
            _webview.LoadUrl(ViewModel.Url);
        }

        void GetReferences()
        {
            _webview = FindViewById<WebView>(Resource.Id.webview);
        }
    }
}
