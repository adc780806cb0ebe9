/*
 * Shared base for the app's MvvmCross view models. It provides lazily built navigation commands,
 * access to the session and the key store, language switching, logout and an app-version check.
 * Services are resolved from the container on each property access, while the navigation service
 * is resolved once in the constructor and each instance builds its own REST client. Commands treat
 * a null current user, or one with an Id of 0, as logged out and send the user to the login
 * screen. Logout clears the in-memory session and wipes the local Realm database, but keeps the
 * app language and push token.
 */
using teltaRo.Core.ViewModels.Login;
using JetBrains.Annotations;
using MvvmCross.Commands;
using MvvmCross.Localization;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using teltaRo.Core.Common.Core;
using teltaRo.Core.Common.Core.CommonBusiness;
using static teltaRo.Core.Common.Core.Resolver;
using teltaRo.Core.Common.Session;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.CommonBusiness.DataObject;
using teltaRo.Core.CommonBusiness.Services;
using teltaRo.Core.Home.Contract.Dto;
using teltaRo.Core.Security.Contract.Dto;
using Realms;
using Refit;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Plugin.JsonLocalization;
using MvvmCross.Plugin.Messenger;
using teltaRo.Core.Core.ExceptionHandling;
using teltaRo.Core.Localization;
using teltaRo.Core.CommonBusiness.Contract;
using teltaRo.Core.ViewModels.HealthInformation;
using teltaRo.Core.ViewModels.HelpCenter;
using teltaRo.Core.ViewModels.Media;
using teltaRo.Core.ViewModels.AboutUs;
using teltaRo.Core.ViewModels.Home;
using teltaRo.Core.ViewModels.Departments;
using teltaRo.Core.ViewModels.Achievements;
using teltaRo.Core.ViewModels.PatientsAndVisitors;
using teltaRo.Core.ViewModels.PatientRecords;
using MvvmCross;
using Xamarin.Essentials;

namespace teltaRo.Core.ViewModels.Common
{
    public class BaseViewModel : MvxViewModel, IDisposable
    {
        #region variables
        /// <summary>
        /// Key names shared with the session and the key store. The same string must be used to
        /// read and to write a value, so renaming one breaks lookups of data saved earlier.
        /// </summary>
        protected static string CurrentUserKey = "CurrentUser";
        protected static string AppLanguageKey = "AppLanguage";
        protected static string ImagesListKey = "ImagesList";
        protected static string SelectedVideoKey = "SelectedVideo";
        protected static string FeedbackUrlKey = "FeedbackUrl";
        public static string SelectedLanguageKey = "SelectedLanguage";
        public static string FcmTokenKey = "FcmToken";
        /// <summary>
        /// Each view model instance builds its own REST client. The base address comes from the
        /// TELTARO_API_URL environment variable, or from the fallback string when that variable is
        /// unset.
        /// </summary>
        protected readonly ISolvizoApi _refitClient = RestService.For<ISolvizoApi>(Environment.GetEnvironmentVariable("TELTARO_API_URL") ?? "https://hospital-app.example/api");
        private string _facebookLink = "https://www.facebook.com/ExampleHospitalPage/";
        private string _twitterLink = "https://twitter.com/ExampleHospitalPage";
        private string _youtubeLink = "https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID";
        private string _instagramLink = "https://www.instagram.com/examplehospitalpage/";
        private string _snapchatLink = "";
        /// <summary>
        /// Declared here and not used by any member of this class.
        /// </summary>
        MvxSubscriptionToken _imageClickedToken;
        private List<BannerDto> _banners = new List<BannerDto>();
        private List<ContentDto> _bannerContents = new List<ContentDto>();
        MvxCommand _whatsappCommand;
        MvxCommand _snapChatCommand;
        MvxCommand<PhysicianDto> _requestAppointmentCommand;
        MvxCommand _acountCommand;
        MvxCommand _findDoctorCommand;
        MvxCommand _contactUsCommand;
        MvxCommand _departmentsCommand;
        MvxCommand _achievementsCommand;
        MvxCommand _patientsCommand;
        MvxCommand _patientRecordsCommand;
        MvxCommand _aboutUsCommand;
        MvxCommand _heathInformationCommand;
        MvxCommand _helpCenterCommand;
        MvxCommand _mediaCommand;
        MvxCommand _clinicsCommand;
        MvxCommand _homeCommand;
        MvxCommand _backCommand;
        public readonly IMvxNavigationService NavigationService;
        Language _language;
        private List<Language> _languages;
        MvxCommand _logoutCommand;
        MvxCommand _featureNotAvailableCommand;
        private string _imageUrl;
        MvxCommand _fullScreenCommand;
        private bool _shouldForceUpdate;
        MvxCommand _checkAppVersionCommand;
        /// <summary>
        /// Static, so it is shared by every view model. DoCheckAppVersionCommand clears it before
        /// its request, which lets callers check it to run the version check once per process.
        /// </summary>
        public static bool CheckAppVersion = true;
        #endregion Variables
        public BaseViewModel()
        {
            // Resolved once at construction, so derived constructors can navigate straight away.
            // The other services are instead resolved each time their property is read.
            NavigationService = MvvmCross.Mvx.IoCProvider.Resolve<IMvxNavigationService>();
        }
        #region Methods
        public IMvxTextProviderBuilder Builder
        {
            get
            {
                // Resolved on every read. ChangeLanguage uses it to load the resource file for the
                // chosen language code.
                return CurrentResolver.Resolve<IMvxTextProviderBuilder>();
            }
        }
        /// <summary>
        /// A new binder is built on every read. ChangeLanguage raises a change on this property so
        /// that bindings read it again and pick up the newly loaded texts.
        /// </summary>
        public IMvxLanguageBinder TextSource => new MvxLanguageBinder(Constants.Instance.GeneralNamespace, Constants.Instance.ResourceFileName);
        public virtual void Dispose()
        {
        }

        /// <summary>
        /// Dispose runs only when the view is really finishing. A view torn down with viewFinishing
        /// false, for example for a configuration change, keeps the view model's resources.
        /// </summary>
        public override void ViewDestroy(bool viewFinishing = true)
        {
            if (viewFinishing)
                Dispose();
        }

        public string Title { get; set; }

        #region Properties
        [PublicAPI]
        public static ulong RealmSchemaVersion => 0x01;

        protected virtual IAppSession Session
        {
            get
            {
                // Derived view models can override this to use another session. CurrentUser,
                // logout and the version check all go through it.
                return BaseAppSession.Current;
            }
        }

        public IKeyDataService KeyDataService
        {
            get
            {
                return CurrentResolver.Resolve<IKeyDataService>();
            }
        }

        protected virtual IMvxMessenger Messenger
        {
            get
            {
                return CurrentResolver.Resolve<IMvxMessenger>();
            }
        }

        public UserDto CurrentUser
        {
            get
            {
                // Read from the session on each access. After logout clears the session this
                // returns whatever Get gives for a missing key, which the login checks in this
                // class treat as logged out when it is null.
                return Session.Get<UserDto>(CurrentUserKey);
            }
        }

        protected ISolvizoApi RefitClient { get { return _refitClient; } }

        /// <summary>
        /// Static so that static members such as CanOpenViewModel can use it. It reads the
        /// persisted AppLanguage key, not SelectedAppLanguage or IsArabicLanguage. It returns false
        /// when nothing is stored and matches "Arabic" ignoring case, so "arabic" also gives true.
        /// </summary>
        public static bool IsArabic
        {
            get
            {
                var language = CurrentResolver.Resolve<IKeyDataService>().Find<string>(AppLanguageKey);

                if (String.IsNullOrEmpty(language))
                    return false;
                else
                    return language.Equals("Arabic", StringComparison.CurrentCultureIgnoreCase);
            }
        }

        /// <summary>
        /// Only full internet access counts. Limited, local-only or unknown access all give false.
        /// </summary>
        public bool IsOnline { get { return Connectivity.NetworkAccess == NetworkAccess.Internet; } }

        public ICalnetroPrompt Prompt { get { return CurrentResolver.Resolve<ICalnetroPrompt>(); } }

        public string FacebookLink
        {
            get => _facebookLink;
            // Each link setter raises a change notification, so a derived view model can replace a
            // default link and bound views will update.
            set
            {
                _facebookLink = value;
                RaisePropertyChanged(() => FacebookLink);
            }
        }

        public string TwitterLink
        {
            get => _twitterLink;
            set
            {
                _twitterLink = value;
                RaisePropertyChanged(() => TwitterLink);
            }
        }

        public string YoutubeLink
        {
            get => _youtubeLink;
            set
            {
                _youtubeLink = value;
                RaisePropertyChanged(() => YoutubeLink);
            }
        }

        public string InstagramLink
        {
            get => _instagramLink;
            set
            {
                _instagramLink = value;
                RaisePropertyChanged(() => InstagramLink);
            }
        }

        public string SnapchatLink
        {
            get => _snapchatLink;
            set
            {
                _snapchatLink = value;
                RaisePropertyChanged(() => SnapchatLink);
            }
        }

        /// <summary>
        /// Backed by the persistent key store rather than the session, so Session.Clear during
        /// logout does not touch it. Reading and writing both go through the key store, so there is
        /// no cached copy to keep in step.
        /// </summary>
        public string FcmToken
        {
            get => KeyDataService.Find<string>(FcmTokenKey);
            set
            {
                KeyDataService.Save<string>(FcmTokenKey, value);
            }
        }
        #endregion Properties

        #region Common Commands

        /// <summary>
        /// A new command is created on every read, unlike the cached commands below. The bound view
        /// passes the link as the command parameter.
        /// </summary>
        public ICommand SocialMediaClickCommand => new MvxCommand<string>(DoSocialMediaClickCommand);
        private void DoSocialMediaClickCommand(string link)
        {
            Browser.OpenAsync(link);
        }

        public virtual ICommand WhatsappCommand
        {
            get
            {
                // Most commands are created on first read and cached in a field, so a binding that
                // reads the property again gets the same instance. Overriding the virtual property
                // replaces the whole command.
                _whatsappCommand = _whatsappCommand ?? new MvxCommand(DoWhatsappCommand);
                return _whatsappCommand;
            }
        }

        /// <summary>
        /// Async void, so a failure to open the chat link cannot reach the caller. The catch turns
        /// it into a localized alert instead.
        /// </summary>
        async void DoWhatsappCommand()
        {
            try
            {
                await Browser.OpenAsync("https://wa.me/10000000000", BrowserLaunchMode.SystemPreferred);
            }
            catch (Exception)
            {
                Prompt.Alert(TextSource.GetText("msgWhatsAppError"), null, "", "OK");
            }
        }

        public virtual ICommand SnapchatCommand
        {
            get
            {
                _snapChatCommand = _snapChatCommand ?? new MvxCommand(DoSnapchatCommand);
                return _snapChatCommand;
            }
        }

        private void DoSnapchatCommand()
        {
            // The detail screen reads the image address from the "url" entry of the dictionary.
            var dict = new Dictionary<string, object>();
            dict.Add("url", "http://hospital-app.example/api/Images/Image/snapchat_detail.png");
            NavigationService.Navigate<SocialMediaDetailViewModel, Dictionary<string, object>>(dict);
        }
        
        public virtual ICommand RequestAppointmentCommand
        {
            get
            {
                _requestAppointmentCommand = _requestAppointmentCommand ?? new MvxCommand<PhysicianDto>(DoRequestAppointmentCommand);
                return _requestAppointmentCommand;
            }
        }

        /// <summary>
        /// There are three branches. A logged-out user gets a language-specific prompt and then the
        /// login screen. On Android the container screen opens and the physician argument is
        /// ignored. On other platforms the physician's Id is passed under "id" when a physician is
        /// given, and otherwise the request screen opens with no parameter.
        /// </summary>
        public async void DoRequestAppointmentCommand(PhysicianDto physician)
        {
            if (CurrentUser == null || CurrentUser.Id == 0)
            {
                await Prompt.AlertAsync(IsArabic ? "يرجى تسجيل الدخول لتحديد موعد." : "Please login to make an appointment.", "", "OK");
                await NavigationService.Navigate<LoginViewModel>();
            }
            else if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                await NavigationService.Navigate<RequestAppointmentContainerViewModel>();
            }
            else
            {
                if (physician != null)
                {
                    var dict = new Dictionary<string, object>();
                    dict.Add("id", physician.Id);
                    await NavigationService.Navigate<RequestAppointmentViewModel, Dictionary<string,object>>(dict);
                }
                else
                {
                    await NavigationService.Navigate<RequestAppointmentViewModel>();
                }
            }
        }

        /// <summary>
        /// A guard for derived view models that run their own appointment flow. It returns false
        /// after sending a logged-out user to login, so the caller should stop when it gets false.
        /// </summary>
        public async Task<bool> RequestAppointment()
        {
            if (CurrentUser == null || CurrentUser.Id == 0)
            {
                await Prompt.AlertAsync(IsArabic ? "يرجى تسجيل الدخول لتحديد موعد." : "Please login to make an appointment.", "", "OK");
                await NavigationService.Navigate<LoginViewModel>();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Works the same way as RequestAppointment, but with the account-specific prompt text.
        /// </summary>
        public async Task<bool> RequestAccount()
        {
            if (CurrentUser == null || CurrentUser.Id == 0)
            {
                await Prompt.AlertAsync(IsArabic ? "يرجى تسجيل الدخول لعرض الحساب." : "Please login to view account.", "", "OK");
                await NavigationService.Navigate<LoginViewModel>();
                return false;
            }

            return true;
        }

        public virtual ICommand AcountCommand
        {
            get
            {
                _acountCommand = _acountCommand ?? new MvxCommand(DoAcountCommand);
                return _acountCommand;
            }
        }

        /// <summary>
        /// The account screen opens only for a logged-in user. A null user or an Id of 0 is
        /// redirected to login after the prompt.
        /// </summary>
        public async void DoAcountCommand()
        {
            if (CurrentUser == null || CurrentUser.Id == 0)
            {
                await Prompt.AlertAsync(IsArabic ? "يرجى تسجيل الدخول لتحديد موعد." : "Please login to view account.", "", "OK");
                await NavigationService.Navigate<LoginViewModel>();
            }
            else
            {
                await NavigationService.Navigate<MyAccountViewModel>();
            }
        }

        public virtual ICommand FindDoctorCommand
        {
            get
            {
                _findDoctorCommand = _findDoctorCommand ?? new MvxCommand(DoFindDoctorCommand);

                return _findDoctorCommand;
            }
        }

        private void DoFindDoctorCommand()
        {
            NavigationService.Navigate<FindDoctorContainerViewModel>();
        }

        public virtual ICommand ContactUsCommand
        {
            get
            {
                _contactUsCommand = _contactUsCommand ?? new MvxCommand(DoContactUsCommand);

                return _contactUsCommand;
            }
        }

        private void DoContactUsCommand()
        {
            NavigationService.Navigate<ContactUsViewModel>();
        }

        public ICommand DepartmentsCommand
        {
            get
            {
                _departmentsCommand = _departmentsCommand ?? new MvxCommand(DoDepartmentsCommand);

                return _departmentsCommand;
            }
        }

        public void DoDepartmentsCommand()
        {
            NavigationService.Navigate<DepartmentsListViewModel>();
        }

        public ICommand AchievementsCommand
        {
            get
            {
                _achievementsCommand = _achievementsCommand ?? new MvxCommand(DoAchievementsCommand);

                return _achievementsCommand;
            }
        }

        public void DoAchievementsCommand()
        {
            NavigationService.Navigate<AchievementsListViewModel>();
        }

        public ICommand PatientsCommand
        {
            get
            {
                _patientsCommand = _patientsCommand ?? new MvxCommand(DoPatientsCommand);

                return _patientsCommand;
            }
        }

        public void DoPatientsCommand()
        {
            NavigationService.Navigate<PatientsAndVisitorsViewModel>();
        }

        public virtual ICommand PatientRecordsCommand
        {
            get
            {
                _patientRecordsCommand = _patientRecordsCommand ?? new MvxCommand(DoPatientRecordsCommand);

                return _patientRecordsCommand;
            }
        }

        /// <summary>
        /// Patient records need a logged-in user and a non-empty CivilId. A user without a CivilId
        /// is sent to the profile screen to add it, so the records screen is reached only when both
        /// checks pass.
        /// </summary>
        public async void DoPatientRecordsCommand()
        {
            if (CurrentUser == null || CurrentUser.Id == 0)
            {
                await Prompt.AlertAsync(IsArabic ? "يرجى تسجيل الدخول لعرض السجلات الطبية." : "Please login to view patient records.", "", "OK");
                await NavigationService.Navigate<LoginViewModel>();
            }
            else if (String.IsNullOrEmpty(CurrentUser.CivilId))
            {
                await Prompt.AlertAsync(TextSource.GetText("msgCivilIdMissingPrompt"), "", "OK");
                await NavigationService.Navigate<MyProfileViewModel>();
            }
            else
                await NavigationService.Navigate<PatientRecordsViewModel>();
        }

        public ICommand AboutUsCommand
        {
            get
            {
                _aboutUsCommand = _aboutUsCommand ?? new MvxCommand(DoAboutUsCommand);

                return _aboutUsCommand;
            }
        }

        public void DoAboutUsCommand()
        {
            NavigationService.Navigate<AboutUsListViewModel>();
        }

        public virtual ICommand HeathInformationCommand
        {
            get
            {
                _heathInformationCommand = _heathInformationCommand ?? new MvxCommand(DoHeathInformationCommand);

                return _heathInformationCommand;
            }
        }

        public void DoHeathInformationCommand()
        {
            NavigationService.Navigate<GuidelinesandLeafletsViewModel>();
        }

        public virtual ICommand HelpCenterCommand
        {
            get
            {
                _helpCenterCommand = _helpCenterCommand ?? new MvxCommand(DoHelpCenterCommand);

                return _helpCenterCommand;
            }
        }

        public void DoHelpCenterCommand()
        {
            NavigationService.Navigate<HelpCenterListViewModel>();
        }

        public virtual ICommand MediaCommand
        {
            get
            {
                _mediaCommand = _mediaCommand ?? new MvxCommand(DoMediaCommand);

                return _mediaCommand;
            }
        }

        public void DoMediaCommand()
        {
            NavigationService.Navigate<MediaViewModel>();
        }

        public ICommand ClinicsCommand
        {
            get
            {
                _clinicsCommand = _clinicsCommand ?? new MvxCommand(DoClinicsCommand);

                return _clinicsCommand;
            }
        }

        private void DoClinicsCommand()
        {
            NavigationService.Navigate<ClinicsViewModel>();
        }

        public ICommand HomeCommand
        {
            get
            {
                _homeCommand = _homeCommand ?? new MvxCommand(DoHomeCommand);

                return _homeCommand;
            }
        }

        public void DoHomeCommand()
        {
            NavigationService.Navigate<MainViewModel>();
        }

        public virtual ICommand BackCommand
        {
            get
            {
                _backCommand = _backCommand ?? new MvxCommand(DoBackCommand);

                return _backCommand;
            }
        }

        private void DoBackCommand()
        {
            // Closes this view model, so the back command in a derived view model pops that
            // specific screen.
            NavigationService.Close(this);
        }

        public Language SelectedAppLanguage
        {
            // The getter always reads the key store, while the setter compares against the cached
            // _language field. The first assignment after construction therefore always saves and
            // reloads resources, even when the value matches what is stored.
            get => KeyDataService.Find<Language>(SelectedLanguageKey);
            set
            {
                // Values are compared by Id. Setting a language with the same Id as the last one
                // set on this instance returns early and does nothing.
                if (_language != null && value.Id == _language.Id)
                    return;

                _language = value;
                KeyDataService.Save<Language>(SelectedLanguageKey, value);
                // An Id of 2 marks Arabic here. This static flag is separate from IsArabic, which
                // reads the AppLanguage key instead.
                IsArabicLanguage = _language.Id == 2;
                ChangeLanguage();
            }
        }

        public int SelectedLanguageId
        {
            get
            {
                // Gives 0 when no language has been stored, so callers can treat 0 as "none
                // selected".
                if (SelectedAppLanguage == null)
                    return 0;
                else
                    return SelectedAppLanguage.Id;
            }
        }

        public List<Language> Languages
        {
            get { return _languages; }
            set
            {
                _languages = value;
                RaisePropertyChanged(() => Languages);
            }
        }

        public static bool IsArabicLanguage { get; set; }

        void ChangeLanguage()
        {
            // Reads SelectedAppLanguage back from the key store. The save in the setter must
            // happen before this call, or the previous language code would be loaded.
            Builder.LoadResources(SelectedAppLanguage.LangCode);
            RaisePropertyChanged(() => TextSource);
        }

        public ICommand LogoutCommand
        {
            get
            {
                _logoutCommand = _logoutCommand ?? new MvxCommand(DoLogoutCommand);
                
                return _logoutCommand;
            }
        }

        public async void DoLogoutCommand()
        {
            // The prompt texts are chosen from IsArabic, not from the localized resources.
            string message = IsArabic ? "هل أنت متأكد أنك تريد الخروج الآن؟" : "Are you sure you want to logout now?";
            string title = IsArabic ? "تؤكد" : "Confirm";
            string okButton = IsArabic ? "نعم فعلا" : "Yes";
            string cancelButton = IsArabic ? "لا" : "No";

            bool confirm = await CurrentResolver.Resolve<ICalnetroPrompt>().ConfirmAsync(message, title, okButton, cancelButton);
            if (confirm)
            {
                // The push token is read before the session is cleared and the database is wiped,
                // so it is still known for the write-back and the server-side delete further down.
                var fcmToken = FcmToken;
                // Removes the logged-in user's image from the cache, so the next user does not see
                // it.
                CoreHelper.RemoveImageFromCache(CurrentUser.ImageUrl);
                // The language is taken out of the session before Session.Clear and added back
                // straight after, so the logged-out screens keep the current language.
                var appLanguage = Session.Get<string>(AppLanguageKey);

                Session.Clear();
                Session.Add(AppLanguageKey, appLanguage);

                try
                {
                    // Opens Realm with the class's schema version and deletes every object inside
                    // a write transaction. The using declaration disposes the instance when the
                    // try block ends.
                    var realmConfiguration = new RealmConfiguration { SchemaVersion = RealmSchemaVersion };
                    using var realm = Realm.GetInstance(realmConfiguration);
                    // Need a write transaction to delete any data.
                    realm.Write(() =>
                    {
                        realm.RemoveAll();
                    });

                    // The language is also written to the key store after the wipe. If the wipe
                    // throws, this save is skipped and the error goes to the handler.
                    KeyDataService.Save<string>(AppLanguageKey, appLanguage);
                }
                catch (Exception ex)
                {
                    ExceptionHandler.HandleException(ex, "", false);
                }


                // The captured token is written back to the key store after the wipe.
                FcmToken = fcmToken;
                // DeleteFcmToken is async void, so this awaited task finishes once the request has
                // started. Navigation to login therefore does not wait for the server's reply, and
                // failures are reported by DeleteFcmToken itself.
                await Task.Run(() =>
                {
                    DeleteFcmToken(fcmToken);
                });

                await NavigationService.Navigate<LoginViewModel>();
            }
        }

        public ICommand FeatureNotAvailableCommand
        {
            get
            {
                _featureNotAvailableCommand = _featureNotAvailableCommand ?? new MvxCommand(DoFeatureNotAvailableCommand);

                return _featureNotAvailableCommand;
            }
        }

        public async void DoFeatureNotAvailableCommand()
        {
            // The message text comes from the localized resources under msgFeatureNotAvailable.
            await Prompt.AlertAsync(TextSource.GetText("msgFeatureNotAvailable"), "", "OK");
        }
        #endregion Common Commands

		/// <summary>
		/// Banners and BannerContents start as empty lists, so bindings see an empty collection
		/// rather than null. Only replacing the whole list raises a change; adding items to it does
		/// not.
		/// </summary>
		public List<BannerDto> Banners
		{
			get => _banners;
			set
			{
				_banners = value;
                RaisePropertyChanged(()=>Banners);
			}
		}

        public List<ContentDto> BannerContents
        {
            get => _bannerContents;
            set
            {
                _bannerContents = value;
                RaisePropertyChanged(() => BannerContents);
            }
        }

        public string ImageUrl
        {
            get => _imageUrl;
            set
            {
                _imageUrl = value;
                RaisePropertyChanged(() => ImageUrl);                
            }
        }

        public ICommand FullScreenCommand
        {
            get
            {
                _fullScreenCommand = _fullScreenCommand ?? new MvxCommand(DoFullScreenCommand);
                return _fullScreenCommand;
            }
        }

        public void DoFullScreenCommand()
        {
            var dict = new Dictionary<string, object>();
            // The full-screen view reads "url" and "isSingleImage". This command always opens the
            // single image held in ImageUrl.
            dict.Add("url", ImageUrl);
            dict.Add("isSingleImage", true);
            NavigationService.Navigate<ImageFullScreenViewModel, Dictionary<string, object>>(dict);
        }

        /// <summary>
        /// Static, so it can be called before any view model instance exists. Only
        /// RequestAppointmentViewModel is gated, and only a null session user blocks it. A user
        /// with Id 0 passes, unlike the instance checks above.
        /// </summary>
        public static bool CanOpenViewModel(Type model)
        {
            if (model == typeof(RequestAppointmentViewModel) && BaseAppSession.Current.Get<UserDto>(CurrentUserKey) == null)
            {
                CurrentResolver.Resolve<ICalnetroPrompt>().Alert("Please login to make an appointment", null, "", "OK");
                return false;
            }

            return true;
        }

        public List<ContentDto> GetBanners()
        {
            // Runs the lookup on a thread-pool thread and blocks the caller until it returns.
            // GetLocalBanners never awaits, so the result is ready as soon as Find returns.
            var task = Task.Run(() =>
            {
                return GetLocalBanners().Result;
            });
            return task.Result;
        }

        private async Task<List<ContentDto>> GetLocalBanners()
        {
            try
            {
                // Returns the banner list stored under the literal key "Banners", or null when the
                // key store throws KeyNotFoundException for a missing key.
                return KeyDataService.Find<List<ContentDto>>("Banners");
            }
            catch (KeyNotFoundException)
            {
                return null;
            }
        }

        public async Task CreateLoginHistory(int? userId)
        {
            // Does nothing when offline, and no error is shown in that case. When online, it sends
            // the user Id, which may be null, together with the device info. A failed call is
            // reported through the handler with the msgConnectionError text.
            if (!IsOnline)
                return;

            try
            {
                LoginDto model = new LoginDto();
                model.UserId = userId;
                model.DeviceInfo = CoreHelper.GetDeviceInfo();
                await RefitClient.CreateLoginHistory(model);
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e, "msgConnectionError", true);
            }
        }

        public bool ShouldForceUpdate
        {
            get => _shouldForceUpdate;
            set {
                _shouldForceUpdate = value;
                RaisePropertyChanged(() => ShouldForceUpdate);
            }
        }

        public ICommand CheckAppVersionCommand
        {
            get
            {
                _checkAppVersionCommand = _checkAppVersionCommand ?? new MvxCommand(DoCheckAppVersionCommand);
                return _checkAppVersionCommand;
            }
        }

        private async void DoCheckAppVersionCommand()
        {
            // The static flag is cleared before the request. A failed or skipped check therefore
            // still counts as done, and a view model that tests CheckAppVersion will not run it
            // again.
            CheckAppVersion = false;
            try
            {
                AlneliaDeviceInfoDto model = CoreHelper.GetDeviceInfo();
                if (model == null)
                    return;

                var response = await RefitClient.CheckAppVersion(model);

                // Navigation happens only when the response is present, holds data, is valid and
                // is not already up to date.
                if(response != null && response.Data != null && response.IsValid)
                {
                    if (response.Data.IsUpdateToDate)
                        return;

                    ShouldForceUpdate = response.Data.ShouldForceUpdate;
                    // The version data is stored in the session under "AppVersion" and is also
                    // passed to the update screen as a navigation parameter.
                    Session.Add("AppVersion", response.Data);
                    var param = ShouldForceUpdate ? "true" : "false";

                    var dict = new Dictionary<string, object>();
                    dict.Add("AppVersion", response.Data);

                    // The force-update flag goes to the update screen as the string "true" or
                    // "false" under "clearStack" in the presentation bundle.
                    await NavigationService.Navigate<UpdateAppViewModel, Dictionary<string, object>>(dict, new MvvmCross.ViewModels.MvxBundle(new Dictionary<string, string>()
                    {
                        { "clearStack",param}
                    }));
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e, "msgConnectionError", true);
            };
        }

        /// <summary>
        /// Async void, so callers cannot await the server call. A failure is reported through the
        /// handler with the msgConnectionError text instead of being thrown.
        /// </summary>
        public async void DeleteFcmToken(string fcmToken)
        {
            try
            {
                FcmTokenDto model = new FcmTokenDto() { FcmToken = fcmToken };
                await RefitClient.DeleteFcmToken(model);
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e, "msgConnectionError", true);
            };
        }

		/// <summary>
		/// Any error from opening the browser is caught and ignored, so the caller gets no feedback
		/// when the link cannot be opened.
		/// </summary>
		public async Task OpenBrowser(string url)
		{
             try
             {
                 await Browser.OpenAsync(url);
             }
             catch (Exception)
             {

             };
		}
        #endregion
    }
}
