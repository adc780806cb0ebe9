/*
 * Web view client that runs the given command, with a null parameter, each time the web view
 * reports that a page finished loading. It can therefore fire more than once per screen.
 */
using System.Windows.Input;
using Android.Webkit;

namespace teltaRo.Android.Views.Home
{
    public class PaymentWebViewClient : WebViewClient
    {
        ICommand _loadCommand;

        public PaymentWebViewClient(ICommand loadCommand)
        {
            _loadCommand = loadCommand;
        }

        public override void OnPageFinished(WebView view, string url)
        {
            base.OnPageFinished(view, url);
            _loadCommand.Execute(null);
        }
    }
}
