/*
 * PCR test payment screen, built the same way as the general payment screen. The view model's URL
 * opens in a web view, and its client runs the view model's load command after each finished page.
 */
using Android.App;
using Android.OS;
using Android.Webkit;
using teltaRo.Android.Views.Common;
using teltaRo.Android.Views.Home;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.PCR;

namespace teltaRo.Android.Views.PCR
{
    [Activity(Label = "")]
    public class PCRTestPaymentView : ToolbarActivity<PCRTestPaymentViewModel>
    {
        WebView _webview;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.PCRTestPaymentView, !BaseViewModel.IsArabic ? "Payment" : "الدفع");
            GetReferences();
            CreateUi();
        }

        void CreateUi()
        {
            // The client is set before LoadUrl so the first page's finish is not missed.
            _webview.SetWebViewClient(new PaymentWebViewClient(ViewModel.LoadCommand));
            _webview.LoadUrl(ViewModel.Url);
        }

        void GetReferences()
        {
            _webview = FindViewById<WebView>(Resource.Id.webview);
        }
    }
}
