// Stand-in for the Firebase bindings (Firebase, Firebase.Installations, Firebase.Messaging): no Google servers here, so the
// installation token is made on the device, topic subscriptions are kept, and a push message reaches the app's messaging
// service when the device delivers one (FirebaseMessagingService.Deliver), as does a new registration token (NewToken), on the UI
// thread as Android runs services.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Gms.Tasks;

namespace Firebase
{
    public class FirebaseApp : Java.Lang.Object
    {
        public static FirebaseApp Instance { get; } = new FirebaseApp();
    }
}

namespace Firebase.Installations
{
    public class InstallationTokenResult : Java.Lang.Object
    {
        internal InstallationTokenResult(string token)
        {
            Token = token;
        }

        public string Token { get; }
    }

    public class FirebaseInstallations : Java.Lang.Object
    {
        private static readonly FirebaseInstallations Instance = new FirebaseInstallations();
        private readonly string _token = Guid.NewGuid().ToString("N");

        public static FirebaseInstallations GetInstance(FirebaseApp app) => Instance;

        public Task GetToken(bool forceRefresh) => new Task(new InstallationTokenResult(_token));
    }
}

namespace Firebase.Messaging
{
    public class FirebaseMessaging : Java.Lang.Object
    {
        public static FirebaseMessaging Instance { get; } = new FirebaseMessaging();

        public IList<string> Topics { get; } = new List<string>();

        public Task SubscribeToTopic(string topic)
        {
            Topics.Add(topic);
            return new Task(null);
        }
    }

    public class RemoteMessage : Java.Lang.Object
    {
        private readonly Notification _notification;

        public RemoteMessage(string title, string body, IDictionary<string, string> data)
        {
            _notification = title == null && body == null ? null : new Notification(title, body);
            Data = data ?? new Dictionary<string, string>();
        }

        public IDictionary<string, string> Data { get; }

        public Notification GetNotification() => _notification;

        public class Notification : Java.Lang.Object
        {
            internal Notification(string title, string body)
            {
                Title = title;
                Body = body;
            }

            public string Title { get; }

            public string Body { get; }
        }
    }

    public class FirebaseMessagingService : Service
    {
        public virtual void OnMessageReceived(RemoteMessage message)
        {
        }

        public virtual void OnNewToken(string token)
        {
        }

        // The device receives a push: the app's messaging service gets it.
        public static void Deliver(RemoteMessage message) => Run(service => service.OnMessageReceived(message));

        // Firebase gives the device a new registration token: the app's messaging service gets it.
        public static void NewToken(string token) => Run(service => service.OnNewToken(token));

        private static void Run(Action<FirebaseMessagingService> call) => AndroidHost.Post(() =>
        {
            var service = AndroidHost.App.GetTypes().Single(t => typeof(FirebaseMessagingService).IsAssignableFrom(t));
            call((FirebaseMessagingService)Activator.CreateInstance(service));
        });
    }
}
