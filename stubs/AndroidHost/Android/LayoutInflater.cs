// Stand-in for Android.Views.LayoutInflater and MenuInflater (Mono.Android): they read the app's layout and menu XML
// (Resources/layout, Resources/menu beside the app assembly). A view is made per element: bare names from Android.Widget,
// Android.Views and Android.Webkit (then any loaded view type of that name, e.g. MvvmCross's MvxListView), dotted names
// matched case-insensitively against .NET type names (a leading "com." or "com.google." may be dropped); <fragment class=...>
// creates the fragment and puts its view in place; <include layout=...> inflates that layout. The plain android: attributes
// are applied, and each view with its attributes goes to the optional hook (MvvmCross's BindingInflate binds there).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Widget;
using AndroidX.DrawerLayout.Widget;
using AndroidX.Fragment.App;
using Google.Android.Material.Navigation;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        internal const string AndroidNs = "http://schemas.android.com/apk/res/android";
        internal const string AppNs = "http://schemas.android.com/apk/res-auto";

        private static readonly Dictionary<string, InputTypes> InputTypeNames = new Dictionary<string, InputTypes>
        {
            ["none"] = InputTypes.Null, ["number"] = InputTypes.ClassNumber, ["phone"] = InputTypes.ClassPhone,
            ["date"] = InputTypes.ClassDatetime, ["datetime"] = InputTypes.ClassDatetime,
            ["textEmailAddress"] = InputTypes.ClassText | InputTypes.TextVariationEmailAddress,
            ["textPassword"] = InputTypes.ClassText | InputTypes.TextVariationPassword,
            ["numberPassword"] = InputTypes.ClassNumber | InputTypes.NumberVariationPassword,
            ["textMultiLine"] = InputTypes.ClassText | InputTypes.TextFlagMultiLine
        };

        private static Dictionary<string, Type> _types;

        private LayoutInflater(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot) => Inflate(resource, root, attachToRoot, null);

        // viewCreated gets each view made, with its element's attributes, once its children are in place.
        public View Inflate(int resource, ViewGroup root, bool attachToRoot, Action<View, IAttributeSet> viewCreated)
        {
            var view = Create(XDocument.Load(Resources.Instance.FilePath(resource)).Root, root, viewCreated);
            if (!attachToRoot)
                return view;
            root.AddView(view);
            return root;
        }

        private View Create(XElement element, ViewGroup parent, Action<View, IAttributeSet> viewCreated)
        {
            var attributes = new Attributes(element);
            if (element.Name.LocalName == "include")
            {
                // Only the include's id carries over to the included view here; Android also
                // applies the include's layout_width, layout_height, other layout attributes and
                // visibility to the included root.
                var included = Inflate(Id(attributes.Android("layout")), parent, false, viewCreated);
                if (attributes.Android("id") != null)
                    included.Id = Id(attributes.Android("id"));
                return included;
            }
            var view = element.Name.LocalName == "fragment" ? CreateFragment(attributes, parent) : CreateView(element, attributes);
            Apply(view, attributes, parent);
            if (view is ViewGroup group)
                foreach (var child in element.Elements())
                    group.AddView(Create(child, group, viewCreated));
            viewCreated?.Invoke(view, attributes);
            return view;
        }

        private View CreateView(XElement element, Attributes attributes)
        {
            var name = element.Name.LocalName == "view" ? element.Attribute("class").Value : element.Name.LocalName;
            // An unknown class throws InvalidOperationException here, where Android throws
            // InflateException.
            var type = FindType(name) ?? throw new InvalidOperationException("Binary XML: error inflating class " + name);
            var withAttributes = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
            // Without a (Context, IAttributeSet) constructor, this stub falls back to the
            // (Context) one; Android requires the two-argument constructor and fails to inflate
            // otherwise.
            return (View)(withAttributes != null ? withAttributes.Invoke(new object[] { Context, attributes }) : Activator.CreateInstance(type, Context));
        }

        // The fragment is created, attached to the activity and given its view as Android does for a layout fragment.
        private View CreateFragment(Attributes attributes, ViewGroup parent)
        {
            var name = attributes.Get(null, "class") ?? attributes.Android("name");
            var id = Id(attributes.Android("id"));
            var fragment = Activator.CreateInstance(FindType(name) ?? throw new InvalidOperationException("Binary XML: error inflating class " + name));
            var view = fragment is Fragment support
                ? ((FragmentActivity)Context).SupportFragmentManager.AddFromLayout(support, id, parent)
                : AddPlatformFragment((App.Fragment)fragment, id, parent);
            view.Id = id;
            return view;
        }

        private View AddPlatformFragment(App.Fragment fragment, int id, ViewGroup parent)
        {
            var activity = (App.Activity)Context;
            fragment.Activity = activity;
            fragment.Id = id;
            activity.FragmentManager.Fragments.Add(fragment);
            // Only Activity and Id are set before OnCreateView, which gets a null saved state.
            // Android also runs onAttach and onCreate first, and it throws when a layout fragment
            // creates no view rather than using an empty FrameLayout.
            return fragment.OnCreateView(this, parent, null) ?? new FrameLayout(Context);
        }

        /// <summary>
        /// Attributes not handled here, such as padding, margins, textSize and RelativeLayout
        /// rules, are ignored, while Android applies them.
        /// </summary>
        private void Apply(View view, Attributes a, ViewGroup parent)
        {
            var resources = Resources.Instance;
            if (a.Android("id") != null)
                view.Id = Id(a.Android("id"));
            view.LayoutParameters = LayoutParams(a, parent);
            if (a.Android("visibility") != null)
                view.Visibility = (ViewStates)Enum.Parse(typeof(ViewStates), a.Android("visibility"), true);
            if (a.Android("enabled") != null)
                view.Enabled = bool.Parse(a.Android("enabled"));
            if (a.Android("background") != null)
            {
                if (a.Android("background").StartsWith("@drawable/") || a.Android("background").StartsWith("@mipmap/"))
                    view.SetBackgroundResource(Id(a.Android("background")));
                else
                    view.SetBackgroundColor(resources.ParseColor(a.Android("background")));
            }
            switch (view)
            {
                case TextView text:
                    text.Text = resources.Resolve(a.Android("text"));
                    text.Hint = resources.Resolve(a.Android("hint"));
                    if (a.Android("textColor") != null)
                        text.SetTextColor(resources.ParseColor(a.Android("textColor")));
                    if (a.Android("inputType") != null)
                        text.InputType = a.Android("inputType").Split('|').Aggregate(InputTypes.Null, (t, n) => t | (InputTypeNames.TryGetValue(n, out var type) ? type : InputTypes.ClassText));
                    if (a.Android("checked") != null && view is CompoundButton button)
                        button.Checked = bool.Parse(a.Android("checked"));
                    break;
                case ImageView image when a.Android("src") != null:
                    image.SetImageResource(Id(a.Android("src")));
                    break;
                case Google.Android.Material.TextField.TextInputLayout layout:
                    layout.Hint = resources.Resolve(a.Android("hint"));
                    break;
                case LinearLayout linear when a.Android("orientation") != null:
                    linear.Orientation = a.Android("orientation") == "vertical" ? Orientation.Vertical : Orientation.Horizontal;
                    break;
                case NavigationBarView navigation when a.Get(AppNs, "menu") != null:
                    new MenuInflater(Context).Inflate(Id(a.Get(AppNs, "menu")), navigation.Menu);
                    break;
            }
        }

        private static ViewGroup.LayoutParams LayoutParams(Attributes a, ViewGroup parent)
        {
            // A missing width or height means wrap_content here, where Android throws. Every unit
            // except px, pt, in and mm included, is scaled by Density, and the result is truncated
            // instead of rounded as Android does.
            int Size(string value) => value == null || value == "wrap_content" ? ViewGroup.LayoutParams.WrapContent
                : value == "match_parent" || value == "fill_parent" ? ViewGroup.LayoutParams.MatchParent
                : (int)(float.Parse(new string(value.TakeWhile(c => char.IsDigit(c) || c == '.').ToArray()), CultureInfo.InvariantCulture) * (value.EndsWith("px") ? 1 : Resources.Instance.DisplayMetrics.Density));

            int width = Size(a.Android("layout_width")), height = Size(a.Android("layout_height"));
            var gravity = (a.Android("layout_gravity") ?? "").Split('|').Where(g => g != "")
                .Aggregate(GravityFlags.NoGravity, (g, n) => g | (Enum.TryParse(n.Replace("_", ""), true, out GravityFlags f) ? f : GravityFlags.NoGravity));
            switch (parent)
            {
                case LinearLayout _:
                    return new LinearLayout.LayoutParams(width, height, float.Parse(a.Android("layout_weight") ?? "0", CultureInfo.InvariantCulture)) { Gravity = gravity };
                case RelativeLayout _:
                    return new RelativeLayout.LayoutParams(width, height);
                case DrawerLayout _:
                    return new DrawerLayout.LayoutParams(width, height) { Gravity = gravity };
                default:
                    return new ViewGroup.MarginLayoutParams(width, height);
            }
        }

        // @+id/name, @id/name, @layout/name, @drawable/name...: the app's Resource constant.
        internal static int Id(string reference)
        {
            var slash = reference.IndexOf('/');
            var type = reference.Substring(reference.StartsWith("@+") ? 2 : 1, slash - (reference.StartsWith("@+") ? 2 : 1));
            var id = Resources.Instance.GetIdentifier(reference.Substring(slash + 1), type, null);
            return id != 0 ? id : throw new KeyNotFoundException("No resource " + reference);
        }

        private static Type FindType(string name)
        {
            Type Lookup()
            {
                if (!name.Contains('.'))
                    return new[] { "Android.Widget.", "Android.Views.", "Android.Webkit." }.Select(ns => typeof(View).Assembly.GetType(ns + name)).FirstOrDefault(t => t != null)
                        ?? _types.Values.FirstOrDefault(t => t.Name == name && typeof(View).IsAssignableFrom(t));
                return new[] { name, name.StartsWith("com.") ? name.Substring(4) : null, name.StartsWith("com.google.") ? name.Substring(11) : null }
                    .Select(n => n != null && _types.TryGetValue(n, out var t) ? t : null).FirstOrDefault(t => t != null);
            }

            if (_types == null || Lookup() == null)
                _types = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(Types)
                    .Where(t => t.IsClass && !t.IsAbstract && t.FullName != null).GroupBy(t => t.FullName, StringComparer.OrdinalIgnoreCase)
                    .ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase);
            return Lookup();
        }

        private static IEnumerable<Type> Types(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        private sealed class Attributes : Java.Lang.Object, IAttributeSet
        {
            private readonly XElement _element;

            public Attributes(XElement element)
            {
                _element = element;
            }

            public string GetAttributeValue(string namespaceUri, string name) => Get(namespaceUri, name);

            public string Get(string ns, string name) => _element.Attribute(XName.Get(name, ns ?? ""))?.Value;

            public string Android(string name) => Get(AndroidNs, name);
        }
    }

    public class MenuInflater : Java.Lang.Object
    {
        private readonly Context _context;

        public MenuInflater(Context context)
        {
            _context = context;
        }

        // Items (also those in groups) are added in order, with their id, title, visibility and checked state.
        public void Inflate(int menuRes, IMenu menu)
        {
            var resources = Resources.Instance;
            // Descendants also picks up the items of a nested submenu and adds them flat to this
            // menu, where Android builds a SubMenu; icons, enabled and showAsAction are ignored.
            foreach (var item in XDocument.Load(resources.FilePath(menuRes)).Root.Descendants("item"))
            {
                string Attribute(string name) => item.Attribute(XName.Get(name, LayoutInflater.AndroidNs))?.Value;
                ((Menu)menu).Add(Attribute("id") == null ? 0 : LayoutInflater.Id(Attribute("id")), resources.Resolve(Attribute("title")),
                    Attribute("visible") != "false", Attribute("checked") == "true");
            }
        }
    }
}
