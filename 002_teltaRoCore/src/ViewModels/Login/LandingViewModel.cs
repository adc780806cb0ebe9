/*
 * Backs the landing screen: it restores or defaults the app language and offers commands that
 * navigate to the login or sign-up screens. Init picks the language from the session, and every
 * assignment to SelectedLanguage writes it back to both stores.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using teltaRo.Core.ViewModels.Common;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;

namespace teltaRo.Core.ViewModels.Login
{
    public class LandingViewModel : BaseViewModel
    {
        private IMvxMessenger Messenger { get; set; }
        List<string> _languages = new List<string>() { "English", "Arabic" };
        public LandingViewModel()
        {
           
        }

        public async void Init()
        {
            // An empty or missing session value falls back to the first entry of Languages, which
            // is "English" with the default list.
            var appLanguage = Session.Get<string>(AppLanguageKey);
            SelectedLanguage = string.IsNullOrEmpty(appLanguage)
                                   ? Languages.First()
                                   : appLanguage;
        }

        public List<string> Languages
        {
            get => _languages;
            set
            {
                _languages = value;
                RaisePropertyChanged(() => Languages);
            }
        }

        string _selectedLanguage;
        public string SelectedLanguage
        {
            get => _selectedLanguage;
            set
            {
                _selectedLanguage = value;
                // Each set persists the value under "AppLanguage" and in the session, so the
                // assignment in Init also saves the default.
                KeyDataService.Save("AppLanguage", SelectedLanguage);
                Session.Add(AppLanguageKey, SelectedLanguage);
                RaisePropertyChanged(() => SelectedLanguage);
            }
        }

        MvxCommand _loginCommand;
        public ICommand LoginCommand
        {
            get
            {
                // Created on first read and cached, so bindings always get the same command
                // instance.
                _loginCommand = _loginCommand ?? new MvxCommand(DoLoginCommand);
                return _loginCommand;
            }
        }
        public void DoLoginCommand()
        {
            // Navigates with no parameter and does not wait for the returned task.
            NavigationService.Navigate<LoginViewModel>(null);
        }


        MvxCommand _signUpCommand;
        public ICommand SignUpCommand
        {
            get
            {
                _signUpCommand = _signUpCommand ?? new MvxCommand(DoSignUpCommand);
                return _signUpCommand;
            }
        }
        public void DoSignUpCommand()
        {
            NavigationService.Navigate<SignUpViewModel>(null);
        }
    }

}
