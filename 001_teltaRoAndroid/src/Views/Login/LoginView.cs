/*
 * Builds the login screen. OnCreate inflates the layout and caches views in GetReferences.
 * CreateUi then sets the language-dependent labels, hints, alignment and click handlers, which
 * forward to the view model's sign-up, login and forgot-password commands. LoadCommand runs once,
 * on the first OnResume, and pressing Enter in the password field also triggers LoginCommand.
 * LoginCarouselViewListener supplies one image view per banner position, loaded from the view
 * model's banner list.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.DrawerLayout.Widget;
using AndroidX.RecyclerView.Widget;
using CarouselView;
using Google.Android.Material.TextField;
using teltaRo.Core.ViewModels.Login;
using teltaRo.Android.Views.Common;
using teltaRo.Core.ViewModels.Common;
using FFImageLoading;
using MvvmCross.Commands;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.WeakSubscription;

namespace teltaRo.Android.Views.Login
{
    [Activity(Label = "")]
    public class LoginView : BaseActivity<LoginViewModel>
    {
        LinearLayout _lllogin, _llsignup,
            _llLoginDetails, _llBanners;

        TextInputEditText _edtxtUserName,
            _edtxtPassword;

        Button _btnLogin;
        TextView _txtSignup, _txtforgotpasssword;
        CarouselView.CarouselView _loginCarouselView;
        MvxNotifyPropertyChangedEventSubscription _token;
        /// <summary>
        /// Cleared after the first OnResume, so coming back to this activity from another screen
        /// doesn't rerun LoadCommand.
        /// </summary>
        bool _isFirstLoad = true;


        protected override void OnResume()
        {
            base.OnResume();
            if (_isFirstLoad)
            {
                ViewModel.LoadCommand.Execute();
                _isFirstLoad = false;
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LayLogin);
            GetReferences();
            CreateUi();
            //Forward Events
            _token = ViewModel.WeakSubscribe(ViewModelPropertyChanged);
        }
        void ViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }
        void CreateUi()
        {
            //if arabic, set layout direction right to left and Login layout to left to right

            if (LoginViewModel.IsArabic)
            {
                // The window mirrors for Arabic, but the login details block is forced back to
                // left to right so the credential fields keep their usual order.
                this.Window.DecorView.LayoutDirection = LayoutDirection.Rtl;
                _llLoginDetails.LayoutDirection = LayoutDirection.Ltr;
            }

            // Each text picks between an English and an Arabic literal on IsArabic, written inline
            // here rather than fetched from a text source.
            this._txtSignup.Text = !LoginViewModel.IsArabic ? "SIGN UP" : "سجل"; ;
            _txtSignup.SetTypeface(Typeface.Default, TypefaceStyle.Bold);
            this._txtforgotpasssword.Text = !LoginViewModel.IsArabic ? "Forgot Password?" : "هل نسيت كلمة المرور";
            _txtforgotpasssword.SetTypeface(Typeface.Default, TypefaceStyle.Bold);
            this._btnLogin.Text = !LoginViewModel.IsArabic ? "LOGIN" : "تسجيل الدخول";
            _btnLogin.SetTypeface(Typeface.Default, TypefaceStyle.Bold);
            _btnLogin.SetTextColor(this.Resources.GetColor(Resource.Color.white));
            this._edtxtUserName.Hint = !LoginViewModel.IsArabic ? "Username" : "اسم المستخدم";
            this._edtxtPassword.Hint = !LoginViewModel.IsArabic ? "Password" : "كلمة المرور";
            // Typed text aligns right for Arabic and left otherwise, matching the hint language.
            this._edtxtUserName.Gravity = !LoginViewModel.IsArabic ? GravityFlags.Left : GravityFlags.Right;
            this._edtxtPassword.Gravity = !LoginViewModel.IsArabic ? GravityFlags.Left : GravityFlags.Right;
            _txtSignup.Click += (s, e) => ViewModel.SignUpCommand.Execute();
            _btnLogin.Click += (s, e) => ViewModel.LoginCommand.Execute();
            _txtforgotpasssword.Click += (s, e) => ViewModel.ForgotPasswordCommand.Execute();
            // Enter on the password field submits; see _txtpassword_KeyPress.
            _edtxtPassword.KeyPress += _txtpassword_KeyPress;

            // The height is 61 percent of the screen width in pixels; for a 1080 px wide screen,
            // 1080 × 0.61 = 658.8, which the int cast truncates to 658.
            var width = this.Resources.DisplayMetrics.WidthPixels;

            //calculate the height
            var height = (int)(width * 0.61f);
        }
        private void GetReferences()
        {
            _llLoginDetails = FindViewById<LinearLayout>(Resource.Id.llLoginDetails);
            _edtxtUserName = FindViewById<TextInputEditText>(Resource.Id.txtUserName);
            _edtxtPassword = FindViewById<TextInputEditText>(Resource.Id.txtPassword);
            _txtSignup = FindViewById<TextView>(Resource.Id.txtSignup);
            _txtforgotpasssword = FindViewById<TextView>(Resource.Id.txtforgotpasssword);
            _btnLogin = FindViewById<Button>(Resource.Id.btnLogin);
            _llBanners = FindViewById<LinearLayout>(Resource.Id.llBanners);
        }

        void _txtpassword_KeyPress(object sender, View.KeyEventArgs e)
        {
            // Starts as unhandled so ordinary keys still reach the text field.
            e.Handled = false;
            // Only the key-down event acts, so a single Enter press, which also sends a key-up,
            // runs LoginCommand once and is then consumed.
            if (e.Event.Action == KeyEventActions.Down)
            {
                if (e.KeyCode == Keycode.Enter)
                {
                    ViewModel.LoginCommand.Execute();
                    e.Handled = true;
                }
            }
        }
    }

    /// <summary>
    /// Carousel view listener that builds each banner page on demand from the view model's
    /// BannerContents.
    /// </summary>
    public class LoginCarouselViewListener : Java.Lang.Object, IViewListener
    {
        CarouselView.CarouselView _carouselView;
        LoginViewModel _vm;

        /// <summary>
        /// Keeps the carousel for its Context and the view model for its banner list; both are read
        /// on every SetViewForPosition call.
        /// </summary>
        public LoginCarouselViewListener(CarouselView.CarouselView carouselView, LoginViewModel vm)
        {
            _carouselView = carouselView;
            _vm = vm;
        }

        public View SetViewForPosition(int position)
        {
            // A new ImageView is built for each requested position, using the carousel's context.
            var imageView = new ImageView(_carouselView.Context);
            imageView.SetAdjustViewBounds(true);
            // FitXy stretches the image to fill both dimensions, ignoring its aspect ratio.
            imageView.SetScaleType(ImageView.ScaleType.FitXy);
            imageView.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            // Position indexes BannerContents directly, so it must be below the list's count.
            // ContentEn is used as the image URL, with embedded placeholder and error images and
            // up to three retries 300 ms apart.
            ImageService.Instance.LoadUrl(_vm.BannerContents[position].ContentEn).LoadingPlaceholder("ic_placeholder.jpg", FFImageLoading.Work.ImageSource.EmbeddedResource).ErrorPlaceholder("ic_error.png", FFImageLoading.Work.ImageSource.EmbeddedResource).Retry(3, 300).Into(imageView);

            return imageView;
        }
    }
}
