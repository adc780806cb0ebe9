/*
 * Handles the delete and deactivate account actions. One command takes the action name, picks the
 * matching localized confirmation texts and asks the user. It then sends an AccountDto with the
 * matching flag through RefitClient. On a valid reply it shows a result alert, wipes the local
 * session and Realm database while keeping the app language and FCM token, and navigates to login.
 * A BackgroundActivityMessage turns the busy indicator on at the start and off at the end, after
 * both success and caught failures.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using teltaRo.Core.ViewModels.Login;
using Realms;
using MvvmCross.Commands;
using XFMap = Xamarin.Essentials.Map;
using Xamarin.Essentials;
using teltaRo.Core.Core.ExceptionHandling;
using teltaRo.Core.Home.Contract.Dto;
using teltaRo.Core.Messages;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.Common.Core;
using teltaRo.Core.Common.Core.CommonBusiness;

namespace teltaRo.Core.ViewModels.Home
{
    public class DeleteAccountViewModel : BaseViewModel
    {
        /// <summary>
        /// Prompt texts that DoUpdateAccountCommand fills on each call, before the confirmation
        /// dialog is shown.
        /// </summary>
        string msg, msgConfirm, msgYes, msgNo;

        public ICommand UpdateAccountCommand
        {
            get
            {
                // Created once on first read and reused; the command parameter is the action name,
                // "DeleteAccount" or "DeactivateAccount".
                _updateAccountCommand = _updateAccountCommand ?? new MvxCommand<string>(DoUpdateAccountCommand);
                return _updateAccountCommand;
            }
        }

        private MvxCommand<string> _updateAccountCommand;

        private async void DoUpdateAccountCommand(string accountUpdate)
        {
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });
            try
            {
                msgNo = TextSource.GetText("msgCancel");
                if (accountUpdate == "DeleteAccount")
                {
                    msg = TextSource.GetText("msgDeleteAccountMessage");
                    msgConfirm = TextSource.GetText("msgDeleteAccountConfirm");
                    msgYes = TextSource.GetText("msgDeleteAccountYes");
                }
                else if (accountUpdate == "DeactivateAccount")
                {
                    msg = TextSource.GetText("msgDeactivateAccountMessage");
                    msgConfirm = TextSource.GetText("msgDeactivateAccountConfirm");
                    msgYes = TextSource.GetText("msgDeactivateAccountYes");
                }

                // Only a confirmed dialog goes on to the server call; cancelling falls through to
                // the final message that switches the busy indicator off.
                if (await teltaRo.Core.Common.Core.Resolver.CurrentResolver.Resolve<ICalnetroPrompt>().ConfirmAsync(msg, msgConfirm, msgYes, msgNo))
                {
                    AccountDto account = new AccountDto();
                    if (accountUpdate == "DeleteAccount")
                    {
                        account.IsDelete = true;
                    }
                    else if (accountUpdate == "DeactivateAccount")
                    {
                        account.IsDeactivate = true;
                    }

                    // The flag set above also decides which success alert is shown; an invalid
                    // reply leaves the local session untouched and shows a generic retry alert.
                    if ((await RefitClient.UpdateAccount(account)).IsValid)
                    {
                        if (account.IsDelete)
                        {
                            await Prompt.AlertAsync(TextSource.GetText("msgAccountDeleted"), "", "OK");
                        }
                        else if (account.IsDeactivate)
                        {
                            await Prompt.AlertAsync(TextSource.GetText("msgAccountDeactivated"), "", "OK");
                        }
                        // The local session is cleared before navigating, so the login screen
                        // starts without the old account's session data.
                        await ClearLocalSession();
                        await NavigationService.Navigate<LoginViewModel>();
                    }
                    else
                    {
                        await Prompt.AlertAsync(IsArabic ? "شيء ما حدث بشكل خاطئ. حاول مرة أخرى." : "Oops, something went wrong. Please try again.", "", "OK");
                    }
                }
            }
            catch (System.Exception ex)
            {
                ExceptionHandler.HandleException(ex, "msgConnectionError", false);
            }

            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
        }

        /// <summary>
        /// Clears the local session data
        /// </summary>
        private async Task ClearLocalSession()
        {
            // Token and language are read before Session.Clear so they can be put back afterwards;
            // the language is re-added at once, the token at the end.
            string fcmToken = FcmToken;
            string appLanguage = Session.Get<string>(BaseViewModel.AppLanguageKey);
            Session.Clear();
            Session.Add(BaseViewModel.AppLanguageKey, appLanguage);

            try
            {
                var config = new RealmConfiguration();
                config.SchemaVersion = BaseViewModel.RealmSchemaVersion;

                using Realm realm = Realm.GetInstance(config);
                // RemoveAll runs inside Write because Realm allows changes only within a write
                // transaction; the using declaration disposes the instance when the method ends.
                realm.Write(() =>
                {
                    realm.RemoveAll();
                });
                KeyDataService.Save<string>(BaseViewModel.AppLanguageKey, appLanguage);
            }
            catch (Exception ex)
            {
                // Realm failures are handled without a message key and not rethrown, so the token
                // is still restored and DeleteFcmToken still runs.
                ExceptionHandler.HandleException(ex, "", false);
            }

            FcmToken = fcmToken;
            await Task.Run(() =>
            {
                DeleteFcmToken(fcmToken);
            });

        }
    }
}
