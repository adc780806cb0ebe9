/*
 * Builds the home area's navigation menu as a list of titled options, each paired with a handler,
 * and picks English or Arabic titles once at construction from IsArabic. The view binds to
 * NavigationOptions and reports a tap through NavigationSelectedCommand. That command finds the
 * handler from the option's position in the list, not from its ClickAction. Settings and Contact
 * Us move to other screens through NavigationService, while careers and feedback open web pages
 * with the Xamarin.Essentials browser.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using MvvmCross.Commands;
using teltaRo.Core.Home.Contract.Dto;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.Settings;
using Xamarin.Essentials;

namespace teltaRo.Core.ViewModels.Home
{
    public class NavigationListViewModel : BaseViewModel
    {
        /// <summary>
        /// Backing store for NavigationOptions. Only the constructor in this class assigns it.
        /// </summary>
        List<NavigationOptionDto> _navigationOptions;
        public List<NavigationOptionDto> NavigationOptions
        {
            get => _navigationOptions;
            // Raising change notification lets bound list controls redraw when the whole list is
            // replaced. Adding to or removing from the existing list does not trigger this setter.
            set { _navigationOptions = value; RaisePropertyChanged(() => NavigationOptions); }
        }

        public NavigationListViewModel()
        {
            // The language is checked only here, so a language change after construction leaves
            // the old titles in place until a new instance is created.
            if (!IsArabic)
                NavigationOptions = new List<NavigationOptionDto>
                {
                    new NavigationOptionDto
                    {
                        // The order of entries fixes the indexes 0 to 9 that
                        // DoNavigationSelectedCommand switches on. Reordering, inserting or
                        // removing an entry here means the switch must change too.
                        TitleName = "About Us",
                        ClickAction = DoAboutUsCommand
                    },
                    new NavigationOptionDto
                    {
                        TitleName = "News & Media",
                        ClickAction = DoMediaCommand
                    },
                    new NavigationOptionDto
                    {
                        TitleName = "Patients & Visitors",
                        ClickAction = DoPatientsCommand
                    },
                    new NavigationOptionDto
                    {
                        TitleName = "Patient Records",
                        ClickAction = DoPatientRecordsCommand
                    },
                    new NavigationOptionDto
                    {
                        TitleName = "Patient Education",
                        ClickAction = DoHeathInformationCommand
                    },
                    new NavigationOptionDto
                    {
                        TitleName = "Help Center",
                        ClickAction = DoHelpCenterCommand
                    },
                    new NavigationOptionDto
                    {
                        TitleName = "Achievement",
                        ClickAction = DoAchievementsCommand
                    },
                    new NavigationOptionDto
                    {
                        TitleName = "Settings",
                        ClickAction = DoSettingsCommand
                    },
                    new NavigationOptionDto
                    {
                        TitleName = "Contact Us",
                        ClickAction = DoContactUsCommand
                    },
                    new NavigationOptionDto
                    {
                        TitleName = "Feedback",
                        ClickAction = DoFeedbackCommand
                    },
                    
                };
            else
                NavigationOptions = new List<NavigationOptionDto>
                {
                    new NavigationOptionDto
                    {
                        // The Arabic list pairs the same handlers in the same order as the English
                        // list. This keeps one index map valid for both languages.
                        TitleName = "من نحن",
                        ClickAction = DoAboutUsCommand
                    },
                    new NavigationOptionDto
                    {
                        TitleName = "المركز الإعلامي",
                        ClickAction = DoMediaCommand
                    },
                    new NavigationOptionDto
                    {
                        TitleName = "المرضى والزوار",
                        ClickAction = DoPatientsCommand
                    },
                    new NavigationOptionDto
                    {
                        TitleName = "سجلات المرضى",
                        ClickAction = DoPatientRecordsCommand
                    },
                    new NavigationOptionDto
                    {
                        TitleName = "معلومات صحية",
                        ClickAction = DoHeathInformationCommand
                    },
                    new NavigationOptionDto
                    {
                        TitleName = "مركز المساعدة",
                        ClickAction = DoHelpCenterCommand
                    },
                    new NavigationOptionDto
                    {
                        TitleName = "الإنجازات",
                        ClickAction = DoAchievementsCommand
                    },
                    new NavigationOptionDto
                    {
                        TitleName = "الإعدادات",
                        ClickAction = DoSettingsCommand
                    },
                    new NavigationOptionDto
                    {
                        TitleName = "اتصل بنا",
                        ClickAction = DoContactUsCommand
                    },
                                       new NavigationOptionDto
                    {
                        TitleName = "استجابة",
                        ClickAction = DoFeedbackCommand
                    }
                    
                };


               
        }

        MvxCommand<NavigationOptionDto> _navigationSelectedCommand;
        /// <summary>
        /// The command is created on first access and cached, so every later read returns the same
        /// instance.
        /// </summary>
        public ICommand NavigationSelectedCommand => _navigationSelectedCommand = _navigationSelectedCommand ?? new MvxCommand<NavigationOptionDto>(DoNavigationSelectedCommand);
        void DoNavigationSelectedCommand(NavigationOptionDto option)
        {
            // The position is looked up in the current list. For example, tapping the eighth entry
            // gives index 7, which runs DoSettingsCommand in either language.
            var index = NavigationOptions.IndexOf(option);
            switch (index)
            {
                case 0:
                    DoAboutUsCommand();
                    break;

                case 1:
                    DoMediaCommand();
                    break;
                case 2:
                    DoPatientsCommand();
                    break;
                case 3:
                    DoPatientRecordsCommand();
                    break;
                case 4:
                    DoHeathInformationCommand();
                    break;
                case 5:
                    DoHelpCenterCommand();
                    break;
                case 6:
                    DoAchievementsCommand();
                    break;
                case 7:
                    DoSettingsCommand();
                    break;
                case 8:
                    DoContactUsCommand();
                    break;
                case 9:
                    DoFeedbackCommand();
                    break;
                // An option not found in the list gives -1 from IndexOf and lands here, so nothing
                // happens. Any index past 9 also does nothing.
                default:
                    break;

            }

        }

        MvxCommand _careersCommand;
        /// <summary>
        /// Same lazy caching as the other commands. Being virtual lets a subclass supply a
        /// different command.
        /// </summary>
        public virtual ICommand CareersCommand => _careersCommand = _careersCommand ?? new MvxCommand(DoCareersCommand);
        public void DoCareersCommand()
        {
            // Opens a fixed careers page. The returned task is not awaited, so the method returns
            // before the browser opens.
            Browser.OpenAsync("http://www.hospital.example/careers.aspx");
        }

        MvxCommand _settingsCommand;
        /// <summary>
        /// Cached like CareersCommand. It wraps the same DoSettingsCommand that the menu's index 7
        /// calls.
        /// </summary>
        public virtual ICommand SettingsCommand => _settingsCommand = _settingsCommand ?? new MvxCommand(DoSettingsCommand);
        public void DoSettingsCommand()
        {
            NavigationService.Navigate<SettingsViewModel>();
        }

        public async void DoFeedbackCommand()
        {
            // A URL stored under FeedbackUrlKey takes priority over the built-in address.
            var url = KeyDataService.Find<string>(FeedbackUrlKey);
            // A missing or empty stored value falls back to the fixed feedback address.
            if (string.IsNullOrEmpty(url))
                url = "https://smiley.link/PSBWQ";


            // SystemPreferred asks Xamarin.Essentials to use the platform's in-app browser where
            // one is available, rather than switching to a separate browser app.
            await Browser.OpenAsync(url, BrowserLaunchMode.SystemPreferred);

        }

        MvxCommand _contactUsCommand;
        public virtual ICommand ContactUsCommand => _contactUsCommand = _contactUsCommand ?? new MvxCommand(DoContactUsCommand);
        public void DoContactUsCommand()
        {
            // Reached both from ContactUsCommand and from the menu entry at index 8.
            NavigationService.Navigate<ContactUsViewModel>();
        }
    }
}
