// Stand-in for the Android device's screen, as text: the top activity and the fragments shown in it ("(rtl)" when its window
// is right-to-left), the options menu, open dialogs (alerts, confirms, date pickers, loading), new toasts, what the app handed
// to other apps, crashes and the errors tracked through AppCenter since the last screen, then each shown view: "<id name> <type>
// "<text>" <flags>" ("-" for a view without id; containers only when they have an id and flags, images and fields without id
// only with flags), with the rows of lists, spinners, tab bars, bottom navigation and carousels ("*" the selected one).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Acr.UserDialogs;
using Android.App;
using Android.Content;
using Android.Gms.Maps;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Com.Goodiebag.Pinview;
using Google.Android.Material.Navigation;
using Google.Android.Material.Tabs;
using Google.Android.Material.TextField;
using Microsoft.AppCenter.Crashes;
using Xamarin.Essentials;

namespace Stubs.Device
{
    public sealed class Screen
    {
        private readonly StringBuilder _text = new StringBuilder();
        private int _toasts;
        private int _handed;
        private int _crashes;
        private int _tracked;

        public static View Decor => AndroidHost.Top?.Window.DecorView;

        // The view and its descendants; only the visible ones (not Gone or Invisible) when asked.
        public static IEnumerable<View> All(View view, bool visible = false) => view == null || visible && view.Visibility != ViewStates.Visible ? Enumerable.Empty<View>()
            : new[] { view }.Concat(Enumerable.Range(0, (view as ViewGroup)?.ChildCount ?? 0).SelectMany(i => All(((ViewGroup)view).GetChildAt(i), visible)));

        // The Android dialogs on screen: those of the top activity (Acr.UserDialogs keeps its own).
        public static IEnumerable<AlertDialog> Dialogs => AndroidHost.Dialogs.OfType<AlertDialog>().Where(d => d.Context == AndroidHost.Top || !(d.Context is Activity));

        /// <summary>
        /// Android's GetIdentifier gives 0 for an unknown name, and a null name also gives 0, which
        /// Find treats as no id.
        /// </summary>
        public static int Id(string name) => name == null ? 0 : Application.Context.Resources.GetIdentifier(name, "id", null);

        // The first shown view with this id name, else of this type, else with this text or an image source ending so.
        public static View Find(string name)
        {
            var id = Id(name);
            var shown = All(Decor).Where(v => v.IsShown).ToList();
            return shown.FirstOrDefault(v => id != 0 && v.Id == id) ?? shown.FirstOrDefault(v => v.GetType().Name == name
                || name.Length > 0 && ((v as TextView)?.Text == name || (v as ImageView)?.Drawable?.ToString().EndsWith(name) == true));
        }

        public static string Name(int id)
        {
            try
            {
                return Application.Context.Resources.GetResourceEntryName(id);
            }
            catch (KeyNotFoundException)
            {
                // An id with no resource entry prints as its number, and a view without id
                // (View.NoId) prints as "-".
                return id == View.NoId ? "-" : id.ToString();
            }
        }

        public static List<IMenuItem> Items(IMenu menu) => Enumerable.Range(0, menu.Size()).Select(menu.GetItem).Where(i => i.IsVisible).ToList();

        // The row texts of a list-like view, and which one is selected (-1: none); null when the view has no rows.
        public static List<string> Rows(View view, out int selected)
        {
            selected = -1;
            switch (view)
            {
                case Spinner spinner:
                    selected = spinner.SelectedItemPosition;
                    return Enumerable.Range(0, spinner.Adapter?.Count ?? 0).Select(i => RowText(spinner.Adapter.GetDropDownView(i, null, spinner))).ToList();
                case TabLayout tabs:
                    selected = tabs.SelectedTabPosition;
                    return Enumerable.Range(0, tabs.TabCount).Select(i => tabs.GetTabAt(i).Text).ToList();
                case NavigationBarView bar:
                    var items = Items(bar.Menu);
                    selected = items.FindIndex(i => i.IsChecked);
                    return items.Select(i => Name(i.ItemId) + " " + i.Title).ToList();
                case CarouselView.CarouselView carousel:
                    selected = carousel.CurrentItem;
                    return Enumerable.Range(0, carousel.ChildCount).Select(i => RowText(carousel.GetChildAt(i))).ToList();
                case ListView:
                case RecyclerView:
                    var list = (ViewGroup)view;
                    return Enumerable.Range(0, list.ChildCount).Select(i => RowText(list.GetChildAt(i))).ToList();
                default:
                    return null;
            }
        }

        public string Print(bool idle, string error)
        {
            _text.Clear();
            var top = AndroidHost.Top;
            if (top == null)
                _text.Append("closed\n");
            else
            {
                var fragments = (top as FragmentActivity)?.SupportFragmentManager.Fragments.Where(f => f.View?.IsShown == true).Select(f => f.GetType().Name).ToList();
                _text.Append(top.GetType().Name).Append(fragments?.Count > 0 ? " > " + string.Join(", ", fragments) : "")
                    .Append(top.Window.DecorView.LayoutDirection == LayoutDirection.Rtl ? " (rtl)\n" : "\n");
                var menu = Items(top.OptionsMenu);
                if (menu.Count > 0)
                    _text.Append("menu ").Append(string.Join(", ", menu.Select(i => Name(i.ItemId) + " \"" + i.Title + "\""))).Append('\n');
            }
            if (error != null)
                _text.Append("! ").Append(error).Append('\n');
            if (!idle)
                _text.Append("! busy: the app did not settle\n");
            // DatePicker's month is zero-based, hence Month + 1 in the printed date.
            foreach (var dialog in Dialogs)
                if (dialog is DatePickerDialog date)
                    _text.Append($"date picker {date.DatePicker.Year:0000}-{date.DatePicker.Month + 1:00}-{date.DatePicker.DayOfMonth:00}\n");
                else
                    Dialog("dialog", dialog.Title, dialog.Message, dialog.GetButton((int)DialogButtonType.Positive)?.Text, dialog.GetButton((int)DialogButtonType.Negative)?.Text);
            foreach (var dialog in UserDialogs.OpenDialogs)
                Dialog(dialog.CancelText == null ? "alert" : "confirm", dialog.Title, dialog.Message, dialog.OkText, dialog.CancelText);
            if (UserDialogs.LoadingTitle != null)
                _text.Append("loading ").Append(UserDialogs.LoadingTitle).Append('\n');
            foreach (var toast in Since(UserDialogs.Toasts, ref _toasts))
                _text.Append("toast ").Append(Flat(toast)).Append('\n');
            foreach (var item in Since(Handoff.Items, ref _handed))
                _text.Append("handed ").Append(item.Kind).Append(' ').Append(Flat(item.Text)).Append('\n');
            lock (AndroidHost.Crashes)
                foreach (var crash in Since(AndroidHost.Crashes.ToArray(), ref _crashes))
                    _text.Append("crash ").Append(crash.GetType().Name).Append(": ").Append(Flat(crash.Message)).Append('\n');
            lock (Crashes.TrackedErrors)
                foreach (var tracked in Since(Crashes.TrackedErrors.ToArray(), ref _tracked))
                    _text.Append("tracked ").Append(tracked.Exception.GetType().Name).Append(": ").Append(Flat(tracked.Exception.Message)).Append('\n');
            Line(Decor);
            return _text.ToString();
        }

        private void Dialog(string kind, string title, string message, string ok, string cancel) =>
            _text.Append(kind).Append(string.IsNullOrEmpty(title) ? "" : " " + title + ":").Append(' ').Append(Flat(message))
                .Append(ok == null ? "" : " [ok: " + ok + "]").Append(cancel == null ? "" : " [cancel: " + cancel + "]").Append('\n');

        private void Line(View view)
        {
            if (view == null || !view.IsShown)
                return;
            var rows = Rows(view, out var selected);
            var text = view is Pinview pin ? pin.Value : (view as TextView)?.Text;
            var flags = Flags(view);
            // Prints a view that has rows or text, an identified view that is not a container, an
            // identified container with flags, or an image or field with flags; any other view
            // only leads on to its children.
            if (rows != null || !string.IsNullOrEmpty(text) || view.Id != View.NoId && (!(view is ViewGroup) || flags.Length > 0)
                || (view is ImageView || view is EditText) && flags.Length > 0)
                _text.Append(Name(view.Id)).Append(' ').Append(view.GetType().Name).Append(text == null ? "" : " \"" + Flat(text) + "\"").Append(flags).Append('\n');
            // A list-like view prints its rows in place of its children, and a Pinview prints its
            // joined Value, so neither is walked further.
            if (rows != null)
                for (var i = 0; i < rows.Count; i++)
                    _text.Append(i == selected ? "  *" : "   ").Append(i).Append(": ").Append(rows[i]).Append('\n');
            else if (view is ViewGroup group && !(view is Pinview))
                for (var i = 0; i < group.ChildCount; i++)
                    Line(group.GetChildAt(i));
        }

        private static string Flags(View view)
        {
            var flags = new StringBuilder();
            if (view.HasOnClickListeners && !(view is CompoundButton))
                flags.Append(" click");
            if (!view.Enabled)
                flags.Append(" disabled");
            if (view is CompoundButton button)
                flags.Append(button.Checked ? " checked" : " unchecked");
            // A TextInputLayout's hint labels its field (also once typed into); a field's own shows while it is empty.
            var hint = view is TextInputLayout layout ? layout.Hint : view is TextView field && field.Text.Length == 0 ? field.Hint : null;
            if (!string.IsNullOrEmpty(hint))
                flags.Append(" hint=\"").Append(Flat(hint)).Append('"');
            if (view is ImageView image && image.Drawable != null)
                flags.Append(" img=").Append(image.Drawable);
            if (view is WebView web && web.Url != null)
                flags.Append(" url=").Append(web.Url);
            if (AndroidHost.Top?.FragmentManager.FindFragmentById(view.Id) is MapFragment map)
                foreach (var marker in map.Map.Markers)
                    flags.Append(FormattableString.Invariant($" marker={marker.Position.Latitude},{marker.Position.Longitude} \"{marker.Title}\""));
            if (view is Toolbar toolbar)
                flags.Append(toolbar.Title == null ? "" : " title=\"" + toolbar.Title + "\"").Append(toolbar.NavigationIcon == null ? "" : " nav=" + toolbar.NavigationIcon);
            return flags.ToString();
        }

        // The texts in a row (its images' sources when it has no text).
        private static string RowText(View row)
        {
            var shown = All(row, true).ToList();
            var texts = shown.OfType<TextView>().Select(t => t.Text).Where(t => t.Length > 0).ToList();
            return Flat(string.Join(" | ", texts.Count > 0 ? texts : shown.OfType<ImageView>().Where(i => i.Drawable != null).Select(i => i.Drawable.ToString())));
        }

        private static IEnumerable<T> Since<T>(T[] all, ref int seen)
        {
            // A list that has become shorter than what was seen is taken as restarted, so all of
            // it counts as new: seen 5 and now 2 items prints both.
            var start = all.Length < seen ? 0 : seen;
            seen = all.Length;
            return all.Skip(start);
        }

        private static string Flat(string text)
        {
            text = (text ?? "").Replace("\r", "").Replace("\n", "\\n");
            // Newlines become a literal \n so each entry stays on one line, and text longer than
            // 300 characters is cut with an ellipsis.
            return text.Length > 300 ? text.Substring(0, 300) + "…" : text;
        }
    }
}
