/*
 * Implements the app's prompt contract with the static UserDialogs instance. It offers an alert
 * with an optional callback, an awaitable alert, and a confirmation whose task yields true or
 * false.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using teltaRo.Core.Common.Core.CommonBusiness;

namespace teltaRo.Android.Controls.Common
{
    public class CalnetroPrompt : ICalnetroPrompt
    {
        public void Alert(string message, Action onOk = null, string title = null, string okText = null)
        {
            // onOk is attached as the alert's action, so it runs when the alert's button is
            // pressed.
            var config = new AlertConfig { Message = message, Title = title, OnAction = onOk };
            // A null or empty okText leaves the library's default button text instead of blanking
            // the button.
            if (!string.IsNullOrEmpty(okText))
                config.OkText = okText;
            UserDialogs.Instance.Alert(config);
        }

        public Task AlertAsync(string message, string title = null, string okText = null)
        {
            return UserDialogs.Instance.AlertAsync(message, title, okText);
        }

        public Task<bool> ConfirmAsync(string message, string title, string okText, string cancelText)
        {
            return UserDialogs.Instance.ConfirmAsync(message, title, okText, cancelText);
        }
    }
}
