// Stand-in for Syncfusion's busy indicator and licensing (Syncfusion.SfBusyIndicator.Android, Com.Syncfusion.Sfbusyindicator.Enums,
// Syncfusion.Licensing). The licence check stays in force: no key can be validated here, so every key is refused and the
// licence stays unregistered.
using Android.Content;
using Android.Widget;

namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        public static bool IsRegistered { get; private set; }

        public static void RegisterLicense(string licenseKey) => IsRegistered = false;
    }
}

namespace Com.Syncfusion.Sfbusyindicator.Enums
{
    public enum AnimationTypes
    {
        Ball,
        DoubleCircle,
        SingleCircle
    }
}

namespace Syncfusion.SfBusyIndicator.Android
{
    // A busy indicator shows while IsBusy; nothing is drawn.
    public class SfBusyIndicator : FrameLayout
    {
        public SfBusyIndicator(Context context) : base(context)
        {
        }

        public bool IsBusy { get; set; }

        public string Title { get; set; }

        public Com.Syncfusion.Sfbusyindicator.Enums.AnimationTypes AnimationType { get; set; }
    }
}
