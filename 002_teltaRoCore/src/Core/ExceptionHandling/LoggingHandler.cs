/*
 * Passes each exception to the current event handler's Track call and returns the same exception
 * unchanged, so the next handler in the chain receives it.
 */
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using MvvmCross.Localization;
using MvvmCross.Plugin.Messenger;
using teltaRo.Core.Common.Core;
using teltaRo.Core.Messages;
using System;

namespace teltaRo.Core.Core.ExceptionHandling
{
    public class LoggingHandler : ExceptionHandler
    {


        public LoggingHandler()
        {

        }

        public override Exception Handle(Exception ex, string msgres)
        {
            AlneliaEventHandler.CurrentHandler.Track(ex);

            return ex;
        }
    }
}
