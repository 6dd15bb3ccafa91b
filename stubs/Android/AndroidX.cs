// Stands in for AndroidX.Core (NotificationCompat, ActivityCompat, ContextCompat, FileProvider) as the app calls it; the device grants every permission.
namespace AndroidX.Core.App
{
    using Android.App;
    using Android.Content;

    public static class NotificationCompat
    {
        public const int PriorityMax = 2;

        public class Builder(Context context, string channelId)
        {
            readonly Notification _n = new() { ChannelId = channelId };

            public Builder SetContentTitle(string title) { _n.ContentTitle = title; return this; }
            public Builder SetContentText(string text) { _n.ContentText = text; return this; }
            public Builder SetSmallIcon(int icon) { _n.SmallIcon = icon; return this; }
            public Builder SetPriority(int priority) { _n.Priority = priority; return this; }
            public Builder SetCategory(string category) { _n.Category = category; return this; }
            public Builder SetAutoCancel(bool autoCancel) { _n.AutoCancel = autoCancel; return this; }
            /// <summary>
            /// highPriority is ignored here; AndroidX uses it to mark the notification high
            /// priority.
            /// </summary>
            public Builder SetFullScreenIntent(PendingIntent intent, bool highPriority) { _n.FullScreenIntent = intent; return this; }
            public Builder AddAction(int icon, string title, PendingIntent intent) { _n.Actions.Add((icon, title, intent)); return this; }
            public Builder SetTimeoutAfter(long durationMs) { _n.TimeoutAfter = durationMs; return this; }
            public Builder SetSound(Android.Net.Uri sound) { _n.Sound = sound; return this; }
            public Builder SetWhen(long when) { _n.When = when; return this; }
            public Builder SetVibrate(long[] pattern) { _n.Vibrate = pattern; return this; }
            public Builder SetContentIntent(PendingIntent intent) { _n.ContentIntent = intent; return this; }
            public Builder SetStyle(BigTextStyle style) { _n.BigText = style.Text; return this; }
            /// <summary>
            /// Returns the same Notification on every call, so setters called after Build change
            /// notifications already built; AndroidX builds a new one per call.
            /// </summary>
            public Notification Build() => _n;
        }

        public class BigTextStyle
        {
            internal string Text { get; private set; }
            public BigTextStyle BigText(string text) { Text = text; return this; }
        }
    }

    public static class ActivityCompat
    {
        public static bool ShouldShowRequestPermissionRationale(Activity activity, string permission) => false;
        /// <summary>
        /// Does nothing and never reports a result, while AndroidX asks the user and answers
        /// through the activity's OnRequestPermissionsResult.
        /// </summary>
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode) { }
    }
}

namespace AndroidX.Core.Content
{
    using Android.Content;
    using Android.Content.PM;

    public static class ContextCompat
    {
        public static Permission CheckSelfPermission(Context context, string permission) => Permission.Granted;
    }

    public static class FileProvider
    {
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) =>
            Android.Net.Uri.ForFile($"content://{authority}/files/{Path.GetFileName(file.AbsolutePath)}", file.AbsolutePath);
    }
}
