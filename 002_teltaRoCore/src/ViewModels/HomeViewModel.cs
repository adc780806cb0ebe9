/*
 * Drives the home screen: it loads banners, departments, notifications and four home options, and
 * turns taps into navigation to other view models. DoLoadCommand picks the data path: online, it
 * runs DoLoad on a background task, which calls the home-data endpoint and fills the bound
 * properties; offline, it falls back to locally stored banners. Each command is created on first
 * read and cached in its field. Tap handlers pass context to the next view model either as a
 * parameter dictionary or as a Session entry. The app language is shared through
 * SelectedAppLanguage, KeyDataService and Session, and changing it reloads text resources and
 * reopens the main view.
 */
using System;
namespace teltaRo.Core.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;

    using MvvmCross.Commands;
    using MvvmCross.Localization;

    using teltaRo.Core.Core.ExceptionHandling;
    using teltaRo.Core.CommonBusiness.Contract.Dto;
    using teltaRo.Core.Department.Contract.Dto;
    using teltaRo.Core.Home.Contract.Dto;
    using teltaRo.Core.Localization;
    using teltaRo.Core.Messages;
    using teltaRo.Core.Security.Contract.Dto;
    using teltaRo.Core.ViewModels.Common;
    using teltaRo.Core.ViewModels.Departments;
    using teltaRo.Core.ViewModels.Home;
    using teltaRo.Core.ViewModels.PatientsAndVisitors;
    using teltaRo.Core.ViewModels.PCR;

    public class HomeViewModel : BaseViewModel
    {
        private string _phoneNo = "+9650000000";

        private List<string> _notifications = new List<string>();

        private string _notificationString;
     
        private MvxCommand _socialMediaCommand;

        private MvxCommand _pcrTestCommand;

        private MvxCommand _suitesCommand;

        private string _selectedLanguage;

        private MvxCommand _changeLanguageCommand;

        private List<DepartmentDto> _departments;

        private MvxCommand<DepartmentDto> _departmentCommand;

        private List<HomeOptionDto> _HomeOptions;

        private MvxCommand<HomeOptionDto> _homeOptionCommand;
        private MvxCommand _loadCommand;

        /// <summary>
        /// Swaps SelectedAppLanguage for the entry with the same Id from the freshly read language
        /// list, so later Id comparisons and LangCode reads use that list's object; First throws if
        /// no entry matches, and with no language selected yet the first listed language becomes
        /// the default.
        /// </summary>
        public HomeViewModel()
        {
            this.Languages = CoreHelper.GetAppLanguages();
            if (this.SelectedAppLanguage != null)
            {
                this.SelectedAppLanguage = this.Languages.First(x => x.Id == this.SelectedAppLanguage.Id);
            }
            else
            {
                this.SelectedAppLanguage = this.Languages.First();
            }
        }

        public string PhoneNumber
        {
            get
            {
                return this._phoneNo;
            }

            set
            {
                this._phoneNo = value;
                this.RaisePropertyChanged(() => this.PhoneNumber);
            }
        }

        public List<string> Notifications
        {
            get
            {
                return this._notifications;
            }
            set
            {
                this._notifications = value;
                this.RaisePropertyChanged(() => this.Notifications);
            }
        }

        public string NotificationString
        {            
            get
            {
                return this._notificationString;
            }
            set
            {
                this._notificationString = value;
                this.RaisePropertyChanged(() => this.NotificationString);
            }
        }

        public virtual ICommand SocialMediaCommand
        {
            get
            {
                // The null-coalescing assignment builds the command on the first get only, so
                // every later read returns the same instance; the other command properties follow
                // the same pattern.
                this._socialMediaCommand = this._socialMediaCommand ?? new MvxCommand(this.DoSocialMediaCommand);
                return this._socialMediaCommand;
            }
        }

        public void DoSocialMediaCommand()
        {
            this.NavigationService.Navigate<SocialMediaViewModel>();
        }

        public virtual ICommand PcrTestCommand
        {
            get
            {
                this._pcrTestCommand = this._pcrTestCommand ?? new MvxCommand(this.DoPcrTestCommand);
                return this._pcrTestCommand;
            }
        }

        public async void DoPcrTestCommand()
        {
            // A user counts as logged out when there is no CurrentUser or its Id is 0; in that
            // case the alert is awaited before the login screen opens, so the message is dismissed
            // first.
            if (this.CurrentUser == null || this.CurrentUser.Id == 0)
            {
                await Prompt.AlertAsync(
                    IsArabic ? "يرجى تسجيل الدخول لحجز اختبار PCR" : "Please login to book a PCR Test",
                    "",
                    "OK");
                await this.NavigationService.Navigate<teltaRo.Core.ViewModels.Login.LoginViewModel>();
            }
            else
                await this.NavigationService.Navigate<PCRTestViewModel>();
        }

        public virtual ICommand SuitesCommand
        {
            get
            {
                this._suitesCommand = this._suitesCommand ?? new MvxCommand(this.DoSuitesCommand);
                return this._suitesCommand;
            }
        }

        public void DoSuitesCommand()
        {
            // PatientsAndVisitorsViewModel receives its context through the "parent" key, here set
            // to "Suites"; home option 1 reuses this method.
            var navigateParams = new Dictionary<string, object>();
            navigateParams.Add("parent", "Suites");
            this.NavigationService.Navigate<PatientsAndVisitorsViewModel, Dictionary<string, object>>(navigateParams);
        }

        public string SelectedLanguage
        {
            get
            {
                return this._selectedLanguage;
            }
            set
            {
                this._selectedLanguage = value;
                this.RaisePropertyChanged(() => this.SelectedLanguage);
            }
        }
        public ICommand ChangeLanguageCommand
        {
            get
            {
                this._changeLanguageCommand = this._changeLanguageCommand ?? new MvxCommand(this.DoChangeLanguageCommand);
                return this._changeLanguageCommand;
            }
        }

        public async void DoChangeLanguageCommand()
        {
            // Toggles between the languages with Id 1 and Id 2: Id 1 switches to 2, and any other
            // Id, including 2, switches to 1.
            if (this.SelectedAppLanguage.Id == 1)
            {
                this.SelectedAppLanguage = CoreHelper.GetAppLanguages().Where(x => x.Id == 2).FirstOrDefault();
            }
            else
            {
                this.SelectedAppLanguage = CoreHelper.GetAppLanguages().Where(x => x.Id == 1).FirstOrDefault();
            }

            // Resources are loaded for the new LangCode before TextSource is raised, so bindings
            // that re-read it pick up the new text rather than the old.
            this.Builder.LoadResources(this.SelectedAppLanguage.LangCode);
            // Update the text source (the linked textsource for this texview will have changed)
            await this.RaisePropertyChanged(() => this.TextSource);

            // The language name is written both to persistent key data and to the in-memory
            // Session, and only then is MainViewModel opened with Refresh set to true.
            KeyDataService.Save(BaseViewModel.AppLanguageKey, this.SelectedAppLanguage.LangName);
            Session.Add(BaseViewModel.AppLanguageKey, this.SelectedAppLanguage.LangName);

            var navigateParams = new Dictionary<string, object>();
            navigateParams.Add("Refresh", true);
            await this.NavigationService.Navigate<MainViewModel, Dictionary<string, object>>(navigateParams);
        }


        public List<DepartmentDto> Departments
        {
            get
            {
                return this._departments;
            }
            set
            {
                this._departments = value;
                this.RaisePropertyChanged(() => this.Departments);
            }
        }

        public virtual ICommand DepartmentCommand
        {
            get
            {
                this._departmentCommand = this._departmentCommand ?? new MvxCommand<DepartmentDto>(this.DoDepartmentCommand);
                return this._departmentCommand;
            }
        }

        public void DoDepartmentCommand(DepartmentDto selectedDepartment)
        {
            // The selected department is stored in Session under "SelectedDepartment" before
            // navigating, because DepartmentHeadingsListViewModel is opened without parameters.
            Session.Add("SelectedDepartment", selectedDepartment);
            this.NavigationService.Navigate<DepartmentHeadingsListViewModel>();
        }

        public List<HomeOptionDto> HomeOptions
        {
            get
            {
                return this._HomeOptions;
            }
            set
            {
                this._HomeOptions = value;
                this.RaisePropertyChanged(() => this.HomeOptions);
            }
        }

        public virtual ICommand HomeOptionCommand
        {
            get
            {
                this._homeOptionCommand = this._homeOptionCommand ?? new MvxCommand<HomeOptionDto>(this.DoHomeOptionCommand);
                return this._homeOptionCommand;
            }
        }

        /// <summary>
        /// Dispatches on the option Id, which must match the Ids 1 to 4 assigned when DoLoad builds
        /// HomeOptions; any other Id does nothing, and a null option throws on the Id read.
        /// </summary>
        private void DoHomeOptionCommand(HomeOptionDto option)
        {
            if (option.Id == 1)
            {
                this.DoSuitesCommand();
            }
            else if (option.Id == 2)
            {
                this.DoPcrTestCommand();
            }
            else if(option.Id == 3)
            {
                this.DoClinicsCommand();
            }
            else if (option.Id == 4)
            {
                this.DoAboutUsCommand();
            }
        }
        private void DoClinicsCommand()
        {
            this.NavigationService.Navigate<ClinicsViewModel>();
        }
        public ICommand LoadCommand
        {
            get
            {
                this._loadCommand = this._loadCommand ?? new MvxCommand(this.DoLoadCommand);
                return this._loadCommand;
            }
        }

        public void DoLoadCommand()
        {
            // Online, DoLoad runs on a thread-pool task, so this method returns at once without
            // waiting for the data.
            if (IsOnline)
            {
                Task.Run(() =>
                {
                    this.DoLoad();
                });
            }
            else
            {
                var localBanners = this.GetBanners();

                // If no local banners are found, BannerContents keeps whatever it already held.
                if (localBanners != null)
                {
                    this.BannerContents = localBanners;
                }
            }
        }

        public async void DoLoad()
        {
            // The busy indicator is switched on here and off after the catch block, so it is
            // cleared whether the request succeeds, returns invalid data or throws.
            this.Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });
            try
            {
                // An anonymous user is sent as a null UserId rather than 0.
                var userSearchDto = new UserSearchDto
                {
                    UserId = this.CurrentUser == null ? new int?() : this.CurrentUser.Id,
                };

                var response = await this.RefitClient.GetHomeData(userSearchDto);

                // Properties are updated only when the response is valid and carries data;
                // otherwise the screen keeps its previous values.
                if (response.IsValid)
                {
                    if (response.Data != null)
                    {
                        this.BannerContents = response.Data.Banners;
                        this.Departments = response.Data.Departments;
                        this.Notifications = response.Data.Notifications;
                        if(Notifications!=null && Notifications.Count>0)
                        {
                            // Appends the separator to the last notification inside the list
                            // itself, so after the join every entry, including the last, is
                            // followed by three tabs: ["A","B"] becomes "A\t\t\tB\t\t\t".
                            Notifications[this.Notifications.Count - 1] = Notifications[this.Notifications.Count - 1] + "\t\t\t";

                            NotificationString = String.Join("\t\t\t", Notifications);

                        }
                        // Saves the feedback URL from the response under FeedbackUrlKey so it can
                        // be read later.
                        KeyDataService.Save(BaseViewModel.FeedbackUrlKey, response.Data.FeedbackUrl);

                        // A new list is built on every successful load, with fixed Ids 1 to 4 that
                        // DoHomeOptionCommand maps to Suites, PCR, Clinics and About Us; titles
                        // switch on IsArabic when the list is built.
                        HomeOptions = new List<HomeOptionDto>();
                        HomeOptions.Add(new HomeOptionDto()
                        {
                            Id = 1,
                            TitleName = IsArabic ? "الغرف والأجنحة" : "Rooms & Suites",
                            IconName = "home_suites.png",
                            Desc = "Lorem Ipsum is simply dummy text of the printing and typesetting industry."
                        });
                        HomeOptions.Add(new HomeOptionDto()
                        {
                            Id = 2,
                            TitleName = IsArabic ? "PCR" : "PCR",
                            IconName = "pcr_home.png",
                            Desc = "Lorem Ipsum is simply dummy text of the printing and typesetting industry."
                        });
                        HomeOptions.Add(new HomeOptionDto()
                        {
                            Id = 3,
                            TitleName = IsArabic ? "عيادات المواساة" : "Solvizo Clinics",
                            IconName = "ic_healthCarePackage.png",
                            Desc = "Lorem Ipsum is simply dummy text of the printing and typesetting industry."
                        });
                        HomeOptions.Add(new HomeOptionDto()
                        {
                            Id = 4,
                            TitleName = IsArabic ? "من نحن" : "About Us",
                            IconName = "home_aboutus.png",
                            Desc = "Lorem Ipsum is simply dummy text of the printing and typesetting industry."
                        });

                    }
                }
            }
            catch(Exception ex)
            {
                // Any failure in the request or in processing is routed to HandleException with
                // the "msgConnectionError" message key instead of propagating.
                ex.HandleException("msgConnectionError");
            }

            this.Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
        }
    }
}
