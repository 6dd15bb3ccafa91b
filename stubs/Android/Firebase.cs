// Stands in for Firebase Cloud Messaging's Android service side: the host delivers a message by calling OnMessageReceived with a RemoteMessage it builds.
namespace Firebase.Messaging
{
    using Android.Runtime;

    public class FirebaseMessagingService : Android.App.Service
    {
        public FirebaseMessagingService() { }
        protected FirebaseMessagingService(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual void OnMessageReceived(RemoteMessage message) { }
        public virtual void OnNewToken(string token) { }
    }

    public class RemoteMessage(IDictionary<string, string> data, RemoteMessage.Notification notification = null) : Java.Lang.Object
    {
        public IDictionary<string, string> Data { get; } = data ?? new Dictionary<string, string>();
        public Notification GetNotification() => notification;

        public class Notification(string title, string body) : Java.Lang.Object
        {
            public string Title { get; } = title;
            public string Body { get; } = body;
        }
    }
}
