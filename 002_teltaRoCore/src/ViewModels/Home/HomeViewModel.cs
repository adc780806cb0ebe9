/*
 * Backs the home screen. It reads an optional image URL from its navigation parameters and exposes
 * commands that open the social media, PCR booking and suites screens. Its other commands save a
 * chosen language and reopen this screen, load banners and notifications, and upload the device's
 * FCM token. Commands are built on first access and cached, so bindings always get the same
 * instance. Network loads run on thread-pool tasks, and errors go to ExceptionHandler rather than
 * out to the caller.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

using Newtonsoft.Json;

using MvvmCross.Commands;
using MvvmCross.ViewModels;

using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.Core.ExceptionHandling;
using teltaRo.Core.Messages;
using teltaRo.Core.Security.Contract.Dto;
using teltaRo.Core.ViewModels.Login;
using teltaRo.Core.ViewModels.PCR;
using teltaRo.Core.ViewModels.PatientsAndVisitors;

namespace teltaRo.Core.ViewModels.Home
{
    public class HomeViewModel : BaseViewModel<Dictionary<string, object>, object>
    {
        private string _phoneNo = "+9650000000";
        private string _notificationString;
        private List<string> _notifications = new List<string>();
        private MvxCommand _socialMediaCommand;
        private MvxCommand _pcrTestCommand;
        private MvxCommand _suitesCommand;
        private string _selectedLanguage;
        private MvxCommand _changeLanguageCommand;
        private MvxCommand _loadCommand;
        private MvxCommand _updateFcmTokenCommand;

        public HomeViewModel()
        {
        }

        /// <summary>
        /// Only the "url" key is read, so a null dictionary or a missing key leaves ImageUrl as it
        /// was; a non-string value under "url" throws InvalidCastException from the cast.
        /// </summary>
        protected override void PrepareImpl(Dictionary<string, object> parameters)
        {
            if (parameters != null && parameters.TryGetValue("url", out var url))
            {
                ImageUrl = (string) url;
            }
        }

        public string PhoneNumber
        {
            get => _phoneNo;
            set
            {
                _phoneNo = value;
                RaisePropertyChanged(() => PhoneNumber);
            }
        }

        public List<string> Notifications
        {
            get => _notifications;
            set
            {
                _notifications = value;
                RaisePropertyChanged(() => Notifications);
            }
        }

        public string NotificationString
        {
            get => _notificationString;
            set
            {
                _notificationString = value;
                RaisePropertyChanged(() => NotificationString);
            }
        }

        public virtual ICommand SocialMediaCommand
        {
            get
            {
                // Built on first get and reused afterwards; the same pattern backs every command
                // property in this class.
                _socialMediaCommand = _socialMediaCommand ?? new MvxCommand(DoSocialMediaCommand);
                return _socialMediaCommand;
            }
        }

        public void DoSocialMediaCommand()
        {
            NavigationService.Navigate<SocialMediaViewModel>();
        }

        public virtual ICommand PcrTestCommand
        {
            get
            {
                _pcrTestCommand = _pcrTestCommand ?? new MvxCommand(DoPcrTestCommand);
                return _pcrTestCommand;
            }
        }

        public async void DoPcrTestCommand()
        {
            // A user with Id 0 counts as logged out, just like a null user. The alert is awaited,
            // so navigation to login happens only after it is dismissed.
            if (CurrentUser == null || CurrentUser.Id == 0)
            {
                await Prompt.AlertAsync(!IsArabic ? "Please login to book a PCR Test" : "يرجى تسجيل الدخول لحجز اختبار PCR", "", "OK");
                NavigationService.Navigate<LoginViewModel>();
            }
            else
            {
                NavigationService.Navigate<PCRTestViewModel>();
            }
        }

        public virtual ICommand SuitesCommand
        {
            get
            {
                _suitesCommand = _suitesCommand ?? new MvxCommand(DoSuitesCommand);
                return _suitesCommand;
            }
        }

        public void DoSuitesCommand()
        {
            // The patients and visitors screen receives "parent" set to "Suites" as its navigation
            // parameter.
            var bundle = new Dictionary<string, object>
            {
                { "parent", "Suites" }
            };
            NavigationService.Navigate<PatientsAndVisitorsViewModel, Dictionary<string, object>>(bundle);
        }

        public string SelectedLanguage
        {
            get => _selectedLanguage;
            set
            {
                _selectedLanguage = value;
                RaisePropertyChanged(() => SelectedLanguage);
            }
        }

        public ICommand ChangeLanguageCommand
        {
            get
            {
                _changeLanguageCommand = _changeLanguageCommand ?? new MvxCommand(DoChangeLanguageCommand);
                return _changeLanguageCommand;
            }
        }

        public void DoChangeLanguageCommand()
        {
            // The language is written both to persistent key storage and to the in-memory session
            // under the same key before navigating, so the reopened home screen can read it from
            // either.
            KeyDataService.Save(AppLanguageKey, SelectedLanguage);
            Session.Add(AppLanguageKey, SelectedLanguage);

            var parameters = new Dictionary<string, object>
            {
                {"Refresh", true }
            };
            NavigationService.Navigate<HomeViewModel, Dictionary<string, object>>(parameters);
        }

        public ICommand LoadCommand
        {
            get
            {
                _loadCommand = _loadCommand ?? new MvxCommand(DoLoadCommand);
                return _loadCommand;
            }
        }

        public void DoLoadCommand()
        {
            // When online, the load runs on a background task and the command returns at once.
            // When offline, GetBanners is called synchronously, and a null result keeps the
            // current BannerContents.
            if (IsOnline)
            {
                System.Threading.Tasks.Task.Run(() => { DoLoad(); });
            }
            else
            {
                var bannerContents = GetBanners();
                if (bannerContents != null)
                {
                    BannerContents = bannerContents;
                }
            }
        }

        public async void DoLoad()
        {
            // The matching IsActive = false message is published after the catch, so it goes out
            // whether or not a request throws.
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });

            try
            {
                // The user id is captured before the task starts, so anonymous users pass null.
                // The login history task is not awaited, so it runs alongside the banner request
                // and its result is never checked here.
                var userId = CurrentUser == null ? null : (int?)CurrentUser.Id;
                System.Threading.Tasks.Task.Run(() => { return CreateLoginHistory(userId); });

                var result = await RefitClient.GetBanners();
                BannerContents = result.Contents;

                var notificationResult = await RefitClient.GetNotifications();
                Notifications = notificationResult.Notifications;
                // Appending three tabs to the last item gives a trailing gap after the join. For
                // example, ["A","B"] becomes "A\t\t\tB\t\t\t", and an empty list gives "". A null
                // list throws at Count and lands in the catch. The in-place edit raises no change
                // notification, so only NotificationString reflects it.
                if (Notifications.Count > 0)
                {
                    Notifications[Notifications.Count - 1] += "\t\t\t";
                }
                NotificationString = $@"{string.Join("\t\t\t", Notifications)}";
            }
            catch (Exception ex)
            {
                // Any failure from either request lands here, leaving the properties already set
                // by earlier steps in place.
                ExceptionHandler.HandleException(ex, "msgConnectionError");
            }

            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
        }

        public ICommand UpdateFcmTokenCommand
        {
            get
            {
                _updateFcmTokenCommand = _updateFcmTokenCommand ?? new MvxCommand(DoUpdateFcmTokenCommand);
                return _updateFcmTokenCommand;
            }
        }

        private void DoUpdateFcmTokenCommand()
        {
            // Runs the upload off the calling thread; the command does not wait for it to finish.
            System.Threading.Tasks.Task.Run(() => { UpdateFcmToken(); });
        }

        public async void UpdateFcmToken()
        {
            try
            {
                // Returns quietly when there is no user or no token, so nothing is sent until both
                // are present. Unlike the PCR check, a user with Id 0 still goes through.
                if (CurrentUser == null)
                    return;

                if (string.IsNullOrEmpty(FcmToken))
                    return;

                var dto = new FcmTokenDto
                {
                    UserId = CurrentUser.Id,
                    FcmToken = FcmToken
                };
                await RefitClient.UpdateFcmToken(dto);
            }
            catch (Exception ex)
            {
                // Uses the same message key as DoLoad, but passes an extra true argument to the
                // handler.
                ExceptionHandler.HandleException(ex, "msgConnectionError", true);
            }
        }
    }
}
