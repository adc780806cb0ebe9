// Stand-in for Android.Content.Res (Mono.Android): the app's resources as the device has them. Resource ids and names come
// from the app's generated Resource class; colours, strings and dimensions from its Resources/values XML, and layouts,
// menus and assets from its Resources and Assets folders, all copied beside the app assembly.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Graphics;
using Android.Util;

namespace Android.Content.Res
{
    [Flags]
    public enum ScreenLayout
    {
        SizeSmall = 1,
        SizeNormal = 2,
        SizeLarge = 3,
        SizeXlarge = 4,
        SizeMask = 15
    }

    public class Configuration : Java.Lang.Object
    {
        /// <summary>
        /// Always the normal size class here, whereas Android reports the device's own screen size,
        /// which may be small, large or xlarge.
        /// </summary>
        public ScreenLayout ScreenLayout => ScreenLayout.SizeNormal;
    }

    public class AssetManager : Java.Lang.Object
    {
        public Stream Open(string fileName) => File.OpenRead(Path.Combine(AndroidHost.AppDirectory, "Assets", fileName));
    }

    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources Instance = new Resources();

        private static readonly Dictionary<string, string> TypeNames = new Dictionary<string, string>
        {
            ["Attribute"] = "attr", ["Dimension"] = "dimen", ["Boolean"] = "bool"
        };

        private Dictionary<int, (string Type, string Name)> _names;
        private Dictionary<string, int> _ids;
        private Dictionary<string, int> _idsIgnoringCase;
        private Dictionary<string, string> _values;

        private Resources()
        {
        }

        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        public Configuration Configuration { get; } = new Configuration();

        public Color GetColor(int id) => ParseColor(Value("color", GetResourceEntryName(id)));

        public float GetDimension(int id)
        {
            var value = Value("dimen", GetResourceEntryName(id));
            var number = float.Parse(new string(value.TakeWhile(c => char.IsDigit(c) || c == '.' || c == '-').ToArray()), CultureInfo.InvariantCulture);
            // Only dp, dip and sp are scaled, so "16dp" gives 16 times Density. The units pt, in
            // and mm come back as the bare number, whereas Android converts them to pixels too.
            return value.EndsWith("dp") || value.EndsWith("dip") ? number * DisplayMetrics.Density : value.EndsWith("sp") ? number * DisplayMetrics.ScaledDensity : number;
        }

        public string GetResourceEntryName(int resid) => Entry(resid).Name;

        public string GetResourceTypeName(int resid) => Entry(resid).Type;

        // The id of a resource by type and name; exact case first, then ignoring case. 0 when there is none.
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            Load();
            // The defPackage argument is ignored. A name that differs only in case still matches
            // through the second dictionary, whereas Android matches resource names exactly.
            return _ids.TryGetValue(defType + "/" + name, out var id) || _idsIgnoringCase.TryGetValue(defType + "/" + name, out id) ? id : 0;
        }

        // The XML file of a layout or menu resource.
        internal string FilePath(int id)
        {
            var (type, name) = Entry(id);
            var folder = Path.Combine(AndroidHost.AppDirectory, "Resources", type);
            return Directory.EnumerateFiles(folder).FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase))
                ?? throw new FileNotFoundException("No resource file for " + type + "/" + name, Path.Combine(folder, name + ".xml"));
        }

        // A resource reference (@color/x, @string/x, @android:color/x) or a literal value.
        internal string Resolve(string value)
        {
            if (value == null || !value.StartsWith("@") || value.StartsWith("@+"))
                return value;
            if (value.StartsWith("@android:color/"))
                return value == "@android:color/transparent" ? "#00000000" : value.Substring(15);
            var slash = value.IndexOf('/');
            return Value(value.Substring(1, slash - 1), value.Substring(slash + 1));
        }

        internal Color ParseColor(string value)
        {
            value = Resolve(value);
            if (value.StartsWith("#") && value.Length < 6)
                value = "#" + string.Concat(value.Substring(1).Select(c => new string(c, 2)));
            return Color.ParseColor(value);
        }

        private (string Type, string Name) Entry(int resid)
        {
            Load();
            // An unknown id throws KeyNotFoundException here, whereas Android throws
            // Resources.NotFoundException.
            return _names.TryGetValue(resid, out var entry) ? entry : throw new KeyNotFoundException("Resource ID #0x" + resid.ToString("x"));
        }

        private string Value(string type, string name)
        {
            Load();
            if (!_values.TryGetValue(type + "/" + name, out var value))
                throw new KeyNotFoundException("No " + type + " resource named " + name);
            return type == "string" && !value.StartsWith("@") ? value.Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\n", "\n") : Resolve(value);
        }

        private void Load()
        {
            if (_names != null)
                return;
            var app = AndroidHost.App;
            var resource = app.GetType(app.GetName().Name + ".Resource") ?? app.GetTypes().First(t => t.Name == "Resource" && t.GetNestedType("Id") != null);
            var names = new Dictionary<int, (string, string)>();
            _ids = new Dictionary<string, int>();
            _idsIgnoringCase = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            foreach (var nested in resource.GetNestedTypes())
            {
                var type = TypeNames.TryGetValue(nested.Name, out var t) ? t : nested.Name.ToLowerInvariant();
                foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                {
                    var id = (int)field.GetValue(null);
                    names[id] = (type, field.Name);
                    _ids[type + "/" + field.Name] = id;
                    _idsIgnoringCase.TryAdd(type + "/" + field.Name, id);
                }
            }
            _values = new Dictionary<string, string>();
            var values = Path.Combine(AndroidHost.AppDirectory, "Resources", "values");
            foreach (var file in Directory.Exists(values) ? Directory.GetFiles(values, "*.xml") : new string[0])
                foreach (var element in XDocument.Load(file).Root.Elements())
                    if (element.Attribute("name") != null)
                        _values[element.Name.LocalName + "/" + element.Attribute("name").Value] = element.Value.Trim();
            _names = names;
        }
    }
}
