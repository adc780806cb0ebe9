/*
 * Backs the login screen. Bound Username, Password, Remember and PhoneNumber properties raise
 * change notifications, and lazily created commands drive login, banner loading, back navigation
 * and navigation to the forgot-password and sign-up screens. Login and banner loading wrap their
 * network calls in BackgroundActivityMessage publications on Messenger: IsActive true before the
 * call and false after it, so the UI can show and hide a busy state. A successful login stores the
 * returned user in the session under CurrentUserKey and in KeyDataService under "CurrentUser",
 * then navigates to MainViewModel.
 */
using System;
using System.Net;
using teltaRo.Core.CommonBusiness;
using Refit;
using System.Windows.Input;
using Acr.UserDialogs;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using teltaRo.Core.Core.ExceptionHandling;
using teltaRo.Core.Messages;
using teltaRo.Core.Security.Contract.Dto;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.Home;

namespace teltaRo.Core.ViewModels.Login
{
    public class LoginViewModel : BaseViewModel
    {
        #region Objects

        private string _phoneNo = "+9650000000";
        private string _username;
        private string _password;
        private bool _remember;

        #endregion

        #region Commands

        private MvxCommand _loginCommand;
        private MvxCommand _forgotPasswordCommand;
        private MvxCommand _signUpCommand;
        private MvxCommand _backCommand;
        private MvxCommand _loadCommand;

        #endregion

        #region Constructror

        public LoginViewModel()
        {
           
        }

        public void Init()
        {


        }

        #endregion

        #region Proeprties
        public string PhoneNumber
        {
            get => _phoneNo;
            set
            {
                _phoneNo = value;
                RaisePropertyChanged(() => PhoneNumber);
            }
        }
        public string Username
        {
            get => _username;
            set
            {
                _username = value;
                RaisePropertyChanged(() => Username);
            }
        }

        public string Password
        {
            get => _password;
            set
            {
                _password = value;
                RaisePropertyChanged(() => Password);
            }
        }

        public bool Remember
        {
            get => _remember;
            set
            {
                _remember = value;
                RaisePropertyChanged(() => Remember);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Each command is built on first access and the same instance is returned after that, so
        /// bindings always see one stable object.
        /// </summary>
        public ICommand LoginCommand =>
            _loginCommand = _loginCommand ?? new MvxCommand(DoLoginCommand);

        public async void DoLoginCommand()
        {
            // If either field is null or empty, no request is sent and only the blank-field error
            // is published.
            if (!string.IsNullOrEmpty(Username) && !string.IsNullOrEmpty(Password))
            {
                BackgroundActivityMessage message = new BackgroundActivityMessage(this)
                {
                    IsActive = true,
                    Message = "Authorizing..."
                };
                Messenger.Publish(message);

                try
                {

                    LoginDto model = new LoginDto()
                    {
                        Username = Username,
                        Password = Password,
                        FcmToken = FcmToken,
                    };

                    // The request carries the FcmToken from the base class along with the entered
                    // credentials.
                    var result = await RefitClient.Login(model);

                    if (result.IsAuthorized)
                    {

                        // The user is written to both the in-memory session and persistent key
                        // storage. GetDeviceInfo later reads the "CurrentUser" session entry to
                        // fill its Username.
                        Session.Add(BaseViewModel.CurrentUserKey, result.User);
                        KeyDataService.Save("CurrentUser", result.User);

                        await NavigationService.Navigate<MainViewModel>();
                    }
                    else
                    {
                        // A failed authorization is reported as an error message, choosing the
                        // Arabic text when IsArabic is set; the user stays on this screen.
                        message = new BackgroundActivityMessage(this)
                        {
                            IsActive = true,
                            Message = !IsArabic ? "Invalid Username or Password" : "خطأ في اسم المستخدم أو كلمة مرور",
                            MessageType = MessageType.Error
                        };
                        Messenger.Publish(message);
                    }
                }
                catch (WebException ex)
                {
                    // A ConnectFailure is reported with the msgNoConnection key, and every other
                    // WebException status falls back to msgConnectionError.
                    if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        ExceptionHandler.HandleException(ex, "msgNoConnection", false);
                    }
                    else
                    {
                        ExceptionHandler.HandleException(ex, "msgConnectionError", false);
                    }
                }
                catch (Exception e)
                {
                    ExceptionHandler.HandleException(e, "msgConnectionError", false);
                }

                // This runs after success, after rejected credentials and after any handled
                // exception, so the busy state is always cleared. On success it runs only after
                // the awaited navigation returns.
                message = new BackgroundActivityMessage(this)
                {
                    IsActive = false
                };
                Messenger.Publish(message);
            }
            else
            {
                // The validation error is sent with IsActive true and MessageType.Error, in the
                // same form as the rejected-credentials message.
                BackgroundActivityMessage message = new BackgroundActivityMessage(this)
                {
                    IsActive = true,
                    Message = !IsArabic ? "Email Address or Password cannot be blank" : "لا يمكن ترك حقل عنوان البريد الإلكتروني أو كلمة المرور فارغا",
                    MessageType = MessageType.Error
                };
                Messenger.Publish(message);
            }
        }

        public ICommand ForgotPasswordCommand =>
            _forgotPasswordCommand = _forgotPasswordCommand ?? new MvxCommand(DoForgotPasswordCommand);

        private void DoForgotPasswordCommand()
        {
            NavigationService.Navigate<ForgotPasswordViewModel>();
        }

        public ICommand SignUpCommand =>
            _signUpCommand = _signUpCommand ?? new MvxCommand(DoSignUpCommand);

        public void DoSignUpCommand()
        {
            NavigationService.Navigate<SignUpViewModel>();
        }

        public override ICommand BackCommand =>
            _backCommand = _backCommand ?? new MvxCommand(DoBackCommand);

        private void DoBackCommand()
        {
        
          NavigationService.Close(this);
        }
        public ICommand LoadCommand =>
            _loadCommand = _loadCommand ?? new MvxCommand(DoLoad);

        /// <summary>
        /// Fetches banners with the busy state shown. If the call throws, BannerContents keeps its
        /// earlier value and the connection error is reported.
        /// </summary>
        public async void DoLoad()
        {

            BackgroundActivityMessage message = new BackgroundActivityMessage(this) { IsActive = true };
            Messenger.Publish(message);

            try
            {

                var result = await RefitClient.GetBanners();
                BannerContents = result.Contents;

            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "msgConnectionError", false);
            }

            // The busy state is cleared whether the banner fetch succeeded or failed.
            message = new BackgroundActivityMessage(this) { IsActive = false };
            Messenger.Publish(message);



        }

        #endregion
    }
}
