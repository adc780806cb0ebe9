/*
 * Lets a user ask for a password reset email. When SendEmailCommand runs, the bound Email text is
 * checked, and if it is not empty it is sent as a UserDto to RefitClient.ForgotPassword. A busy
 * state is published over Messenger while the call runs. On a valid result it sets
 * EmailSuccessful, awaits an alert and closes this view model. On an invalid result it publishes
 * an error message, and any exception is passed to ExceptionHandler. Texts are Arabic when
 * IsArabic is set, otherwise English.
 */
using System;
using System.Windows.Input;
using teltaRo.Core.Common.Core.CommonBusiness;
using teltaRo.Core.Messages;
using teltaRo.Core.Security.Contract.Dto;
using teltaRo.Core.ViewModels.Common;
using MvvmCross.Commands;

namespace teltaRo.Core.ViewModels.Login
{
    public class ForgotPasswordViewModel : BaseViewModel
    {
        bool _emailSuccessful;
        ICommand _sendEmailCommand;
        /// <summary>
        /// Starts as an empty string rather than null, so the Length check in DoSendEmailCommand
        /// works before the user types anything.
        /// </summary>
        string _email = "";
        public string Email
        {
            get => _email;
            set
            {
                _email = value;
                RaisePropertyChanged(() => Email);
            }
        }

        public bool EmailSuccessful
        {
            get => _emailSuccessful;
            set
            {
                _emailSuccessful = value;
                RaisePropertyChanged(() => EmailSuccessful);
            }
        }

        public ICommand SendEmailCommand
        {
            get
            {
                // Created on first read and cached, so repeated binding reads get the same command
                // instance.
                _sendEmailCommand = _sendEmailCommand ?? new MvxCommand(DoSendEmailCommand);
                return _sendEmailCommand;
            }
        }

        void DoSendEmailCommand()
        {
            // Only an empty string is rejected here. Whitespace-only input still goes to the
            // server.
            if (Email.Length == 0)
            {
                Prompt.Alert((IsArabic ? "لا يمكن أن يكون البريد الإلكتروني فارغا" : "Email cannot be empty"),
                             null,
                             IsArabic ? "خطئ في التحقق" : ("Validation Error"),
                             ("OK"));
            }
            else
            {
                DoSendEmail();
            }
        }

        async void DoSendEmail()
        {
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });
            try
            {
                var user = new UserDto
                {
                    EmailAddress = Email
                };
                var result = await RefitClient.ForgotPassword(user);

                if (result.IsValid)
                {
                    EmailSuccessful = true;
                    await Prompt.AlertAsync((IsArabic ? "تم إرسال البريد بنجاح" : "Mail sent successfully"), "", "OK");
                    await NavigationService.Close(this);
                }
                else
                {
                    // The invalid-result path publishes the error with IsActive still true. The
                    // publish after the try is what clears the busy state.
                    Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true, Message = (IsArabic ? "رجاء قم بإدخال بريد الكتروني صحيح" : "Please enter a valid Email Address" ), MessageType = MessageType.Error });
                }
            }
            catch (Exception ex)
            {
                teltaRo.Core.Core.ExceptionHandling.ExceptionHandler.HandleException(ex, "msgConnectionError", false);
            }

            // Runs after success, an invalid result or a handled exception. On success it runs
            // only after the alert and Close have been awaited.
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
        }
    }
}
