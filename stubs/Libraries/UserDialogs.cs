// Stand-in for Acr.UserDialogs. The app calls only Instance and Init; the dialog members are the ones the app's prompt
// (CalnetroPrompt: Alert with an action, AlertAsync, ConfirmAsync) and its busy state rest on.
// A dialog stays open until answered: UserDialogs.OpenDialogs lists them, and UserDialog.Answer(ok) closes it and completes
// its task / runs its action. Loading is visible while LoadingTitle is not null; toasts are recorded in Toasts.
// Init (each app start) clears this state.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public class AlertConfig
    {
        public string Title { get; set; }

        public string Message { get; set; }

        public string OkText { get; set; } = "Ok";

        public Action OnAction { get; set; }
    }

    public interface IUserDialogs
    {
        IDisposable Alert(AlertConfig config);
        Task AlertAsync(string message, string title = null, string okText = null);
        Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null);
        void ShowLoading(string title = null);
        void HideLoading();
        void Toast(string title);
    }

    // An open dialog; CancelText is null for an alert.
    public sealed class UserDialog : IDisposable
    {
        private readonly Action<bool> _answered;

        internal UserDialog(string title, string message, string okText, string cancelText, Action<bool> answered)
        {
            Title = title;
            Message = message;
            OkText = okText;
            CancelText = cancelText;
            _answered = answered;
        }

        public string Title { get; }

        public string Message { get; }

        public string OkText { get; }

        public string CancelText { get; }

        public void Answer(bool ok)
        {
            if (Close())
                _answered(ok);
        }

        public void Dispose() => Close();

        private bool Close()
        {
            lock (UserDialogs.Open)
                return UserDialogs.Open.Remove(this);
        }
    }

    public class UserDialogs : IUserDialogs
    {
        internal static readonly List<UserDialog> Open = new List<UserDialog>();
        private static readonly List<string> ShownToasts = new List<string>();

        public static IUserDialogs Instance { get; set; } = new UserDialogs();

        public static UserDialog[] OpenDialogs
        {
            get
            {
                lock (Open)
                    return Open.ToArray();
            }
        }

        public static string LoadingTitle { get; private set; }

        public static string[] Toasts
        {
            get
            {
                lock (ShownToasts)
                    return ShownToasts.ToArray();
            }
        }

        // The top-activity factory is not needed: dialogs here are shown by the device stand-in.
        public static void Init(Func<object> topActivityFactory)
        {
            Instance = new UserDialogs();
            lock (Open)
                Open.Clear();
            lock (ShownToasts)
                ShownToasts.Clear();
            LoadingTitle = null;
        }

        public IDisposable Alert(AlertConfig config)
            => Show(config.Title, config.Message, config.OkText, null, _ => config.OnAction?.Invoke());

        public Task AlertAsync(string message, string title = null, string okText = null)
        {
            var answer = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            Show(title, message, okText ?? "Ok", null, ok => answer.TrySetResult(ok));
            return answer.Task;
        }

        public Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null)
        {
            var answer = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            Show(title, message, okText ?? "Ok", cancelText ?? "Cancel", ok => answer.TrySetResult(ok));
            return answer.Task;
        }

        public void ShowLoading(string title = null) => LoadingTitle = title ?? string.Empty;

        public void HideLoading() => LoadingTitle = null;

        /// <summary>
        /// A toast here never goes away after a duration, unlike the library's. Its title stays in
        /// Toasts until the next Init.
        /// </summary>
        public void Toast(string title)
        {
            lock (ShownToasts)
                ShownToasts.Add(title);
        }

        private static UserDialog Show(string title, string message, string okText, string cancelText, Action<bool> answered)
        {
            var dialog = new UserDialog(title, message, okText, cancelText, answered);
            lock (Open)
                Open.Add(dialog);
            return dialog;
        }
    }
}
