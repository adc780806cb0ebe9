/*
 * Runs the one-time code entry screen. OnCreate inflates the layout, collects views in GetRefs and
 * fills text in CreateUI. It then registers the activity as the Pinview listener and subscribes
 * weakly to view model property changes. A code is submitted either by tapping Verify or
 * automatically once four characters are entered, and both paths pass the pin value to
 * VerifyCommand. Changes to OtpDuration switch between showing the countdown, the resend row, or
 * neither.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Tasks;
using Android.OS;
using Android.Runtime;
using Android.Telephony;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Com.Goodiebag.Pinview;
using teltaRo.Android.Views.Common;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.Login;
using teltaRo.Android.Utilities;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.WeakSubscription;
using System;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace teltaRo.Android.Views.Login
{
    [Activity(Label = "")]
    public class OtpVerificationView : BaseActivity<OtpVerificationViewModel>, Pinview.IPinViewEventListener
    {
        Button _btnVerify;
        EditText _txtPhoneNUmber;
        LinearLayout _llLogin;
        TextView _txtEnterCode, _txtOtpDuration, _txtResend,
            _txtResendOtp;
        Pinview _pinView;
        LinearLayout _llResentOtp;
        Toolbar _toolbar;
        TextView _toolbarTitle;
        MvxNotifyPropertyChangedEventSubscription _token;

        public static bool Initialized = false;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.LayOtpVerification);
            GetRefs();
            CreateUI();
            // Registered after GetRefs so _pinView is already found; OnDataEntered arrives through
            // this listener.
            _pinView.SetPinViewEventListener(this);


            //Forward Events
            _token = ViewModel.WeakSubscribe(ViewModelPropertyChanged);
        }
        protected override void OnResume()
        {
            base.OnResume();
            // isFirstLoad is cleared after the first run, so later resumes don't run LoadCommand
            // again.
            if (isFirstLoad)
            {
                ViewModel.LoadCommand.Execute();
                isFirstLoad = false;
            }
        }
        void GetRefs()
        {
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            _toolbarTitle = FindViewById<TextView>(Resource.Id.toolbar_title);
            _btnVerify = FindViewById<Button>(Resource.Id.btnVerify);
            _txtPhoneNUmber = FindViewById<EditText>(Resource.Id.txtPhoneNUmber);
            _txtEnterCode = FindViewById<TextView>(Resource.Id.txtEnterCode);
            _pinView = FindViewById<Pinview>(Resource.Id.pinView);
            _llResentOtp = FindViewById<LinearLayout>(Resource.Id.llResentOtp);
            _txtOtpDuration = FindViewById<TextView>(Resource.Id.txtOtpDuration);
            _txtResend = FindViewById<TextView>(Resource.Id.txtResend);
            _txtResendOtp = FindViewById<TextView>(Resource.Id.txtResendOtp);

        }
        void CreateUI()
        {
            SetSupportActionBar(_toolbar);
            // The title is set before the User check, so the toolbar has text even when User is
            // null.
            _toolbarTitle.Text = !OtpVerificationViewModel.IsArabic ? "Verify OTP" : "تحقق من كلمة المرور لمرة واحدة"; ;


            // Without a user, the remaining labels, the Verify click handler and the pin box
            // styling are all skipped, since the prompt needs User.MobileNumber.
            if (ViewModel.User == null)
                return;

            _btnVerify.Text = !BaseViewModel.IsArabic ? "Register" : "يسجل";
            _txtEnterCode.Text = (!BaseViewModel.IsArabic ? "Please enter the verification code sent to " : "الرجاء إدخال رمز التحقق المرسل إلى") + ViewModel.User.MobileNumber;

            _txtResend.Text = !BaseViewModel.IsArabic ? "Didn't receive the code?" : "لم يصلك الرمز؟";
            _txtResendOtp.Text = !BaseViewModel.IsArabic ? "Resend" : "إعادة إرسال";
            _btnVerify.SetAllCaps(false);



            //login button clicked
            _btnVerify.Click += (object s, EventArgs e) => ViewModel.VerifyCommand.Execute(_pinView.Value);
            // Pinview holds its digit boxes as child views; each EditText child gets 5 dp of
            // elevation, converted to pixels, and 24-unit text.
            if (_pinView != null && _pinView.ChildCount > 0)
            {
                var baseView = _pinView.GetChildAt(0);

                for (var i = 0; i < _pinView.ChildCount; i++)
                {
                    var itemView = _pinView.GetChildAt(i);

                    if (itemView is EditText edt)
                    {
                        edt.Elevation = Helper.dpToPx(5);
                        edt.TextSize = 24f;
                    }
                }
            }
        }

        public void OnDataEntered(Pinview pinview, bool p1)
        {
            // Auto-submit fires only at exactly four characters; shorter input waits for more
            // digits or a tap on Verify.
            if (pinview.Value.Length == 4)
                ViewModel.VerifyCommand.Execute(_pinView.Value);
        }

        private void ViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Other property names are ignored here.
            if (e.PropertyName == nameof(OtpVerificationViewModel.OtpDuration))
            {
                // For example, a countdown that reaches 0 with no resend yet shows the resend row
                // and hides the countdown; once IsOtpResent is true both are hidden; otherwise the
                // countdown is shown.
                if (ViewModel.OtpDuration == 0 && !ViewModel.IsOtpResent)
                {
                    _llResentOtp.Visibility = ViewStates.Visible;
                    _txtOtpDuration.Visibility = ViewStates.Gone;
                }
                else if (ViewModel.IsOtpResent)
                {
                    _llResentOtp.Visibility = ViewStates.Gone;
                    _txtOtpDuration.Visibility = ViewStates.Gone;
                }
                else
                {
                    _llResentOtp.Visibility = ViewStates.Gone;
                    _txtOtpDuration.Visibility = ViewStates.Visible;
                }
            }
        }
    }
}
