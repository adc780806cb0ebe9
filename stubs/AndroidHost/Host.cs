// Stand-in for the device side of Android: the app's process with its one UI thread (a looper with its
// SynchronizationContext, so awaits come back to it) and the activity stack (an explicit intent starts an activity on top;
// Back and Finish return to the one below, with the lifecycle calls Android makes). Implicit intents go to the other apps
// through Xamarin.Essentials' Handoff record; so do posted notifications. The device (and tests) drive the app from their
// own thread with Run, then WaitForIdle until no work is queued and no async-void operation is still running (one waiting
// for the answer to an open dialog does not count); views are laid out in a frame drawn once the UI thread is quiet.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Acr.UserDialogs;
using Android.Content;
using Android.Content.PM;
using MvvmCross.Base;
using Xamarin.Essentials;

namespace Android.App
{
    public static class AndroidHost
    {
        private static readonly UiThread Ui = new UiThread();
        private static readonly List<Activity> Stack = new List<Activity>();
        private static readonly List<Dialog> OpenDialogs = new List<Dialog>();
        private static readonly List<Action> Frame = new List<Action>();

        public static Assembly App { get; private set; }

        public static string AppDirectory => Path.GetDirectoryName(App.Location);

        // Bottom to top.
        public static Activity[] Activities
        {
            get
            {
                lock (Stack)
                    return Stack.ToArray();
            }
        }

        public static Activity Top => Activities.LastOrDefault();

        // The Android dialogs open now (alerts, date pickers), oldest first; Acr.UserDialogs keeps its own.
        public static Dialog[] Dialogs
        {
            get
            {
                lock (OpenDialogs)
                    return OpenDialogs.ToArray();
            }
        }

        // Exceptions that reached the UI thread's loop: on Android the app would have crashed.
        public static List<Exception> Crashes { get; } = new List<Exception>();

        // Permissions the user has not granted (everything else is granted).
        public static HashSet<string> DeniedPermissions { get; } = new HashSet<string>();

        // No work queued nor views to lay out, and no async-void operation running unless it waits for the user to answer a dialog.
        public static bool IsIdle => Frame.Count == 0 && Quiet;

        private static bool Quiet => Ui.IsIdle(Dialogs.Length > 0 || UserDialogs.OpenDialogs.Length > 0);

        // Starts the app as the launcher does: its MainLauncher activity, in a fresh task (earlier activities and dialogs are gone).
        public static void Start(Assembly app)
        {
            App = app;
            MvxMainThread.Context = Ui;
            lock (Stack)
                Stack.Clear();
            lock (OpenDialogs)
                OpenDialogs.Clear();
            var launcher = app.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            StartActivity(new Intent(Application.Context, launcher));
        }

        // Runs the action on the UI thread and waits for it; its exception comes back to the caller.
        public static void Run(Action action) => Ui.Send(_ => action(), null);

        public static void Post(Action action) => Ui.Post(_ => action(), null);

        // Android lays views out in its next frame, well after the work queued now (e.g. by a load on another thread); here the
        // next frame comes once the app has been quiet for a moment.
        public static void PostFrame(Action action)
        {
            lock (Frame)
                Frame.Add(action);
        }

        // Waits until the app has been idle for a moment, drawing the frames due.
        public static bool WaitForIdle(TimeSpan timeout)
        {
            var clock = Stopwatch.StartNew();
            var idleSince = TimeSpan.MinValue;
            while (clock.Elapsed < timeout)
            {
                if (!Quiet)
                    idleSince = TimeSpan.MinValue;
                else if (idleSince == TimeSpan.MinValue)
                    idleSince = clock.Elapsed;
                else if (clock.Elapsed - idleSince > TimeSpan.FromMilliseconds(50))
                {
                    lock (Frame)
                    {
                        if (Frame.Count == 0)
                            return true;
                        Frame.ForEach(Post);
                        Frame.Clear();
                    }
                    idleSince = TimeSpan.MinValue;
                }
                Thread.Sleep(5);
            }
            return false;
        }

        // The Back key: it closes the open dialog, or goes to the top activity.
        public static void Back() => Run(() =>
        {
            var dialog = Dialogs.LastOrDefault();
            if (dialog != null)
                dialog.Dismiss();
            else
                Top?.OnBackPressed();
        });

        internal static void StartActivity(Intent intent)
        {
            if (intent.Component == null)
                HandOff(intent);
            else
                Post(() => Launch(intent));
        }

        internal static void Finish(Activity activity, bool affinity) => Post(() =>
        {
            var index = Array.IndexOf(Activities, activity);
            if (index >= 0)
                Close(affinity ? Activities.Take(index + 1).ToList() : new List<Activity> { activity });
        });

        internal static void RequestPermissions(Activity activity, string[] permissions, int requestCode) => Post(() =>
            activity.OnRequestPermissionsResult(requestCode, permissions, permissions.Select(activity.CheckSelfPermission).ToArray()));

        internal static void ShowDialog(Dialog dialog)
        {
            lock (OpenDialogs)
                OpenDialogs.Add(dialog);
        }

        internal static void DismissDialog(Dialog dialog)
        {
            lock (OpenDialogs)
                OpenDialogs.Remove(dialog);
        }

        internal static void PostNotification(int id, Notification notification) =>
            Handoff.Record("notification", notification.Title + ": " + notification.Text);

        private static void Launch(Intent intent)
        {
            var below = Top;
            var stack = Activities;
            var cleared = intent.Flags.HasFlag(ActivityFlags.ClearTask) ? stack.ToList()
                : intent.Flags.HasFlag(ActivityFlags.ClearTop) ? stack.SkipWhile(a => a.GetType() != intent.Component).ToList()
                : new List<Activity>();
            if (below != null && !cleared.Contains(below) && (below.IsFinishing || below.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true))
                cleared.Add(below);
            if (below?.State == 3)
                below.PerformPause();
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            activity.Intent = intent;
            lock (Stack)
                Stack.Add(activity);
            activity.PerformCreate();
            if (!activity.IsFinishing)
            {
                activity.PerformStart(false);
                activity.PerformResume();
            }
            if (below != null && !cleared.Contains(below) && below.State == 2)
                below.PerformStop();
            Close(cleared);
        }

        // Finishes the activities; when the top one goes, the one below comes back first.
        private static void Close(List<Activity> gone)
        {
            var top = Top;
            if (gone.Contains(top) && top.State == 3)
                top.PerformPause();
            lock (Stack)
                Stack.RemoveAll(gone.Contains);
            var below = Top;
            if (gone.Contains(top) && below != null)
            {
                if (below.State == 1)
                    below.PerformStart(true);
                if (below.State == 2)
                    below.PerformResume();
            }
            foreach (var activity in Enumerable.Reverse(gone))
            {
                activity.IsFinishing = true;
                if (activity.State == 3)
                    activity.PerformPause();
                if (activity.State == 2)
                    activity.PerformStop();
                if (activity.State == 1)
                    activity.PerformDestroy();
                lock (OpenDialogs)
                    OpenDialogs.RemoveAll(d => d.Context == activity);
            }
        }

        // An implicit intent: the app that handles it shows what it was given.
        private static void HandOff(Intent intent)
        {
            var data = intent.Data?.SchemeSpecificPart;
            switch (intent.Action)
            {
                case Intent.ActionDial:
                case Intent.ActionCall:
                    PhoneDialer.Open(data);
                    break;
                case Intent.ActionSend:
                case Intent.ActionSendto:
                    Handoff.Record("email", string.Join(", ", intent.GetStringArrayExtra(Intent.ExtraEmail) ?? new[] { data }));
                    break;
                case Intent.ActionView when intent.Data?.Scheme == "geo":
                    var point = data.Split('?')[0].Split(',');
                    Map.OpenAsync(double.Parse(point[0], CultureInfo.InvariantCulture), double.Parse(point[1], CultureInfo.InvariantCulture));
                    break;
                case Intent.ActionView:
                    Browser.OpenAsync(intent.Data.ToString());
                    break;
                default:
                    throw new InvalidOperationException("No Activity found to handle Intent { act=" + intent.Action + " }");
            }
        }

        private sealed class UiThread : SynchronizationContext
        {
            private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
            private readonly Thread _thread;
            private int _pending;
            private int _operations;

            public UiThread()
            {
                _thread = new Thread(Loop) { IsBackground = true, Name = "main" };
                _thread.Start();
            }

            public bool IsIdle(bool waitingForUser) => Volatile.Read(ref _pending) == 0 && (waitingForUser || Volatile.Read(ref _operations) == 0);

            public override void Post(SendOrPostCallback d, object state)
            {
                Interlocked.Increment(ref _pending);
                _queue.Add(() => d(state));
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                if (Thread.CurrentThread == _thread)
                {
                    d(state);
                    return;
                }
                ExceptionDispatchInfo error = null;
                using (var done = new ManualResetEventSlim())
                {
                    Post(_ =>
                    {
                        try
                        {
                            d(state);
                        }
                        catch (Exception exception)
                        {
                            error = ExceptionDispatchInfo.Capture(exception);
                        }
                        finally
                        {
                            done.Set();
                        }
                    }, null);
                    done.Wait();
                }
                error?.Throw();
            }

            public override void OperationStarted() => Interlocked.Increment(ref _operations);

            public override void OperationCompleted() => Interlocked.Decrement(ref _operations);

            public override SynchronizationContext CreateCopy() => this;

            private void Loop()
            {
                SetSynchronizationContext(this);
                foreach (var work in _queue.GetConsumingEnumerable())
                {
                    try
                    {
                        work();
                    }
                    catch (Exception exception)
                    {
                        lock (Crashes)
                            Crashes.Add(exception);
                        Console.Error.WriteLine("FATAL EXCEPTION: main" + Environment.NewLine + exception);
                    }
                    finally
                    {
                        Interlocked.Decrement(ref _pending);
                    }
                }
            }
        }
    }
}
