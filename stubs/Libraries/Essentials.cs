// Stand-in for Xamarin.Essentials. What the app hands to the device's other apps (browser, dialler, maps, share sheet) is recorded
// in Handoff for the device stand-in to show; so are the pickers (gallery, camera, files): the next one takes Handoff.PickedFile
// (the file the user picks, once; null: the user backs out). The device's answers are settable statics: Connectivity.NetworkAccess (Internet),
// DeviceInfo (an Android phone), VersionTracking.CurrentVersion, Permissions.Status / RequestAnswer / ShowRationale (granted).
// FileSystem.AppDataDirectory is TELTARO_DATA_DIR, or a teltaRo folder under the user's local application data (Realm keeps its file there).
// MainThread runs through MvvmCross.Base.MvxMainThread. (Platform.Init/OnRequestPermissionsResult take Android types: the Android host's.)
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using MvvmCross.Base;

namespace Xamarin.Essentials
{
    public sealed record HandoffItem(string Kind, string Text);

    public static class Handoff
    {
        private static readonly List<HandoffItem> HandedItems = new List<HandoffItem>();

        public static HandoffItem[] Items
        {
            get
            {
                lock (HandedItems)
                    return HandedItems.ToArray();
            }
        }

        public static string PickedFile { get; set; }

        public static Task Record(string kind, string text)
        {
            lock (HandedItems)
                HandedItems.Add(new HandoffItem(kind, text));
            return Task.CompletedTask;
        }

        internal static async Task<FileResult> Pick(string kind)
        {
            await Record(kind, "");
            var picked = PickedFile;
            PickedFile = null;
            return picked == null ? null : new FileResult(picked);
        }
    }

    public class FileResult
    {
        public FileResult(string fullPath)
        {
            FullPath = fullPath;
        }

        public string FullPath { get; }

        public string FileName => Path.GetFileName(FullPath);

        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(FullPath));
    }

    public static class MediaPicker
    {
        public static Task<FileResult> PickPhotoAsync() => Handoff.Pick("gallery");

        public static Task<FileResult> CapturePhotoAsync() => Handoff.Pick("camera");
    }

    public static class FilePicker
    {
        public static Task<FileResult> PickAsync() => Handoff.Pick("files");
    }

    public enum BrowserLaunchMode
    {
        SystemPreferred,
        External
    }

    public static class Browser
    {
        /// <summary>
        /// The launch mode is ignored here. Xamarin.Essentials uses it to choose between a browser
        /// tab inside the app and an external browser.
        /// </summary>
        public static Task OpenAsync(string uri, BrowserLaunchMode launchMode = BrowserLaunchMode.SystemPreferred)
            => Handoff.Record("browser", new Uri(uri).OriginalString);
    }

    public static class PhoneDialer
    {
        public static void Open(string number) => Handoff.Record("dialer", number);
    }

    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }
    }

    public static class Map
    {
        public static Task OpenAsync(Location location) => OpenAsync(location.Latitude, location.Longitude);

        public static Task OpenAsync(double latitude, double longitude)
            => Handoff.Record("map", FormattableString.Invariant($"{latitude},{longitude}"));
    }

    public class ShareFile
    {
        public ShareFile(string fullPath)
        {
            FullPath = fullPath;
        }

        public string FullPath { get; }
    }

    public class ShareFileRequest
    {
        public string Title { get; set; }

        public ShareFile File { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareFileRequest request) => Handoff.Record("share", request.Title + ": " + request.File.FullPath);
    }

    public static class MainThread
    {
        public static Task InvokeOnMainThreadAsync(Func<Task> funcTask) => MvxMainThread.RunAsync(async () =>
        {
            await funcTask();
            return true;
        });

        public static Task<T> InvokeOnMainThreadAsync<T>(Func<Task<T>> funcTask) => MvxMainThread.RunAsync(funcTask);
    }

    public enum NetworkAccess
    {
        Unknown,
        None,
        Local,
        ConstrainedInternet,
        Internet
    }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess { get; set; } = NetworkAccess.Internet;
    }

    public sealed class DevicePlatform
    {
        private readonly string _name;

        private DevicePlatform(string name)
        {
            _name = name;
        }

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");

        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");

        public override string ToString() => _name;
    }

    public sealed class DeviceIdiom
    {
        private readonly string _name;

        private DeviceIdiom(string name)
        {
            _name = name;
        }

        public static DeviceIdiom Phone { get; } = new DeviceIdiom("Phone");

        public override string ToString() => _name;
    }

    public static class DeviceInfo
    {
        public static DevicePlatform Platform { get; set; } = DevicePlatform.Android;

        public static string Model { get; set; } = "Phone stand-in";

        public static string Manufacturer { get; set; } = "teltaRo";

        public static Version Version { get; set; } = new Version(13, 0);

        public static DeviceIdiom Idiom { get; set; } = DeviceIdiom.Phone;
    }

    public static class VersionTracking
    {
        public static string CurrentVersion { get; set; } = "1.0";
    }

    public static class FileSystem
    {
        /// <summary>
        /// On Android, Xamarin.Essentials gives the app's internal files directory instead.
        /// </summary>
        public static string AppDataDirectory => Environment.GetEnvironmentVariable("TELTARO_DATA_DIR")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "teltaRo");
    }

    public enum PermissionStatus
    {
        Unknown,
        Denied,
        Disabled,
        Granted,
        Restricted
    }

    public static class Permissions
    {
        // Each permission's status by its type (unset: Granted); what the user answers when asked; whether Android would explain again.
        public static readonly Dictionary<Type, PermissionStatus> Status = new Dictionary<Type, PermissionStatus>();

        public static PermissionStatus RequestAnswer { get; set; } = PermissionStatus.Granted;

        public static bool ShowRationale { get; set; }

        public static Task<PermissionStatus> CheckStatusAsync<TPermission>() where TPermission : BasePermission, new()
        {
            lock (Status)
                return Task.FromResult(Status.TryGetValue(typeof(TPermission), out var status) ? status : PermissionStatus.Granted);
        }

        /// <summary>
        /// Unlike Xamarin.Essentials, nothing asks the user here. A permission with no entry stays
        /// Granted. One set to any other status takes RequestAnswer, and later checks see that
        /// answer. For example, Camera at Denied with RequestAnswer Granted stays Granted from then
        /// on.
        /// </summary>
        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new()
        {
            lock (Status)
                if (Status.TryGetValue(typeof(TPermission), out var status) && status != PermissionStatus.Granted)
                    Status[typeof(TPermission)] = RequestAnswer;
            return CheckStatusAsync<TPermission>();
        }

        /// <summary>
        /// One flag answers for every permission type here. On Android, Xamarin.Essentials asks the
        /// system about each permission separately.
        /// </summary>
        public static bool ShouldShowRationale<TPermission>() where TPermission : BasePermission, new() => ShowRationale;

        /// <summary>
        /// Empty here. In Xamarin.Essentials, each permission class carries its own check, request
        /// and rationale methods.
        /// </summary>
        public abstract class BasePermission
        {
        }

        public class Camera : BasePermission
        {
        }

        public class LocationWhenInUse : BasePermission
        {
        }

        public class Media : BasePermission
        {
        }

        public class Microphone : BasePermission
        {
        }

        public class Phone : BasePermission
        {
        }

        public class Photos : BasePermission
        {
        }

        public class StorageRead : BasePermission
        {
        }

        public class StorageWrite : BasePermission
        {
        }
    }
}
