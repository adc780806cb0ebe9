/*
 * Static helpers with no state of their own: building a device-info DTO from Xamarin.Essentials
 * data, the app version and the session user's email; returning a fixed list of two languages;
 * evicting an image URL from the FFImageLoading cache; and taking a file extension from a URL's
 * path. GetDeviceInfo reads the "CurrentUser" entry from BaseAppSession.Current, so its Username
 * depends on what the login flow has stored there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FFImageLoading;
using FFImageLoading.Cache;
using FFImageLoading.Work;

using teltaRo.Core.Common.Session;
using teltaRo.Core.Core.ExceptionHandling;
using teltaRo.Core.Localization;
using teltaRo.Core.Security.Contract.Dto;
using Xamarin.Essentials;

namespace teltaRo.Core
{
    public static class CoreHelper
    {
 

        public static AlneliaDeviceInfoDto GetDeviceInfo()
        {
            var deviceInfo = new AlneliaDeviceInfoDto();

            deviceInfo.OSType = DeviceInfo.Platform.ToString();
            deviceInfo.DeviceModel = DeviceInfo.Model;
            deviceInfo.OSVersion = DeviceInfo.Version.ToString();
            deviceInfo.DeviceType = DeviceInfo.Idiom.ToString();
            deviceInfo.Manufacturer = DeviceInfo.Manufacturer;

            // OsTypeEnum is set only on iOS; on any other platform it keeps the DTO's default
            // value.
            if (DeviceInfo.Platform == DevicePlatform.iOS)
                deviceInfo.OsTypeEnum = OsType.iOS;
            var user = BaseAppSession.Current.Get<UserDto>("CurrentUser");


            deviceInfo.AppVersion = VersionTracking.CurrentVersion;


      


            // Before login, or after the session entry is cleared, no user is found and Username
            // stays unset.
            if (user != null)
                deviceInfo.Username = user.EmailAddress;
            try
            {
                deviceInfo.DeviceType = DeviceInfo.Idiom.ToString();

            }
            catch (Exception)
            {
                //do nothign
            }

            return deviceInfo;

        }

        public static List<Language> GetAppLanguages()
        {
            return new List<Language>()
            {
                new Language()
                {
                    Id = 1,
                    LangCode = "",
                    LangName = "English"
                },

                new Language()
                {
                    Id = 2,
                    LangCode = "ar-IN",
                    LangName = "Arabic"
                }

            };
        }

        /// <summary>
        /// Because this is async void, callers cannot await it or see failures; every exception
        /// goes to ExceptionHandler instead. A null URL is ignored, and CacheType.All targets both
        /// the memory and the disk cache entries.
        /// </summary>
        public static async void RemoveImageFromCache(string pictureUrl)
        {
            try
            {
                if (pictureUrl != null)
                    await ImageService.Instance.InvalidateCacheEntryAsync(pictureUrl, CacheType.All, true);
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "", false);
            }
        }

        public static string GetExtension(string url)
        {
            return System.IO.Path.GetExtension(new Uri(url).AbsolutePath);
        }
    }
}
