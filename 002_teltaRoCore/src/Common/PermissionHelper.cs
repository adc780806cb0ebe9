/*
 * Asks the user for runtime permissions through Xamarin.Essentials and reports true only when the
 * final status is Granted. Each method checks the current status first, so a permission that is
 * already granted never shows a prompt. The generic method can re-prompt repeatedly, while the six
 * named helpers request at most once. No state is kept between calls, so callers may invoke any
 * helper in any order.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace teltaRo.Core.Common;

public static class PermissionHelper
{
    /// <summary>
    /// With promptUntilYes false, the loop runs once, so at most one request is made. With true, it
    /// keeps requesting until Granted or until the platform stops asking for a rationale.
    /// </summary>
    public static async Task<bool> RequestPermission<TPermission>(bool promptUntilYes = true) where TPermission : Permissions.BasePermission, new()
    {

       // Permission checks and requests run on the main thread, as Xamarin.Essentials expects for
       // the request dialogs.
       return await MainThread.InvokeOnMainThreadAsync<bool>(async () =>
        {
            var status = await Permissions.CheckStatusAsync<TPermission>();

            if (status != PermissionStatus.Granted)
            {
                do
                {
                    status = await Permissions.RequestAsync<TPermission>();
                    // When the platform no longer wants a rationale shown, for example after a
                    // permanent refusal, further requests would just return the same denial, so
                    // the loop stops.
                    if (status != PermissionStatus.Granted && !Permissions.ShouldShowRationale<TPermission>())
                        break;
                } while (status != PermissionStatus.Granted && promptUntilYes);
            }

            return status == PermissionStatus.Granted;



        });
    }

    public static async Task<bool> CheckStorageReadPermissionAsync()
    {
        return await MainThread.InvokeOnMainThreadAsync<bool>(async () =>
        {
            PermissionStatus result = await Permissions.CheckStatusAsync<Permissions.StorageRead>();


            if (result != PermissionStatus.Granted)
            {
                // A denial here is returned as false with no retry, unlike the generic method.
                result = await Permissions.RequestAsync<Permissions.StorageRead>();

            }


            return result == PermissionStatus.Granted;


        });
    }


    public static async Task<bool> CheckStorageWritePermissionAsync()
    {
        return await MainThread.InvokeOnMainThreadAsync<bool>(async () =>
        {
            PermissionStatus result = await Permissions.CheckStatusAsync<Permissions.StorageWrite>();


            if (result != PermissionStatus.Granted)
            {
                result = await Permissions.RequestAsync<Permissions.StorageWrite>();

            }


            return result == PermissionStatus.Granted;

        });
    }

    public static async Task<bool> CheckAudioPermissionAsync()
    {
        return await MainThread.InvokeOnMainThreadAsync<bool>(async () =>
        {
            var result = await Permissions.CheckStatusAsync<Permissions.Microphone>();


            if (result != PermissionStatus.Granted)
            {
                result = await Permissions.RequestAsync<Permissions.Microphone>();

            }


            return result == PermissionStatus.Granted;
        });



    }


    public static async Task<bool> CheckCameraPermissionAsync()
    {
        return await MainThread.InvokeOnMainThreadAsync<bool>(async () =>
        {

            var result = await Permissions.CheckStatusAsync<Permissions.Camera>();


            if (result != PermissionStatus.Granted)
            {
                result = await Permissions.RequestAsync<Permissions.Camera>();

            }


            return result == PermissionStatus.Granted;

        });



    }

    /// <summary>
    /// Requests location only while the app is in use, not background location.
    /// </summary>
    public static async Task<bool> CheckLocationPermissionAsync()
    {
        return await MainThread.InvokeOnMainThreadAsync<bool>(async () =>
        {

            var result = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();


            if (result != PermissionStatus.Granted)
            {
                result = await Permissions.RequestAsync<Permissions.LocationWhenInUse>();

            }


            return result == PermissionStatus.Granted;

        });



    }

    public static async Task<bool> CheckMediaPermissionAsync()
    {
        return await MainThread.InvokeOnMainThreadAsync<bool>(async () =>
        {

            var result = await Permissions.CheckStatusAsync<Permissions.Media>();


            if (result != PermissionStatus.Granted)
            {
                result = await Permissions.RequestAsync<Permissions.Media>();

            }


            return result == PermissionStatus.Granted;

        });



    }
}
