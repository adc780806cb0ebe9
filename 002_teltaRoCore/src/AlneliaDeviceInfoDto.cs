/*
 * Plain data holder describing a device and app session: user name, operating system as text and
 * as an enum, OS version, model, manufacturer, app version, device type and API address.
 */
using Xamarin.Essentials;

namespace teltaRo.Core
{
    public class AlneliaDeviceInfoDto
    {
        public string Username { get; set; }

        public string OSType { get; set; }

        public string OSVersion { get; set; }

        public string DeviceModel { get; set; }

        public string AppVersion { get; set; }

        public string DeviceType { get; set; }
        public string ApiUrl { get; set; }
        public string Manufacturer { get; set; }
        public OsType OsTypeEnum { get; set; }
    }
}
