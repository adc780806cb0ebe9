/*
 * Handles Firebase Cloud Messaging events for the app. A new registration token is stored in two
 * places under the same key: the in-memory app session and the key-data service. An incoming
 * message with a notification payload is shown as a system notification, and tapping it opens the
 * splash screen. Data-only messages produce nothing.
 */
using Android.App;
using Android.Content;
using Android.Media;
using Android.OS;
using AndroidX.Core.App;
using Firebase.Messaging;
using Java.Interop;
using MvvmCross;
using teltaRo.Core.CommonBusiness.Services;
using teltaRo.Core.Common.Session;
using teltaRo.Core.ViewModels.Common;
using Org.Json;

namespace teltaRo.Android
{
    [Service(Exported = true), IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class MyFirebaseMessagingService : FirebaseMessagingService
    {
        // Resolved from the MvvmCross IoC container on every access, so the service must be
        // registered before a token arrives.
        public IKeyDataService KeyDataService { get { return Mvx.IoCProvider.Resolve<IKeyDataService>(); } }

        public override void OnMessageReceived(RemoteMessage message)
        {
            this.SendNotification(message);
        }

        public override void OnNewToken(string token)
        {
            this.SendRegistrationToServer(token);
        }

        private void SendRegistrationToServer(string token)
        {
            BaseAppSession.Current.Add(BaseViewModel.FcmTokenKey, token);
            KeyDataService.Save(BaseViewModel.FcmTokenKey, token);
        }

        private void SendNotification(RemoteMessage message)
        {
            // Data-only messages have no notification part and are skipped entirely.
            if (message.GetNotification() != null)
            {
                var title = message.GetNotification().Title;
                var body = message.GetNotification().Body;

                var channelID = "Channel-1";
                var channelName = "Broadcast";
                var channelImportance = NotificationImportance.High;

                var intent = new Intent(this, typeof(Views.SplashScreen));
                var taskStackBuilder = global::Android.App.TaskStackBuilder.Create(this);
                taskStackBuilder.AddNextIntent(intent);
                // Request code 0 with the Immutable flag; apps targeting Android 12 or later must
                // state a mutability flag on pending intents.
                var pendingIntent = taskStackBuilder.GetPendingIntent(0, PendingIntentFlags.Immutable);
                var defaultSoundUri = RingtoneManager.GetDefaultUri(RingtoneType.Notification);
                var notificationBuilder = new NotificationCompat.Builder(this, channelID)
                    .SetContentText(body)
                    .SetContentTitle(title)
                    .SetAutoCancel(true)
                    .SetSound(defaultSoundUri)
                    .SetContentIntent(pendingIntent)
                    .SetSmallIcon(Resource.Drawable.icon_transparent);

                var channelNotificationManager = NotificationManager.FromContext(this);

                // Notification channels exist only from Android 8 (API 26); calling this again
                // with the same ID does not create a second channel.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
                {
                    var notificationChannel = new NotificationChannel(channelID, channelName, channelImportance);
                    channelNotificationManager.CreateNotificationChannel(notificationChannel);
                }

                // The fixed ID 1 makes each new notification replace the one currently shown
                // instead of stacking.
                channelNotificationManager.Notify(1, notificationBuilder.Build());
            }
        }
    }
}
