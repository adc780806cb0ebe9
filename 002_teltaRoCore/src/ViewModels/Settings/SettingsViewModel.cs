/*
 * Backs the settings screen. It picks the current language from the app's language list. Its save
 * command reloads localized resources, stores the language name in persistent key data and in the
 * session, then navigates to MainViewModel with a refresh flag. The terms and privacy commands
 * both open TermsConditionViewModel, and a single boolean flag in the navigation dictionary tells
 * it which content to show.
 */
namespace teltaRo.Core.ViewModels.Settings
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Input;

    using MvvmCross.Commands;
    using MvvmCross.ViewModels;

    using teltaRo.Core.ViewModels.Common;
    using teltaRo.Core.ViewModels.Home;
    using teltaRo.Core.Localization;
    using System;
    using MvvmCross.Localization;

    public class SettingsViewModel : BaseViewModel
    {
        /// <summary>
        /// The previously selected app language is matched by Id rather than by reference, because
        /// the list is newly built here. First throws if the list is empty or if no entry has that
        /// Id. With no prior selection, the first language in the list is used.
        /// </summary>
        public SettingsViewModel()
        {
            this.Languages = CoreHelper.GetAppLanguages();
            if (this.SelectedAppLanguage != null)
            {
                this.Language = this.Languages.First(x => x.Id == this.SelectedAppLanguage.Id);
                this.SelectedLanguage = this.Language.LangName;
            }
            else
            {
                this.Language = this.Languages.First();
                this.SelectedLanguage = this.Language.LangName;
            }
        }

        public void Init()
        {
        }

        private Language _language;

        /// <summary>
        /// Setting a different Language also copies its LangName into SelectedLanguage, so the two
        /// stay in step. A null value would throw when LangName is read.
        /// </summary>
        public Language Language
        {
            get
            {
                return this._language;
            }
            set
            {
                if (this._language != value)
                {
                    this._language = value;
                    this.SelectedLanguage = this._language.LangName;
                    this.RaisePropertyChanged(() => this.Language);
                }
            }
        }

        private string _selectedLanguage;

        /// <summary>
        /// Raises a change notification on every set, even when the value is unchanged.
        /// </summary>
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

        private MvxCommand _saveCommand;

        /// <summary>
        /// The command is created on first read and reused afterwards.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                this._saveCommand = this._saveCommand ?? new MvxCommand(this.DoSaveCommand);
                return this._saveCommand;
            }
        }

        /// <summary>
        /// The language applied comes from the value stored under AppLanguageKey, not from the
        /// current Language property. A stored "Arabic" selects the entry with Id 1, and anything
        /// else selects the entry with Id 2.
        /// </summary>
        public async void DoSaveCommand()
        {
            if (KeyDataService.Find<string>(BaseViewModel.AppLanguageKey) == "Arabic")
            {
                this.Language = this.Languages.First(x => x.Id == 1);
            }
            else
            {
                this.Language = this.Languages.First(x => x.Id == 2);
            }
            // Resources must be loaded before TextSource is raised, so bindings that re-read it
            // get text in the new language.
            this.Builder.LoadResources(this.Language.LangCode);
            this.SelectedAppLanguage = this.Language;
            // Update the text source (the linked textsource for this texview will have changed)
            await this.RaisePropertyChanged(() => this.TextSource);

            // The Language setter has already put the new LangName into SelectedLanguage, so the
            // name saved here and added to the session is the one just applied.
            KeyDataService.Save("AppLanguage", this.SelectedLanguage);
            Session.Add(BaseViewModel.AppLanguageKey, this.SelectedLanguage);
            var navigateParams = new Dictionary<string, object>();
            navigateParams.Add("Refresh", true);
            await this.NavigationService.Navigate<MainViewModel, Dictionary<string, object>>(navigateParams);
        }

        private MvxCommand _termsConditionCommand;
        public ICommand TermsConditionCommand
        {
            get
            {
                this._termsConditionCommand = this._termsConditionCommand ?? new MvxCommand(this.DoTermsConditionCommand);
                return this._termsConditionCommand;
            }
        }

        public void DoTermsConditionCommand()
        {
            // Only the termsCondition key is set. TermsConditionViewModel reads it in PrepareImpl
            // and leaves Privacy false.
            var navigateParams = new Dictionary<string, object>();
            navigateParams.Add("termsCondition", true);
            this.NavigationService.Navigate<TermsConditionViewModel, Dictionary<string, object>>(navigateParams);
        }

        private MvxCommand _privacyCommand;
        public ICommand PrivacyCommand
        {
            get
            {
                this._privacyCommand = this._privacyCommand ?? new MvxCommand(this.DoPrivacyCommand);
                return this._privacyCommand;
            }
        }

        public void DoPrivacyCommand()
        {
            var navigateParams = new Dictionary<string, object>();
            // This goes to the same target as the terms command. The privacy key makes
            // TermsConditionViewModel set Privacy and leave TermsCondition false.
            navigateParams.Add("privacy", true);
            this.NavigationService.Navigate<TermsConditionViewModel, Dictionary<string, object>>(navigateParams);
        }
    }
}
