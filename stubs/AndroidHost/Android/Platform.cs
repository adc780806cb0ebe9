// Stand-in for the smaller Mono.Android namespaces the app uses: Android.Graphics(.Drawables), Android.OS, Android.Net,
// Android.Text, Android.Util, Android.Telephony, Android.Media, Android.Runtime, Android.Content.PM, Android.Manifest and
// Android.Resource; plus the namespaces the app imports without using anything from them.
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.App;

namespace Android.Graphics
{
    public struct Color
    {
        private static readonly Dictionary<string, uint> Names = new Dictionary<string, uint>(StringComparer.OrdinalIgnoreCase)
        {
            ["black"] = 0xFF000000, ["darkgray"] = 0xFF444444, ["darkgrey"] = 0xFF444444, ["gray"] = 0xFF888888,
            ["grey"] = 0xFF888888, ["lightgray"] = 0xFFCCCCCC, ["lightgrey"] = 0xFFCCCCCC, ["white"] = 0xFFFFFFFF,
            ["red"] = 0xFFFF0000, ["green"] = 0xFF00FF00, ["blue"] = 0xFF0000FF, ["yellow"] = 0xFFFFFF00,
            ["cyan"] = 0xFF00FFFF, ["magenta"] = 0xFFFF00FF, ["aqua"] = 0xFF00FFFF, ["fuchsia"] = 0xFFFF00FF,
            ["lime"] = 0xFF00FF00, ["maroon"] = 0xFF800000, ["navy"] = 0xFF000080, ["olive"] = 0xFF808000,
            ["purple"] = 0xFF800080, ["silver"] = 0xFFC0C0C0, ["teal"] = 0xFF008080
        };

        private readonly int _argb;

        public Color(int argb)
        {
            _argb = argb;
        }

        public static Color Transparent => new Color(0);

        public static Color Black => new Color(unchecked((int)0xFF000000));

        public static Color Gray => new Color(unchecked((int)0xFF888888));

        public int ToArgb() => _argb;

        // #RRGGBB, #AARRGGBB or one of Android's colour names; anything else is refused as Android refuses it.
        public static Color ParseColor(string colorString)
        {
            if (colorString != null && colorString.StartsWith("#") && (colorString.Length == 7 || colorString.Length == 9)
                && uint.TryParse(colorString.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var value))
                return new Color(unchecked((int)(colorString.Length == 7 ? value | 0xFF000000 : value)));
            if (colorString != null && Names.TryGetValue(colorString, out var named))
                return new Color(unchecked((int)named));
            // This stub throws a .NET ArgumentException; on Android the failure arrives as
            // Java.Lang.IllegalArgumentException.
            throw new ArgumentException("Unknown color");
        }

        public static explicit operator int(Color color) => color._argb;

        public override string ToString() => "#" + _argb.ToString("X8");
    }

    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldItalic = 3
    }

    [Flags]
    public enum PaintFlags
    {
        UnderlineText = 8,
        StrikeThruText = 16
    }

    public sealed class Typeface : Java.Lang.Object
    {
        private Typeface()
        {
        }

        public static Typeface Default { get; } = new Typeface();

        public static Typeface DefaultBold { get; } = new Typeface();
    }

    // An image's encoded bytes; nothing is decoded for drawing.
    public sealed class Bitmap : Java.Lang.Object
    {
        private readonly byte[] _data;

        internal Bitmap(byte[] data)
        {
            _data = data;
        }

        /// <summary>
        /// Counts the encoded bytes here; Android's ByteCount is the size of the decoded pixel
        /// buffer.
        /// </summary>
        public int ByteCount => _data.Length;

        // A blank bitmap, four bytes a pixel.
        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(new byte[width * height * 4]);

        public sealed class Config : Java.Lang.Object
        {
            public static readonly Config Argb8888 = new Config();
        }
    }

    public static class BitmapFactory
    {
        // Like Android, answers null for bytes that are not a PNG, JPEG, GIF, BMP or WebP image.
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            bool At(int i, params byte[] magic)
            {
                for (var k = 0; k < magic.Length; k++)
                    if (length <= i + k || data[offset + i + k] != magic[k])
                        return false;
                return true;
            }

            var image = At(0, 0x89, 0x50, 0x4E, 0x47) || At(0, 0xFF, 0xD8) || At(0, 0x47, 0x49, 0x46) || At(0, 0x42, 0x4D) || At(8, 0x57, 0x45, 0x42, 0x50);
            return image ? new Bitmap(new ArraySegment<byte>(data, offset, length).ToArray()) : null;
        }
    }
}

namespace Android.Graphics.Drawables
{
    // What an image or background shows: a resource, a colour, a bitmap or a loaded URL.
    public class Drawable : Java.Lang.Object
    {
        private readonly int _resId;
        private readonly string _source;

        internal Drawable(int resId)
        {
            _resId = resId;
        }

        internal Drawable(string source)
        {
            _source = source;
        }

        public string Source => _source ?? "@" + Content.Res.Resources.Instance.GetResourceTypeName(_resId) + "/" + Content.Res.Resources.Instance.GetResourceEntryName(_resId);

        public override string ToString() => Source;
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) : base(color.ToString())
        {
        }
    }
}

namespace Android.OS
{
    public enum BuildVersionCodes
    {
        Lollipop = 21,
        M = 23,
        O = 26,
        Tiramisu = 33
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// Always reports API 33 here, whatever device runs the app; Android reports the
            /// device's own level.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Tiramisu;
        }
    }

    public class Bundle : Java.Lang.Object
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public Java.Lang.Object Get(string key) => _values.TryGetValue(key, out var value) ? Java.Lang.Object.Wrap(value) : null;

        public string GetString(string key) => _values.TryGetValue(key, out var value) ? value as string : null;

        internal void Put(string key, object value) => _values[key] = value;
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        private readonly string _uri;

        private Uri(string uri)
        {
            _uri = uri;
        }

        /// <summary>
        /// Any text before the first colon counts as the scheme here; Android returns null when a
        /// slash, question mark or hash comes before that colon.
        /// </summary>
        public string Scheme => _uri.IndexOf(':') > 0 ? _uri.Substring(0, _uri.IndexOf(':')) : null;

        /// <summary>
        /// Returns the raw text after the first colon, fragment included; Android's version decodes
        /// percent escapes and leaves out the fragment.
        /// </summary>
        public string SchemeSpecificPart => _uri.Substring(_uri.IndexOf(':') + 1);

        public static Uri Parse(string uriString) => new Uri(uriString);

        public override string ToString() => _uri;
    }
}

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        Null = 0,
        ClassText = 1,
        ClassNumber = 2,
        ClassPhone = 3,
        ClassDatetime = 4,
        NumberVariationPassword = 16,
        TextVariationEmailAddress = 32,
        TextVariationPassword = 128,
        TextFlagMultiLine = 131072
    }

    public static class TextUtils
    {
        public enum TruncateAt
        {
            Start,
            Middle,
            End,
            Marquee
        }
    }

    public class TextChangedEventArgs : EventArgs
    {
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
    }
}

namespace Android.Text.Method
{
    public class PasswordTransformationMethod : Java.Lang.Object
    {
    }
}

namespace Android.Text.Style
{
    public class UnderlineSpan : Java.Lang.Object
    {
    }
}

namespace Android.Util
{
    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2
    }

    public enum DisplayMetricsDensity
    {
        Default = 160
    }

    // The device's screen: a 1080 x 1920 phone at 480 dpi.
    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; } = 3f;

        public float ScaledDensity { get; } = 3f;

        public int WidthPixels { get; } = 1080;

        public float Xdpi { get; } = 480f;
    }

    public static class TypedValue
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) =>
            unit == ComplexUnitType.Dip ? value * metrics.Density : unit == ComplexUnitType.Sp ? value * metrics.ScaledDensity : value;
    }

    // A layout element's attributes, as the layout inflater hands them to a view's constructor and to its hook.
    public interface IAttributeSet
    {
        string GetAttributeValue(string namespaceUri, string name);
    }
}

namespace Android.Telephony
{
    public enum SimState
    {
        Unknown = 0,
        Absent = 1,
        Ready = 5
    }

    // The device has a SIM card in service.
    public class TelephonyManager : Java.Lang.Object
    {
        public SimState SimState => SimState.Ready;
    }
}

namespace Android.Media
{
    public enum RingtoneType
    {
        Ringtone = 1,
        Notification = 2,
        Alarm = 4
    }

    public static class RingtoneManager
    {
        /// <summary>
        /// Ringtone and Alarm give paths ending in ringtone_sound and alarm_sound here, while
        /// Android's defaults end in ringtone and alarm_alert. Only Notification matches, and
        /// Android answers null for other type values.
        /// </summary>
        public static Net.Uri GetDefaultUri(RingtoneType type) => Net.Uri.Parse("content://settings/system/" + type.ToString().ToLowerInvariant() + "_sound");
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        // The generated Resource constants are final here; nothing to update.
        public static void UpdateIdValues()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Granted = 0,
        Denied = -1
    }
}

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string CallPhone = "android.permission.CALL_PHONE";
        }
    }

    public static class Resource
    {
        public static class Id
        {
            public const int Home = 16908332;
        }
    }
}

namespace Android.Annotation
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class TargetApiAttribute : Attribute
    {
    }
}

namespace Android.Hardware
{
    public class SensorManager : Java.Lang.Object
    {
    }
}

namespace Android.Provider
{
    public static class MediaStore
    {
    }
}

namespace Android.Speech
{
    public static class RecognizerIntent
    {
    }
}
