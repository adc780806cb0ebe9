/*
 * Configures the MvvmCross Android start-up for App: it supplies the presenter, fills the IoC
 * container with dialog, event-handler, prompt, picture-chooser and progress services, and starts
 * App Center crash and analytics reporting. The first-chance phase registers services early, and
 * the last-chance phase ties UserDialogs to the current activity and adds a device-info attachment
 * to crash reports.
 */
using System;
using Acr.UserDialogs;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using MvvmCross;
using MvvmCross.Logging;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Platforms.Android.Presenters;
using teltaRo.Android.Controls.Common;
using teltaRo.Android.Utilities;
using teltaRo.Android.Utilities.EventHandler;
using teltaRo.Core;
using teltaRo.Core.Common;
using teltaRo.Core.Common.Core;
using teltaRo.Core.Common.Core.CommonBusiness;
using Newtonsoft.Json;
using Syncfusion.Licensing;

namespace teltaRo.Android
{
    public class Setup : MvxAndroidSetup<App>
    {
        private Controls.Common.CalnetroProgress Progress { get; set; }

        protected override IMvxAndroidViewPresenter CreateViewPresenter()
        {
            return new PhonePresenter(base.GetViewAssemblies());
        }

        protected override void InitializeFirstChance()
        {
            base.InitializeFirstChance();

            // The factory overload lets UserDialogs.Instance be read when the service is first
            // resolved rather than at this point.
            Mvx.IoCProvider.RegisterSingleton<IUserDialogs>(() => UserDialogs.Instance);
            Mvx.IoCProvider.RegisterSingleton<IAlneliaEventHandler>(new AppCenterAlneliaEventHandler());
        }

          protected override void InitializeLastChance()
          {
              base.InitializeLastChance();
              // The top activity is resolved again each time a dialog needs one, so dialogs attach
              // to whichever activity is on top at that moment.
              UserDialogs.Init(() => Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity);

              SyncfusionLicenseProvider.RegisterLicense(Utilities.Helper.SyncfusionKey);
              Mvx.RegisterSingleton<ICalnetroPrompt>(new CalnetroPrompt());
              Mvx.RegisterSingleton<IMvxPictureChooserTask>(new MvxPictureChooserTask());
              // IoCConstruct builds a new CalnetroProgress, filling its constructor parameters
              // from the container, and keeps it on the shared Helper.
              Utilities.Helper.Progress = Mvx.IoCProvider.IoCConstruct<CalnetroProgress>();

              string baseUrl = "http://app.example/api";
              AppCenter.Start("<appcenter-app-secret>", typeof(Microsoft.AppCenter.Crashes.Crashes), typeof(Analytics));
              // Called for a crash report, it gathers device info, stamps it with the baseUrl
              // captured above, and attaches the info as JSON text named Crash Report.txt.
              Crashes.GetErrorAttachments = (report) =>
              {
                  var alneliaDeviceInfoDto = teltaRo.Core.CoreHelper.GetDeviceInfo();
                  alneliaDeviceInfoDto.ApiUrl = baseUrl;
                  string deviceInfoJson = JsonConvert.SerializeObject(alneliaDeviceInfoDto);

                  return new ErrorAttachmentLog[] { ErrorAttachmentLog.AttachmentWithText(deviceInfoJson, "Crash Report.txt") };
              };
          }

        public override MvxLogProviderType GetDefaultLogProviderType()
        {
            return MvxLogProviderType.Console;
        }
    }
}
