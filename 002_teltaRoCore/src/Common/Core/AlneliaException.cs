/*
 * Defines an exception whose text lists its Data entries after the usual message and stack trace,
 * and an extension that fills Data fluently.
 */
using System;
using System.Collections;

namespace teltaRo.Core.Common.Core;

public class AlneliaException : Exception
{
    public AlneliaException(string message) : base(message)
    {
    }

    public AlneliaException(string message, Exception exception) : base(message, exception)
    {
    }

    public override string ToString()
    {
        var result = base.ToString();

        // Each entry goes on its own line as "key -- value".
        foreach (DictionaryEntry entry in Data)
        {
            result += $"{Environment.NewLine}{entry.Key} -- {entry.Value}";
        }

        return result;
    }
}

public static class AlneliaExceptionExtensions
{
    public static AlneliaException AddData(this AlneliaException exception, string parameter, string value)
    {
        // The indexer overwrites any earlier value for the same parameter instead of throwing, and
        // returning the exception lets calls chain before a throw.
        exception.Data[parameter] = value;
        return exception;
    }
}
