/*
 * Changes the signed-in user's password. SubmitCommand first checks that all three fields are
 * filled in and that NewPassword equals ConfirmPassword. Only then does it send CurrentUser.Id
 * with the old and new passwords as a UserSearchDto to RefitClient.UpdatePassword. A busy state is
 * published over Messenger around the call. A valid result shows an alert and closes the view
 * model, and an invalid one shows the first server error message. Exceptions go to
 * ExceptionHandler, and alert texts are looked up in TextSource by key.
 */
using System;
using System.Linq;
using System.Windows.Input;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.Messages;
using teltaRo.Core.Security.Contract.Dto;
using teltaRo.Core.ViewModels.Common;
using MvvmCross.Commands;

namespace teltaRo.Core.ViewModels.Login
{
    public class LoginDetailsViewModel : BaseViewModel
    {
        string _oldPassword;
        public string OldPassword
        {
            get => _oldPassword;
            set
            {
                _oldPassword = value;
                RaisePropertyChanged(() => OldPassword);
            }
        }

        string _newPassword;
        public string NewPassword
        {
            get => _newPassword;
            set
            {
                _newPassword = value;
                RaisePropertyChanged(() => NewPassword);
            }
        }

        string _confirmPassword;
        public string ConfirmPassword
        {
            get => _confirmPassword;
            set
            {
                _confirmPassword = value;
                RaisePropertyChanged(() => ConfirmPassword);
            }
        }

        MvxCommand _submitCommand;
        public ICommand SubmitCommand
        {
            get
            {
                // Created on first read and cached, so every binding shares one command instance.
                _submitCommand = _submitCommand ?? new MvxCommand(DoSubmitCommand);
                return _submitCommand;
            }
        }


        async void DoSubmitCommand()
        {
            // IsNullOrEmpty catches both the initial null of untouched fields and cleared fields.
            // Whitespace-only passwords pass this check.
            if (string.IsNullOrEmpty(OldPassword) || string.IsNullOrEmpty(NewPassword) || string.IsNullOrEmpty(ConfirmPassword))
            {
                Prompt.Alert(TextSource.GetText("msgPasswordBlank"), null, TextSource.GetText("msgValidationError"), ("OK"));
            }
            else if (!NewPassword.Equals(ConfirmPassword, StringComparison.InvariantCulture))
            {
                // Reached only when all three fields are non-empty, so a mismatch stops before any
                // busy message or network call.
                Prompt.Alert(TextSource.GetText("msgPasswordDontMatch"), null, TextSource.GetText("msgValidationError"), ("OK"));
            }
            else
            {
                Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });
                try
                {
                    // Only the new password is checked against its confirmation on the client. The
                    // old password is sent as typed, and checking it is left to the service.
                    var user = new UserSearchDto
                    {
                        UserId = CurrentUser.Id,
                        OldPassword = OldPassword,
                        NewPassword = NewPassword
                    };
                    var result = await RefitClient.UpdatePassword(user);

                    if (result.IsValid)
                    {
                        // The alert is not awaited, so Close starts while the alert is still
                        // showing.
                        Prompt.Alert(TextSource.GetText("msgPasswordChanged"), null, "", ("OK"));
                        await NavigationService.Close(this);
                    }
                    else if (result.ErrorMessages?.Count > 0)
                    {
                        // Shows only the first error. An invalid result with null or empty
                        // ErrorMessages shows nothing and leaves the view open.
                        Prompt.Alert(result.ErrorMessages.First(), null, "", ("OK"));
                    }
                }
                catch (Exception ex)
                {
                    teltaRo.Core.Core.ExceptionHandling.ExceptionHandler.HandleException(ex, "msgConnectionError", false);
                }
                // This sits inside the else branch, so validation failures never publish either
                // busy message.
                Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
            }
        }
    }
}
