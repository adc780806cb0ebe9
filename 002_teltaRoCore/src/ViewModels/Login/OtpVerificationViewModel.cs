/*
 * Drives the OTP screen shown after sign-up: it requests a code from the server, counts down a
 * resend window, checks the code the user types and then registers the user. The user arrives in
 * the navigation parameters under "User" and must be there before any command runs, since all
 * three commands read User. DoLoadCommand or DoResetCommand sets OtpDuration to 60, which starts
 * the one-second timer. Each tick lowers the count until 0 stops the timer, and DoVerifyCommand
 * compares input against the Otp those calls stored.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using System.Windows.Input;
using teltaRo.Core.Messages;
using teltaRo.Core.Security.Contract.Dto;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.Home;
using MvvmCross.Commands;

namespace teltaRo.Core.ViewModels.Login
{
    public class OtpVerificationViewModel : BaseViewModel<Dictionary<string, object>>
    {
        private bool isOtpResent;

        public bool IsOtpResent
        {
            get => isOtpResent;
            set
            {
                isOtpResent = value;
                RaisePropertyChanged(() => IsOtpResent);
            }
        }

        public Timer OtpTimer { get; set; }

        string _otpDurationText;
        int _otpDuration = 60;

        public OtpVerificationViewModel()
        {
            // The timer is built but not started here. Only the OtpDuration setter starts or stops
            // it.
            OtpTimer = new Timer(1000);
            OtpTimer.AutoReset = true;
            // Elapsed runs the setter on each tick, so the count, the text and the stop check all
            // update from the timer callback.
            OtpTimer.Elapsed += (sender, e) => OtpDuration -= 1;
        }

        protected override void PrepareImpl(Dictionary<string, object> parameters)
        {
            if (parameters != null)
            {
                if (parameters.TryGetValue("User", out var user))
                {
                    this.User = (UserDto)user;
                }
            }
        }

        public int OtpDuration
        {
            get => _otpDuration;
            set
            {
                // Trace: assigning 60 starts the timer, ticks give 59, 58 and so on, and at 0 the
                // timer stops. The field's initial 60 never passes through here, so the countdown
                // waits for the first load.
                _otpDuration = value;
                RaisePropertyChanged(() => OtpDuration);
                if (OtpDuration == 0)
                {
                    OtpTimer.Stop();
                }
                else if (OtpDuration == 60)
                {
                    OtpTimer.Start();
                }
                // The {x} placeholder is replaced with the current count; for example, 42 gives
                // "Resend in 42 seconds" in the English text.
                OtpDurationText = (IsArabic ? "لم تستلم كلمة المرور لمرة واحدة؟ إعادة الإرسال خلال {x} ثانية" : "Didn't receive the OTP? Resend in {x} seconds").
                                         Replace("{x}", OtpDuration.ToString());
            }
        }

        public string OtpDurationText
        {
            get => _otpDurationText;
            set
            {
                _otpDurationText = value;
                RaisePropertyChanged(() => OtpDurationText);
            }
        }

        public string Otp { get; set; }

        public UserDto User { get; set; }

        MvxCommand _resetCommand;
        public ICommand ResetCommand
        {
            get
            {
                _resetCommand = _resetCommand ?? new MvxCommand(DoResetCommand);
                return _resetCommand;
            }
        }
        public async void DoResetCommand()
        {
            // The busy message is cleared after the try block, so the indicator also turns off
            // when the request throws, because the catch swallows the exception.
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });
            try
            {
                var login = new LoginDto
                {
                    MobileNo = User.MobileNumber
                };
                var otpData = await RefitClient.GenerateOtp(login);
                if (otpData.IsValid)
                {
                    Otp = otpData.Data.Otp;
                    // A resend sets IsOtpResent and restarts the countdown at 60, even if the
                    // previous countdown had not finished.
                    IsOtpResent = true;
                    OtpDuration = 60;
                }
                else
                {
                    await Prompt.AlertAsync((IsArabic ? "شيء ما حدث بشكل خاطئ. حاول مرة أخرى." : "Oops, something went wrong. Please try again."), "", "OK");
                }
            }
            catch (Exception ex)
            {
                teltaRo.Core.Common.Core.AlneliaEventHandler.CurrentHandler.Track(ex);
            }
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
        }

        MvxCommand<string> _verifyCommand;
        public ICommand VerifyCommand
        {
            get
            {
                _verifyCommand = _verifyCommand ?? new MvxCommand<string>(DoVerifyCommand);
                return _verifyCommand;
            }
        }
        public async void DoVerifyCommand(string otp)
        {
            // Rejects any input that is not exactly four characters or does not equal the last
            // code from the server, before any busy message or network call.
            if (string.IsNullOrEmpty(otp) || otp.Length != 4 || otp != Otp)
            {
                await Prompt.AlertAsync("Incorrect OTP", "Error", "OK");
                return;
            }

            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });
            try
            {
                var result = await RefitClient.SignUp(User);
                if (result.Status == ResultStatus.OK)
                {
                    // The returned user is kept in the session and persisted under "CurrentUser"
                    // before moving to the main screen.
                    Session.Add(CurrentUserKey, result.User);
                    KeyDataService.Save("CurrentUser", result.User);
                    await NavigationService.Navigate<MainViewModel>(null);
                }
                else
                {
                    await Prompt.AlertAsync((IsArabic ? "شيء ما حدث بشكل خاطئ. حاول مرة أخرى." : "Oops, something went wrong. Please try again."), "", "OK");
                }
            }
            catch (Exception ex)
            {
                // Failures here go to the general exception handler with a connection-error
                // message key, unlike the load and resend paths, which only track the exception.
                Core.ExceptionHandling.ExceptionHandler.HandleException(ex, "msgConnectionError");
            }
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
        }

        MvxCommand _loadCommand;
        public ICommand LoadCommand
        {
            get
            {
                _loadCommand = _loadCommand ?? new MvxCommand(DoLoadCommand);
                return _loadCommand;
            }
        }

        public async void DoLoadCommand()
        {
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });
            try
            {
                var login = new LoginDto
                {
                    MobileNo = User.MobileNumber
                };
                var otpData = await RefitClient.GenerateOtp(login);
                if (otpData.IsValid)
                {
                    Otp = otpData.Data.Otp;
                    // Only the first load also persists the code under "Otp". A resend updates Otp
                    // in memory only.
                    KeyDataService.Save("Otp", Otp);
                    OtpDuration = 60;
                }
                else
                {
                    await Prompt.AlertAsync((IsArabic ? "شيء ما حدث بشكل خاطئ. حاول مرة أخرى." : "Oops, something went wrong. Please try again."), "", "OK");
                }
            }
            catch (Exception ex)
            {
                teltaRo.Core.Common.Core.AlneliaEventHandler.CurrentHandler.Track(ex);
            }
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
        }
    }
}
