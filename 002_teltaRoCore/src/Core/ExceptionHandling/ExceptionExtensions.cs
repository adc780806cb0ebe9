/*
 * Extension that lets an exception pass itself and a message resource to
 * ExceptionHandler.HandleException and return its result.
 */
using System;

namespace teltaRo.Core.Core.ExceptionHandling
{
    public static class ExceptionExtensions
    {
        public static bool HandleException(this Exception exception, string msgres)
        {
            return ExceptionHandler.HandleException(exception, msgres);
        }
    }
}
