/*
 * Reports a handled exception to the user unless the call is silent, by publishing an error
 * BackgroundActivityMessage with localized text.
 */
using MvvmCross.Localization;
using MvvmCross.Plugin.Messenger;
using teltaRo.Core.Messages;
using System;

namespace teltaRo.Core.Core.ExceptionHandling
{
    public class GenericErrorHandler : ExceptionHandler
    {
        public override  Exception Handle(Exception exception, string msgres)
        {
            // With no resource key the fixed text "Connection Error" is shown instead of a lookup.
            var msg = string.IsNullOrEmpty(msgres) ? "Connection Error" : TextSource.GetText(msgres);

            if (!IsSilent())
            {
                Messenger.Publish<BackgroundActivityMessage>(new BackgroundActivityMessage(this)
                {
                    IsActive = true,
                    Message = msg,
                    MessageType = MessageType.Error
                });

                // Marks the shared context so the same exception is not shown again.
                SetShown();
            }

            return exception;
        }
    }
}
