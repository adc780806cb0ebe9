/*
 * Turns a UTC time into local time, leaves other kinds unchanged, and marks the result
 * Unspecified. For example, 08:00 UTC in a +03:00 zone becomes 11:00 Unspecified.
 */
using System;

namespace teltaRo.Core.Core
{
    public static class DateTimeExtensions
    {
        public static DateTime ToLocalUnSpecified(this DateTime date)
        {
            return DateTime.SpecifyKind(date.Kind == DateTimeKind.Utc ? date.ToLocalTime() : date, DateTimeKind.Unspecified);
        }
    }
}
