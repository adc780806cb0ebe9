/*
 * Forgot-password screen that only sets its layout and an English or Arabic title. Everything else
 * is left to the layout and the toolbar base.
 */
using Android.App;
using Android.OS;
using teltaRo.Android.Views.Common;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.Login;

namespace teltaRo.Android.Views.Login
{
    [Activity(Label = "")]
    public class ForgotPasswordView : ToolbarActivity<ForgotPasswordViewModel>
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.ForgotPasswordView, !BaseViewModel.IsArabic ? "Forgot Password" : "هل نسيت كلمة المرور");
        }
    }
}
