/*
 * Sends exceptions reported through the app's event handler contract to App Center crash reporting
 * as handled errors.
 */
using System;
using Microsoft.AppCenter.Crashes;
using teltaRo.Core.Common.Core;

namespace teltaRo.Android.Utilities.EventHandler
{
    public class AppCenterAlneliaEventHandler : IAlneliaEventHandler
    {
        public void Track(Exception ex)
        {
            Crashes.TrackError(ex);
        }
    }
}
