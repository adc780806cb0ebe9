// Stand-in for the Android device's launcher and its screen: starts the API server replacement on 127.0.0.1 (unless
// TELTARO_API_URL points at one), launches teltaRo.Android's MainLauncher activity on the Android host stand-in, then is the
// screen: once the app is idle it prints what is shown (Screen) to stdout, ending with a line ">", and reads one action a
// line from stdin (README, "Start"). Everything else the process writes (logs, the server's SMS and e-mails) goes to stderr.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Acr.UserDialogs;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Com.Goodiebag.Pinview;
using Firebase.Messaging;
using Google.Android.Material.Navigation;
using Google.Android.Material.Tabs;
using Microsoft.AspNetCore.Builder;
using MvvmCross.Views;
using Xamarin.Essentials;

namespace Stubs.Device
{
    public static class Program
    {
        private static readonly TimeSpan Patience = TimeSpan.FromSeconds(30);
        /// <summary>
        /// A .NET System.Timers.Timer keeps the handler for its Elapsed subscribers in this private
        /// field, so Wait reads it to raise ticks itself instead of waiting for the clock.
        /// </summary>
        private static readonly FieldInfo TimerElapsed = typeof(System.Timers.Timer).GetField("_onIntervalElapsed", BindingFlags.Instance | BindingFlags.NonPublic);
        private static int _requests, _answered;

        public static void Main()
        {
            // Only the screen text goes to the real stdout, in UTF-8 without a byte-order mark so
            // the first screen does not start with one; everything written through Console from
            // here on lands on stderr.
            var output = new StreamWriter(Console.OpenStandardOutput(), new UTF8Encoding(false)) { AutoFlush = true };
            Console.SetOut(Console.Error);
            WebApplication server = null;
            if (Environment.GetEnvironmentVariable("TELTARO_API_URL") == null)
            {
                server = SolvizoApi.Program.Start(0);
                Environment.SetEnvironmentVariable("TELTARO_API_URL", server.Urls.First() + "/api");
                Console.WriteLine("API server replacement on " + server.Urls.First());
            }
            // Counts the app's HTTP requests in flight (_requests) and those finished (_answered)
            // for Settle; sampling with AllData makes .NET create each activity, so its start and
            // stop are seen.
            ActivitySource.AddActivityListener(new ActivityListener
            {
                ShouldListenTo = source => source.Name == "System.Net.Http",
                Sample = (ref ActivityCreationOptions<ActivityContext> options) => ActivitySamplingResult.AllData,
                ActivityStarted = request => Interlocked.Increment(ref _requests),
                ActivityStopped = request =>
                {
                    Interlocked.Increment(ref _answered);
                    Interlocked.Decrement(ref _requests);
                }
            });
            // The app's documents (on Android, its files folder) are kept in its data folder.
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", Directory.CreateDirectory(Xamarin.Essentials.FileSystem.AppDataDirectory).FullName);
            AndroidHost.Start(Assembly.Load("teltaRo.Android"));
            var screen = new Screen();
            string error = null;
            while (true)
            {
                var idle = Settle();
                string shown = null;
                AndroidHost.Run(() => shown = screen.Print(idle, error));
                output.Write(shown + ">\n");
                // With no activity left the app is closed, so the loop stops without reading
                // another action.
                var line = AndroidHost.Top == null ? null : Console.ReadLine()?.Trim();
                if (line == null || line == "quit")
                    break;
                error = null;
                try
                {
                    AndroidHost.Run(() => Act(line));
                }
                catch (Exception e)
                {
                    error = e.Message;
                }
            }
            server?.StopAsync().Wait();
        }

        // Idle as the user sees it: the UI thread has settled, no request to the server is under way or was answered meanwhile (the
        // app starts some loads with Task.Run, off the UI thread, and handles the answer there) and no progress is shown, unless a
        // dialog waits for the user.
        private static bool Settle()
        {
            var clock = Stopwatch.StartNew();
            while (clock.Elapsed < Patience)
            {
                var answered = Volatile.Read(ref _answered);
                // The answered count is read before waiting, so a change means an answer arrived
                // meanwhile; its handling may post more UI work, so the check goes round again.
                if (AndroidHost.WaitForIdle(Patience - clock.Elapsed) && Volatile.Read(ref _requests) == 0 && Volatile.Read(ref _answered) == answered
                    && (UserDialogs.LoadingTitle == null || AndroidHost.Dialogs.Length + UserDialogs.OpenDialogs.Length > 0) && AndroidHost.IsIdle)
                    return true;
                Thread.Sleep(20);
            }
            return false;
        }

        private static void Act(string line)
        {
            var words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            var arg = words.Length > 2 ? words[2] : null;
            if (words.Length > 1 && words[0] != "date" && (Screen.Dialogs.Any() || UserDialogs.OpenDialogs.Length > 0))
                throw new InvalidOperationException("a dialog is open: ok, cancel or back");
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                case "tap":
                case "pick":
                case "menu":
                case "nav":
                    var list = arg == null ? null : Screen.Find(words[1]);
                    if (list != null && Screen.Rows(list, out _) != null)
                        Pick(list, arg);
                    else
                        Tap(line.Substring(words[0].Length).Trim());
                    break;
                case "type":
                    var field = Screen.Find(words[1]) ?? throw new ArgumentException("no view " + words[1] + " on screen");
                    if (field is Pinview pin)
                        pin.Value = arg;
                    else
                        ((TextView)field).Text = arg;
                    break;
                case "ok":
                case "cancel":
                    Answer(words[0] == "ok");
                    break;
                case "date":
                    var picker = Screen.Dialogs.OfType<DatePickerDialog>().LastOrDefault() ?? throw new InvalidOperationException("no date picker open");
                    var date = DateTime.ParseExact(words[1], "yyyy-MM-dd", CultureInfo.InvariantCulture);
                    // Android's DatePicker counts months from 0, so the parsed month is lowered by
                    // one, and Print adds it back.
                    picker.UpdateDate(date.Year, date.Month - 1, date.Day);
                    picker.GetButton((int)DialogButtonType.Positive).PerformClick();
                    break;
                case "back":
                    AndroidHost.Back();
                    break;
                case "reload":
                    var web = Screen.Find(words[1]) as Android.Webkit.WebView ?? throw new ArgumentException("no web view " + words[1] + " on screen");
                    web.LoadUrl(web.Url);
                    break;
                case "push":
                    var push = line.Substring(5).Split('|');
                    FirebaseMessagingService.Deliver(new RemoteMessage(push[0], push[1], push.Skip(2).Select(p => p.Split('=')).ToDictionary(p => p[0], p => p[1])));
                    break;
                case "token":
                    FirebaseMessagingService.NewToken(words[1]);
                    break;
                case "deny":
                    var permission = typeof(Permissions).GetNestedType(words[1]);
                    Permissions.Status[permission] = Permissions.RequestAnswer = PermissionStatus.Denied;
                    // The Android permission behind it that the app asks Android for itself.
                    if (permission == typeof(Permissions.Phone))
                        AndroidHost.DeniedPermissions.Add(Android.Manifest.Permission.CallPhone);
                    break;
                case "file":
                    var path = Path.GetFullPath(line.Substring(5).Trim());
                    Handoff.PickedFile = File.Exists(path) ? path : throw new FileNotFoundException("no file " + path);
                    break;
                case "wait":
                    Wait(double.Parse(words[1], CultureInfo.InvariantCulture) * 1000);
                    break;
                default:
                    throw new ArgumentException("unknown action " + words[0] + " (tap, type, pick, menu, nav, ok, cancel, date, back, reload, push, token, deny, file, wait, quit)");
            }
        }

        // A view (walking up to the clickable parent), else a bottom navigation item, else an options menu item.
        private static void Tap(string name)
        {
            var view = Screen.Find(name);
            if (view != null)
            {
                Click(view);
                return;
            }
            var id = Screen.Id(name);
            var bar = Screen.All(Screen.Decor).OfType<NavigationBarView>().FirstOrDefault(n => n.IsShown && n.Menu.FindItem(id) != null);
            var item = AndroidHost.Top.OptionsMenu.FindItem(id);
            if (bar != null)
                bar.SelectedItemId = id;
            else if (id != 0 && item != null && item.IsVisible)
                AndroidHost.Top.OnMenuItemSelected(0, item);
            else
                throw new ArgumentException("no view or menu item " + name + " on screen");
        }

        private static void Click(View view)
        {
            if (view is Toolbar toolbar)
            {
                toolbar.PerformNavigationClick();
                return;
            }
            for (var v = view; v != null; v = v.Parent)
            {
                if (v is CompoundButton || v.HasOnClickListeners)
                {
                    v.PerformClick();
                    return;
                }
                if (v.Parent is ListView list)
                {
                    Pick(list, list.IndexOfChild(v).ToString());
                    return;
                }
            }
            throw new ArgumentException(Screen.Name(view.Id) + " is not clickable");
        }

        // A row of a list, spinner, tab bar, bottom navigation or carousel, by its index or its text.
        private static void Pick(View view, string row)
        {
            var rows = Screen.Rows(view, out _) ?? throw new ArgumentException(Screen.Name(view.Id) + " has no rows");
            var i = int.TryParse(row, out var n) ? n : rows.FindIndex(r => r.Equals(row, StringComparison.OrdinalIgnoreCase));
            if (i < 0)
                i = rows.FindIndex(r => r.Contains(row, StringComparison.OrdinalIgnoreCase));
            if (i < 0 || i >= rows.Count)
                throw new ArgumentException("no row " + row + " in " + Screen.Name(view.Id));
            switch (view)
            {
                case Spinner spinner:
                    spinner.SetSelection(i);
                    break;
                case ListView list:
                    list.PerformItemClick(list.GetChildAt(i), i, list.Adapter.GetItemId(i));
                    break;
                case TabLayout tabs:
                    tabs.GetTabAt(i).Select();
                    break;
                case NavigationBarView bar:
                    bar.SelectedItemId = Screen.Items(bar.Menu)[i].ItemId;
                    break;
                default:
                    if (view is CarouselView.CarouselView carousel)
                        carousel.CurrentItem = i;
                    var item = ((ViewGroup)view).GetChildAt(i);
                    Click(Screen.All(item).FirstOrDefault(v => v.HasOnClickListeners) ?? item);
                    break;
            }
        }

        // Time passing at once: the running timers of the shown screen's ViewModel tick, on the UI thread, as often as they would in
        // that time (restarted first, so that no tick of the real clock comes between).
        private static void Wait(double milliseconds)
        {
            var viewModel = (AndroidHost.Top as IMvxView)?.ViewModel;
            var fields = viewModel?.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) ?? new FieldInfo[0];
            foreach (var timer in fields.Select(f => f.GetValue(viewModel)).OfType<System.Timers.Timer>().Where(t => t.Enabled))
            {
                timer.Stop();
                timer.Start();
                // Ticks as often as the interval fits into the wait: with an interval of 1000 ms,
                // "wait 2.5" raises two ticks, and a handler that disables the timer ends the loop
                // early.
                for (var t = timer.Interval; t <= milliseconds && timer.Enabled; t += timer.Interval)
                    ((System.Timers.ElapsedEventHandler)TimerElapsed.GetValue(timer))?.Invoke(timer, new System.Timers.ElapsedEventArgs(DateTime.Now));
            }
        }

        private static void Answer(bool ok)
        {
            var asked = UserDialogs.OpenDialogs.LastOrDefault();
            if (asked != null)
            {
                asked.Answer(ok);
                return;
            }
            var dialog = Screen.Dialogs.LastOrDefault() ?? throw new InvalidOperationException("no dialog open");
            var button = dialog.GetButton((int)(ok ? DialogButtonType.Positive : DialogButtonType.Negative));
            if (button != null)
                button.PerformClick();
            else
                dialog.Dismiss();
        }
    }
}
