using Android.App;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using teltaRo.Android.Views.Common;
using teltaRo.Android.Views.Home;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.PCR;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace teltaRo.Android.Views.PCR
{
    [Activity(Label = "")]
    public class PCRTestPaymentView : BaseActivity<PCRTestPaymentViewModel>
    {
        Toolbar _toolbar;
        TextView _toolbarTitle;
        WebView _webview;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.PCRTestPaymentView);
            if (BaseViewModel.IsArabic)
                Window.DecorView.LayoutDirection = LayoutDirection.Rtl;
            GetReferences();
            CreateUi();
        }

        void CreateUi()
        {
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
            _toolbarTitle.Text = !BaseViewModel.IsArabic ? "Payment" : "الدفع";
            _webview.SetWebViewClient(new PaymentWebViewClient(ViewModel.LoadCommand));
            _webview.LoadUrl(ViewModel.Url);
        }

        void GetReferences()
        {
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            _toolbarTitle = FindViewById<TextView>(Resource.Id.toolbarTitle);
            _webview = FindViewById<WebView>(Resource.Id.webview);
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
