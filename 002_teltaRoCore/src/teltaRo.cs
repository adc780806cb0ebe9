/*
 * Boots the MvvmCross application and picks its first screen. Initialize installs the resolver and
 * core services, then tries to restore a saved user and language from the key-data store into the
 * session. It then registers the text provider and dialogs and hands startup to AppStart. AppStart
 * loads text resources for the cached language, or for the first app language when none is cached,
 * then navigates to the main view model. Both classes read the store through the resolver set in
 * RegisterCoreServices.
 */
using teltaRo.Core.CommonBusiness;
using teltaRo.Core.CommonBusiness.Services;
using teltaRo.Core.Common.Core;
using teltaRo.Core.FilePicker;
using teltaRo.Core.Security.Contract.Dto;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.Login;
using MvvmCross;
using MvvmCross.Localization;
using MvvmCross.Navigation;
using MvvmCross.Plugin.JsonLocalization;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace teltaRo.Core
{
    public class App : MvvmCross.ViewModels.MvxApplication
    {
        #region objects

        public IKeyDataService KeyDataService => Common.Core.Resolver.CurrentResolver.Resolve<IKeyDataService>();

        #endregion

        public override void Initialize()
        {
            // Must run first: the session restore below resolves IKeyDataService through
            // Resolver.CurrentResolver, which this call assigns.
            RegisterCoreServices();

            // Any failure while restoring the saved session is swallowed, so startup goes on with
            // an empty session.
            try
            {

                var localUser = GetLocalUser();
                if (localUser != null)
                {
                    // The language is stored in the session only when a user was found, and it can
                    // be null if none was saved.
                    var appLanguage = GetAppLanguage();
                    //Load Local Session
                   
                    Common.Session.BaseAppSession.Current.Add("CurrentUser", localUser);

                    Common.Session.BaseAppSession.Current.Add("AppLanguage", appLanguage);

                }
            }
            catch (Exception)
            {
                // ignored
            }


            // Registers the text provider, which AppStart later resolves to load language
            // resources.
            InitializeLanguage();

            Mvx.IoCProvider.RegisterSingleton(() => Acr.UserDialogs.UserDialogs.Instance);
            RegisterCustomAppStart<AppStart>();
        }

        private void RegisterCoreServices()
        {
            // Set before the next line, which resolves IAlneliaEventHandler through it.
            Resolver.CurrentResolver = new MvvmCrossDependencyResolver();
            AlneliaEventHandler.CurrentHandler = Resolver.CurrentResolver.Resolve<IAlneliaEventHandler>();

            Mvx.IoCProvider.RegisterSingleton<IAppConstants>(new TeltaRoConstant());
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IKeyDataService, KeyDataService>();
            Core.ExceptionHandling.Configuration.Configure();

            Mvx.LazyConstructAndRegisterSingleton<IFilePickerService, FilePickerService>();
        }

        private void InitializeLanguage()
        {
            var builder = new TextProviderBuilder();

            Mvx.IoCProvider.RegisterSingleton<IMvxTextProviderBuilder>(builder);

            Mvx.IoCProvider.RegisterSingleton<IMvxTextProvider>(builder.TextProvider);
        }

        public Security.Contract.Dto.UserDto GetLocalUser()
        {
            // Runs the lookup on a thread-pool task and blocks on Result until it finishes.
            return System.Threading.Tasks.Task.Run(() => GetUser()).Result;
        }

        private async Task<UserDto> GetUser()
        {
            try
            {

                // A missing key surfaces as KeyNotFoundException, which is turned into a null
                // result.
                return KeyDataService.Find<Security.Contract.Dto.UserDto>("CurrentUser");
            }
            catch (System.Collections.Generic.KeyNotFoundException)
            {
                // ignored
            }

            return null;
        }

        private string GetAppLanguage()
        {
            return System.Threading.Tasks.Task.Run(() => GetLanguage()).Result;
        }

        private async Task<string> GetLanguage()
        {
            try
            {

                return KeyDataService.Find<string>("AppLanguage");
            }
            catch (KeyNotFoundException)
            {
                // ignored
            }

            return null;
        }
    }


    public class AppStart : MvvmCross.ViewModels.MvxAppStart
    {

        public IKeyDataService KeyDataService => Common.Core.Resolver.CurrentResolver.Resolve<IKeyDataService>();
        public AppStart(IMvxApplication application, IMvxNavigationService navigationService) : base(application, navigationService) { }


        protected override Task NavigateToFirstViewModel(object hint = null)
        {

            var resourceLocator = Common.Core.Resolver.CurrentResolver.Resolve<IMvxTextProviderBuilder>();

            // Reads the language stored under BaseViewModel.SelectedLanguageKey, a different entry
            // from the AppLanguage key restored in Initialize.
            var cachedLanguage = KeyDataService.Find<Localization.Language>(BaseViewModel.SelectedLanguageKey);
            if (cachedLanguage != null)
            {

                resourceLocator.LoadResources(cachedLanguage.LangCode);

                // A cached language whose Id is 2 also sets the static IsArabicLanguage flag on
                // BaseViewModel.
                if (cachedLanguage.Id == 2)
                {

                    BaseViewModel.IsArabicLanguage = true;
                }
            }
            else
            {
                var languages = CoreHelper.GetAppLanguages();
                // With no cached choice, the first entry from GetAppLanguages supplies the
                // language code to load.
                resourceLocator.LoadResources(languages[0].LangCode);
            }

            return NavigationService.Navigate<ViewModels.Home.MainViewModel>();
        }
    }
}
