/*
 * Registers one exception policy named ExceptionPolicy that covers every Exception type. The
 * logging handler runs first, then the generic error handler. NotifyRethrow tells the caller to
 * rethrow afterwards. replaceExisting lets a repeated call swap in the new manager.
 */
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using System;
using System.Collections.Generic;

namespace teltaRo.Core.Core.ExceptionHandling
{
    public class Configuration
    {
        public static void Configure()
        {
            var policies = new List<ExceptionPolicyDefinition>
            {
                new ExceptionPolicyDefinition("ExceptionPolicy", new List<ExceptionPolicyEntry>
                {
                    new ExceptionPolicyEntry(typeof(Exception), PostHandlingAction.NotifyRethrow,
                        new IExceptionHandler[]
                        {
                        new LoggingHandler(),

                        new GenericErrorHandler()
                        })
                })
            };

            ExceptionPolicy.SetExceptionManager(new ExceptionManager(policies), replaceExisting: true);
        }
    }
}
