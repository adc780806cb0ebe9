/*
 * Drives an update-prompt screen. Preparation reads a VersionDto from the navigation parameters,
 * stores it in AppVersion and picks an Arabic or English DisplayMessage depending on whether the
 * update is optional. UpdateAppCommand is created once on first access and opens the store link
 * for the current platform from that VersionDto.
 */
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using teltaRo.Core.CommonBusiness.DataObject;
using teltaRo.Core.ViewModels.Common;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Essentials;

namespace teltaRo.Core.ViewModels
{
    public class UpdateAppViewModel : BaseViewModel<Dictionary<string, object>>
    {
        private VersionDto _appVersion;
        private ICommand _updateAppCommand;

        public UpdateAppViewModel()
        {

        }
        protected override void PrepareImpl(Dictionary<string, object> parameters)
        {
            if (parameters != null
                && parameters.TryGetValue("AppVersion", out object appVersion))
            {
                this.AppVersion = (VersionDto)appVersion;
                // DisplayMessage is a plain auto-property that raises no change notification. It
                // stays null when no "AppVersion" parameter arrives.
                if (IsArabic)
                {
                    DisplayMessage = AppVersion.IsOptionalUpdate ? "يتوفر تحديث لهذا التطبيق. هل تريد التحديث؟" : "لم يعد الإصدار الحالي من التطبيق مدعومًا";
                }
                else
                {
                    DisplayMessage = AppVersion.IsOptionalUpdate ? "An update is available for this app. Do you want to update?" : "The current version of the application is no longer supported";
                }
            }
        }
        public string DisplayMessage { get; set; }
        public VersionDto AppVersion
        {
            get
            {
                return _appVersion;
            }
            set
            {
                _appVersion = value;
                RaisePropertyChanged(() => AppVersion);
            }
        }
        public ICommand UpdateAppCommand
        {
            get
            {
                // The command is created lazily, so every read after the first returns the same
                // instance.
                _updateAppCommand = _updateAppCommand ?? new MvxCommand(DoUpdateAppCommand);
                return _updateAppCommand;
            }
        }
        /// <summary>
        /// Reads AppVersion, which PrepareImpl sets. Android opens AndroidUrl with the default
        /// launch mode, iOS opens IosUrl in the system-preferred browser, and other platforms do
        /// nothing.
        /// </summary>
        public async void DoUpdateAppCommand()
        {
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                await Browser.OpenAsync(AppVersion.AndroidUrl);
            }
            else if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                await Browser.OpenAsync(AppVersion.IosUrl, BrowserLaunchMode.SystemPreferred);
            }
        }
    }
}
