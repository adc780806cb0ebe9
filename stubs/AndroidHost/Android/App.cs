// Stand-in for Android.App and Android.Content (Mono.Android): contexts, activities with their lifecycle (driven by
// AndroidHost's activity stack), intents, the platform fragments (Google's MapFragment), dialogs the device answers,
// notifications the device shows, and the component attributes.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        ClearTask = 0x8000,
        ClearTop = 0x4000000,
        NewTask = 0x10000000
    }

    public enum DialogButtonType
    {
        Positive = -1,
        Negative = -2,
        Neutral = -3
    }

    public class DialogClickEventArgs : EventArgs
    {
    }

    public abstract class Context : Java.Lang.Object
    {
        public const string TelephonyService = "phone";
        public const string InputMethodService = "input_method";

        public Resources Resources => Resources.Instance;

        public AssetManager Assets { get; } = new AssetManager();

        public virtual void StartActivity(Intent intent) => Android.App.AndroidHost.StartActivity(intent);

        /// <summary>
        /// Returns null here for every name except the telephony and input-method ones, while
        /// Android also returns its other system services, such as connectivity or location.
        /// </summary>
        public Java.Lang.Object GetSystemService(string name) =>
            name == TelephonyService ? new Telephony.TelephonyManager() : name == InputMethodService ? new Views.InputMethods.InputMethodManager() : (Java.Lang.Object)null;

        /// <summary>
        /// Grants any permission not listed in AndroidHost.DeniedPermissions, with none of
        /// Android's manifest or runtime-grant checks; CheckCallingOrSelfPermission gives the same
        /// answer.
        /// </summary>
        public Permission CheckSelfPermission(string permission) => Android.App.AndroidHost.DeniedPermissions.Contains(permission) ? Permission.Denied : Permission.Granted;

        public Permission CheckCallingOrSelfPermission(string permission) => CheckSelfPermission(permission);
    }

    public class ContextWrapper : Context
    {
    }

    // An explicit intent names the activity class to start; an implicit one an action for another app.
    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionCall = "android.intent.action.CALL";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ExtraEmail = "android.intent.extra.EMAIL";

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        /// <summary>
        /// The package context is ignored and only the class is kept, whereas Android builds the
        /// component name from the context's package and the class.
        /// </summary>
        public Intent(Context packageContext, System.Type type)
        {
            Component = type;
        }

        public string Action { get; set; }

        public System.Type Component { get; set; }

        public Net.Uri Data { get; private set; }

        public string Type { get; private set; }

        public ActivityFlags Flags { get; set; }

        public Bundle Extras { get; private set; }

        public Intent SetData(Net.Uri data)
        {
            Data = data;
            return this;
        }

        public Intent SetType(string type)
        {
            Type = type;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent PutExtra(string name, string value) => Put(name, value);

        public Intent PutExtra(string name, string[] value) => Put(name, value);

        public string GetStringExtra(string name) => Extras?.GetString(name);

        public string[] GetStringArrayExtra(string name) => (string[])Extras?.Get(name)?.Boxed;

        private Intent Put(string name, object value)
        {
            (Extras ??= new Bundle()).Put(name, value);
            return this;
        }
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }

        public string Icon { get; set; }

        public bool MainLauncher { get; set; }

        public bool NoHistory { get; set; }

        public string Theme { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public bool Exported { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
    }

    public class Application : ContextWrapper
    {
        public static Context Context { get; } = new Application();
    }

    public class Service : ContextWrapper
    {
    }

    public class Activity : ContextWrapper
    {
        private readonly Views.Menu _menu = new Views.Menu();

        // 0 created not yet / destroyed, 1 created, 2 started, 3 resumed.
        internal int State;

        public Activity()
        {
            Window = new Window(this);
        }

        public Intent Intent { get; set; }

        public Window Window { get; }

        public FragmentManager FragmentManager { get; } = new FragmentManager();

        public LayoutInflater LayoutInflater => LayoutInflater.From(this);

        public virtual MenuInflater MenuInflater => new MenuInflater(this);

        public string Title { get; set; }

        public bool IsFinishing { get; internal set; }

        // The options menu as last built: what the device shows in the action bar.
        public IMenu OptionsMenu => MenuForOptions;

        internal virtual Views.Menu MenuForOptions => _menu;

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnRestart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected virtual void OnNewIntent(Intent intent)
        {
        }

        public virtual void OnBackPressed() => Finish();

        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        // The device selects an options item here.
        public virtual bool OnMenuItemSelected(int featureId, IMenuItem item) => OnOptionsItemSelected(item);

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }

        public virtual void SetContentView(int layoutResID) => SetContentView(LayoutInflater.Inflate(layoutResID, null));

        public virtual void SetContentView(View view) => Window.SetContentView(view);

        public T FindViewById<T>(int id) where T : View => Window.DecorView.FindViewById<T>(id);

        public virtual void Finish()
        {
            IsFinishing = true;
            AndroidHost.Finish(this, false);
        }

        public virtual void FinishAffinity()
        {
            IsFinishing = true;
            AndroidHost.Finish(this, true);
        }

        public virtual void InvalidateOptionsMenu()
        {
            var menu = MenuForOptions;
            menu.Clear();
            if (!OnCreateOptionsMenu(menu))
                menu.Clear();
            CreateFragmentOptionsMenus(menu);
        }

        internal virtual void CreateFragmentOptionsMenus(IMenu menu)
        {
        }

        internal virtual void DispatchState()
        {
        }

        internal void PerformCreate()
        {
            State = 1;
            // OnCreate always receives a null bundle here, whereas Android passes the saved
            // instance state when it recreates an activity.
            OnCreate(null);
            DispatchState();
        }

        internal void PerformStart(bool restart)
        {
            if (restart)
                OnRestart();
            OnStart();
            State = 2;
            DispatchState();
        }

        internal void PerformResume()
        {
            OnResume();
            State = 3;
            DispatchState();
            InvalidateOptionsMenu();
        }

        internal void PerformPause()
        {
            State = 2;
            DispatchState();
            OnPause();
        }

        internal void PerformStop()
        {
            State = 1;
            DispatchState();
            OnStop();
        }

        internal void PerformDestroy()
        {
            State = 0;
            DispatchState();
            OnDestroy();
        }
    }

    // The platform fragment; here only Google's MapFragment is one, declared in layouts.
    public class Fragment : Java.Lang.Object
    {
        public Activity Activity { get; internal set; }

        public int Id { get; internal set; }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
    }

    public class FragmentManager : Java.Lang.Object
    {
        public IList<Fragment> Fragments { get; } = new List<Fragment>();

        public Fragment FindFragmentById(int id) => Fragments.LastOrDefault(f => f.Id == id);

        public T FindFragmentById<T>(int id) where T : Fragment => (T)FindFragmentById(id);
    }

    public class Dialog : Java.Lang.Object
    {
        public Dialog(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public bool IsShowing { get; private set; }

        public virtual void Show()
        {
            if (IsShowing)
                return;
            IsShowing = true;
            AndroidHost.ShowDialog(this);
        }

        public void Dismiss()
        {
            IsShowing = false;
            AndroidHost.DismissDialog(this);
        }
    }

    // The device answers an alert by tapping one of its buttons: GetButton((int)DialogButtonType.Positive).PerformClick().
    public class AlertDialog : Dialog
    {
        private readonly Dictionary<int, Button> _buttons = new Dictionary<int, Button>();

        protected AlertDialog(Context context) : base(context)
        {
        }

        public string Title { get; private set; }

        public string Message { get; private set; }

        public Button GetButton(int whichButton) => _buttons.TryGetValue(whichButton, out var button) ? button : null;

        internal void SetButton(int which, string text, Action onClick)
        {
            var button = new Button(Context) { Text = text };
            button.Click += (sender, e) =>
            {
                onClick?.Invoke();
                Dismiss();
            };
            _buttons[which] = button;
        }

        public class Builder : Java.Lang.Object
        {
            private readonly Context _context;
            private readonly List<Action<AlertDialog>> _steps = new List<Action<AlertDialog>>();

            public Builder(Context context)
            {
                _context = context;
            }

            public Builder SetTitle(string title) => Step(d => d.Title = title);

            public Builder SetMessage(string message) => Step(d => d.Message = message);

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtonType.Positive, text, handler);

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtonType.Negative, text, handler);

            public AlertDialog Create()
            {
                var dialog = new AlertDialog(_context);
                _steps.ForEach(step => step(dialog));
                return dialog;
            }

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }

            private Builder Button(DialogButtonType which, string text, EventHandler<DialogClickEventArgs> handler) =>
                Step(d => d.SetButton((int)which, text, () => handler?.Invoke(d, new DialogClickEventArgs())));

            private Builder Step(Action<AlertDialog> step)
            {
                _steps.Add(step);
                return this;
            }
        }
    }

    // The device sets the date with UpdateDate (month 0-based) and taps the positive button.
    public class DatePickerDialog : AlertDialog
    {
        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth)
            : this(context, year, monthOfYear, dayOfMonth)
        {
            DateSet += callBack;
        }

        public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int monthOfYear, int dayOfMonth)
            : this(context, year, monthOfYear, dayOfMonth)
        {
            DateSet += (sender, e) => listener.OnDateSet(e.View, e.Year, e.MonthOfYear, e.DayOfMonth);
        }

        private DatePickerDialog(Context context, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            DatePicker = new DatePicker(context);
            DatePicker.UpdateDate(year, monthOfYear, dayOfMonth);
            SetButton((int)DialogButtonType.Positive, "OK", () => DateSet?.Invoke(this, new DateSetEventArgs(DatePicker, DatePicker.Year, DatePicker.Month, DatePicker.DayOfMonth)));
            SetButton((int)DialogButtonType.Negative, "Cancel", null);
        }

        public DatePicker DatePicker { get; }

        public event EventHandler<DateSetEventArgs> DateSet;

        public void UpdateDate(int year, int month, int dayOfMonth) => DatePicker.UpdateDate(year, month, dayOfMonth);

        public interface IOnDateSetListener
        {
            void OnDateSet(DatePicker view, int year, int month, int dayOfMonth);
        }

        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(DatePicker view, int year, int monthOfYear, int dayOfMonth)
            {
                View = view;
                Year = year;
                MonthOfYear = monthOfYear;
                DayOfMonth = dayOfMonth;
            }

            public DatePicker View { get; }

            public int Year { get; }

            public int MonthOfYear { get; }

            public int DayOfMonth { get; }

            public DateTime Date => new DateTime(Year, MonthOfYear + 1, DayOfMonth);
        }
    }

    public enum NotificationImportance
    {
        Default = 3,
        High = 4
    }

    [Flags]
    public enum PendingIntentFlags
    {
        Immutable = 0x4000000,
        UpdateCurrent = 0x8000000
    }

    // Channels, pending intents and the task stack are the system UI's: a notification is shown, never tapped.
    public class NotificationChannel : Java.Lang.Object
    {
        /// <summary>
        /// The id, name and importance are dropped here, unlike Android, which keeps them on the
        /// channel.
        /// </summary>
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
        }
    }

    public class Notification : Java.Lang.Object
    {
        internal Notification(string title, string text)
        {
            Title = title;
            Text = text;
        }

        public string Title { get; }

        public string Text { get; }
    }

    public class NotificationManager : Java.Lang.Object
    {
        private static readonly NotificationManager Instance = new NotificationManager();

        public static NotificationManager FromContext(Context context) => Instance;

        /// <summary>
        /// Does nothing here; Android registers the channel so notifications posted to it take its
        /// settings.
        /// </summary>
        public void CreateNotificationChannel(NotificationChannel channel)
        {
        }

        public void Notify(int id, Notification notification) => AndroidHost.PostNotification(id, notification);
    }

    public class PendingIntent : Java.Lang.Object
    {
    }

    public class TaskStackBuilder : Java.Lang.Object
    {
        public static TaskStackBuilder Create(Context context) => new TaskStackBuilder();

        /// <summary>
        /// The intent is ignored here, and GetPendingIntent returns an empty PendingIntent whatever
        /// the flags. On Android the stacked intents are launched when that pending intent fires.
        /// </summary>
        public TaskStackBuilder AddNextIntent(Intent nextIntent) => this;

        public PendingIntent GetPendingIntent(int requestCode, PendingIntentFlags flags) => new PendingIntent();
    }
}
