// Stand-in for Syncfusion's licensing (Syncfusion.Licensing) and the busy indicator's namespaces the app imports without
// using anything from them (Syncfusion.SfBusyIndicator.Android, Com.Syncfusion.Sfbusyindicator.Enums). The licence check
// stays in force: no key can be validated here, so every key is refused and the licence stays unregistered.

namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        public static void RegisterLicense(string licenseKey)
        {
        }
    }
}

namespace Com.Syncfusion.Sfbusyindicator.Enums
{
    public enum AnimationTypes
    {
    }
}

namespace Syncfusion.SfBusyIndicator.Android
{
    public class SfBusyIndicator
    {
    }
}
