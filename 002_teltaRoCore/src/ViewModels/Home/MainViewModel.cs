/*
 * Backs the home screen. The constructor picks the current language from the app language list,
 * and PrepareImpl reads an optional image url from the navigation parameters. Each command is
 * created on the first read of its property and then reused. The commands open a map, navigate to
 * other screens, switch between two languages, start background loading and send the push token to
 * the server. The language switch reads the stored language name, picks the other language, saves
 * the choice to key storage and session, then navigates to a new MainViewModel with a "Refresh"
 * flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using teltaRo.Core.Localization;
using teltaRo.Core.ViewModels.Login;
using teltaRo.Core.Core.ExceptionHandling;
using teltaRo.Core.ViewModels.Common;
using MvvmCross.Commands;
using System.Windows.Input;
using Xamarin.Essentials;
using teltaRo.Core.ViewModels;
using teltaRo.Core.ViewModels.PatientsAndVisitors;
using teltaRo.Core.ViewModels.PCR;
using teltaRo.Core.Security.Contract.Dto;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using FFImageLoading;

namespace teltaRo.Core.ViewModels.Home
{
    public class MainViewModel : BaseViewModel<Dictionary<string, object>, object>
    {
        Language _language;
        string _phoneNo = "+9650000000";
        List<string> _notifications = new List<string>();
        string _notificationString;
        MvxCommand _navigateCommand;
        MvxCommand _socialMediaCommand;
        MvxCommand _pcrTestCommand;
        MvxCommand _suitesCommand;
        string _selectedLanguage;
        MvxCommand _changeLanguageCommand;
        MvxCommand _loadCommand;
        MvxCommand _updateFcmTokenCommand;

        public MainViewModel()
        {
            // If a language was selected earlier, the entry with the same Id is used, otherwise
            // the first one. First throws if the list is empty or no Id matches.
            Languages = CoreHelper.GetAppLanguages();
            if (SelectedAppLanguage != null)
            {
                Language = Languages.First(x => x.Id == SelectedAppLanguage.Id);
            }
            else
            {
                Language = Languages.First();
            }
        }

        protected override void PrepareImpl(Dictionary<string, object> parameters)
        {
            // Only the "url" key is read. With null parameters or no such key, ImageUrl keeps its
            // value. The cast throws if the stored value is not a string.
            if (parameters != null && parameters.TryGetValue("url", out var url))
            {
                this.ImageUrl = (string)url;
            }
        }

        public Language Language
        {
            get => _language;
            set
            {
                // This compares references, so an equal but separate Language instance still
                // counts as a change and raises the notification.
                if (!ReferenceEquals(_language, value))
                {
                    _language = value;
                    RaisePropertyChanged(() => Language);
                }
            }
        }

        public String PhoneNumber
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

        public ICommand NavigateCommand
        {
            get
            {
                // The command is built once, so the view always gets the same instance.
                _navigateCommand = _navigateCommand ?? new MvxCommand(DoNavigateCommand);
                return _navigateCommand;
            }
        }

        public async void DoNavigateCommand()
        {
            // Uses Xamarin.Essentials Map to open the device map app at a fixed location.
            await Map.OpenAsync(new Location(29.343096, 48.0868088));
        }

        public virtual ICommand SocialMediaCommand
        {
            get
            {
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
            // A user with Id 0 counts as not logged in. The alert language follows IsArabic, and
            // then the login screen opens instead of the PCR screen.
            if (CurrentUser == null || CurrentUser.Id == 0)
            {
                await Prompt.AlertAsync(IsArabic ? "يرجى تسجيل الدخول لحجز اختبار PCR" : "Please login to book a PCR Test", "", "OK");
                await NavigationService.Navigate<LoginViewModel>();
                return;
            }
            await NavigationService.Navigate<PCRTestViewModel>();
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
            Dictionary<string, object> parameter = new Dictionary<string, object>();
            // Passes "Suites" under the "parent" key to the target screen.
            parameter.Add("parent", "Suites");
            NavigationService.Navigate<PatientsAndVisitorsViewModel, Dictionary<string, object>>(parameter);
        }

        public String SelectedLanguage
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

        public async void DoChangeLanguageCommand()
        {
            // Any stored name other than "Arabic", including no stored name, selects Id 2. For
            // example, with "Arabic" stored, Id 1 is chosen, and its LangName is later saved under
            // AppLanguageKey. The next tap then compares that name with "Arabic".
            if (KeyDataService.Find<string>(BaseViewModel.AppLanguageKey) == "Arabic")
            {
                Language = Languages.First(x => x.Id == 1);
            }
            else
            {
                Language = Languages.First(x => x.Id == 2);
            }
            // Resources are loaded before TextSource is raised, so bound texts read the new
            // strings.
            Builder.LoadResources(Language.LangCode);
            SelectedAppLanguage = Language;
            SelectedLanguage = Language.LangName;
            await RaisePropertyChanged(() => TextSource);
            // Both the Language object and its name are saved. The next switch only checks the
            // name stored under AppLanguageKey.
            KeyDataService.Save(BaseViewModel.SelectedLanguageKey, Language);
            KeyDataService.Save(BaseViewModel.AppLanguageKey, SelectedLanguage);
            Session.Add(BaseViewModel.AppLanguageKey, SelectedLanguage);
            Dictionary<string, object> parameter = new Dictionary<string, object>();
            parameter.Add("Refresh", true);
            // Opens a new MainViewModel with Refresh set to true, so the screen is built again in
            // the new language.
            await NavigationService.Navigate<MainViewModel, Dictionary<string, object>>(parameter);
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
            // When online, DoLoad runs on a thread-pool task and banners are not read here. When
            // offline, local banners are used, and a null result leaves the current BannerContents
            // unchanged.
            if (IsOnline)
            {
                Task.Run(() =>
                {
                    DoLoad();
                });
                return;
            }
            var banners = GetBanners();
            if (banners != null)
            {
                BannerContents = banners;
            }
        }

        public void DoLoad()
        {
            // The Id is read before the task starts. It is null when no user is logged in and is
            // passed to CreateLoginHistory as is.
            var userId = CurrentUser?.Id;
            Task.Run(()=> CreateLoginHistory(userId));
        }

        public ICommand UpdateFcmTokenCommand
        {
            get
            {
                _updateFcmTokenCommand = _updateFcmTokenCommand ?? new MvxCommand(DoUpdateFcmTokenCommand);
                return _updateFcmTokenCommand;
            }
        }

        void DoUpdateFcmTokenCommand()
        {
            // Runs without awaiting, so the command returns at once and any failure is handled
            // inside UpdateFcmToken.
            Task.Run(() =>
            {
                UpdateFcmToken();
            });
        }

        public async void UpdateFcmToken()
        {
            try
            {
                // Nothing is sent without a logged-in user or with an empty token.
                if (CurrentUser == null) return;
                if (String.IsNullOrEmpty(FcmToken)) return;
                var fcmToken = new FcmTokenDto
                {
                    UserId = CurrentUser.Id,
                    FcmToken = FcmToken
                };
                await RefitClient.UpdateFcmToken(fcmToken);
            }
            catch (Exception ex)
            {
                // Any exception, network failures included, goes to ExceptionHandler with the
                // "msgConnectionError" key.
                ExceptionHandler.HandleException(ex, "msgConnectionError", true);
            }

        }

    }
}
