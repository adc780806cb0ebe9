/*
 * Prompt contract with no platform types. It offers an alert with a callback, an awaitable alert,
 * and a confirmation whose task yields the user's choice as a bool.
 */
using System;
using System.Threading.Tasks;

namespace teltaRo.Core.Common.Core.CommonBusiness;

public interface ICalnetroPrompt
{
    void Alert(string message, Action onOk = null, string title = null, string okText = null);

    Task AlertAsync(string message, string title = null, string okText = null);

    Task<bool> ConfirmAsync(string message, string title, string okText, string cancelText);
}
