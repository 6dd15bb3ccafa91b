/*
 * Android launcher activity that also returns images to the app. A caller sets
 * PickImageTaskCompletionSource and, for the camera, ImageUri, then starts the gallery or camera
 * with one of the request codes. OnActivityResult reads the image's EXIF rotation and turns it
 * into a square JPEG of limited size. It then completes the task with the file path, or with null
 * when the result is not OK or has no data. New intents go to the cloud messaging manager, and
 * destruction is logged.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;

using Com.Google.Android.Gms.Common;

using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.Platforms.Androidd.Entities;
using QuateRen.PelraNex.Mobile.Common.Platforms.Androidd.Managers;

using System.Collections.ObjectModel;

namespace QuateRen.PelraNex.Mobile.PassengerApp
{
    /// <summary>
    /// The listed configuration changes keep the activity alive on rotation or resize. SingleTop
    /// sends a relaunch to the running instance through OnNewIntent instead of creating another
    /// one.
    /// </summary>
    [Activity(Theme = "@style/Maui.SplashTheme", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize | ConfigChanges.Density, LaunchMode = LaunchMode.SingleTop)]
    public class MainActivity : MauiAppCompatActivity
    {
        /// <summary>
        /// Request codes tell OnActivityResult which kind of launch a result belongs to.
        /// </summary>
        public const int REQUEST_SELECT_FILE = 200;
        public const int REQUEST_CAMERA_TEST = 100;
        public const int REQUEST_PHOTO_PICKER_PERMISSIONS = 300;
        /// <summary>
        /// Output location for the camera capture; the caller sets it before the camera starts, and
        /// the camera branch reads it back.
        /// </summary>
        public static Android.Net.Uri ImageUri;

        protected override void OnDestroy()
        {
            MobileLogger.Instance.LogInfo($"{nameof(MainActivity)} at OnDestroy: App terminated.");

            base.OnDestroy();
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            // With SingleTop, a notification tap on a running instance arrives here rather than in
            // a new activity.
            DigiTaxiFirebaseCloudMessagingManager.Instance.ProcessIntent(intent);
        }

        public static IReadOnlyDictionary<CommonMobileEnumValues.PushNotificationType, NotificationChannelDescriptor> GetNotificationChannelDescriptors()
        {
            var channelDescriptors = new Dictionary<CommonMobileEnumValues.PushNotificationType, NotificationChannelDescriptor>();
            var translationManagerInstance = TranslationManager.InstanceInIOCContainer;
            var translationManager = Resolver.Resolve<Common.Interfaces.IDeviceLocalization>();

            var deviceLanguage = translationManager.GetLanguage();

            return new ReadOnlyDictionary<CommonMobileEnumValues.PushNotificationType, NotificationChannelDescriptor>(channelDescriptors);
        }

        /// <summary>
        /// Must be a fresh, uncompleted source before each gallery or camera launch, since each
        /// branch completes it exactly once.
        /// </summary>
        public TaskCompletionSource<string> PickImageTaskCompletionSource { set; get; }
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (requestCode == REQUEST_SELECT_FILE)
            {
                if (resultCode == Android.App.Result.Ok && data != null)
                {
                    // The URI is opened twice because the EXIF read consumes the first stream.
                    var rotation = Rotation(ContentResolver.OpenInputStream(data.Data));
                    var path = DownscalePhoto(ContentResolver.OpenInputStream(data.Data), rotation);
                    PickImageTaskCompletionSource.SetResult(path);
                }
                else
                {
                    PickImageTaskCompletionSource.SetResult(null);
                }
            }

            if (requestCode == REQUEST_CAMERA_TEST)
            {
                // A camera result carries the image at ImageUri rather than in data.
                if (resultCode == Android.App.Result.Ok && ImageUri != null)
                {
                    var rotation = Rotation(ContentResolver.OpenInputStream(ImageUri));
                    var path = DownscalePhoto(ContentResolver.OpenInputStream(ImageUri), rotation);
                    PickImageTaskCompletionSource.SetResult(path);
                }
                else
                {
                    PickImageTaskCompletionSource.SetResult(null);
                }
            }
        }

        private float Rotation(System.IO.Stream stream)
        {
            var exifInterface = new ExifInterface(stream);
            // When the EXIF tag is missing, the value is -1. That value, and any orientation other
            // than the three rotations, leaves the rotation at 0.
            var orientation = exifInterface.GetAttributeInt(ExifInterface.TagOrientation, -1);
            float rotation = 0.0f;

            switch ((Orientation)orientation)
            {
                case Orientation.Rotate90:
                    rotation = 90;
                    break;
                case Orientation.Rotate180:
                    rotation = 180;
                    break;
                case Orientation.Rotate270:
                    rotation = 270;
                    break;
            }
            return rotation;
        }

        /// <summary>
        /// Center-crops the decoded image to a square on its short side, rotates and scales it, and
        /// writes it to a fixed file, overwriting the previous one.
        /// </summary>
        private string DownscalePhoto(System.IO.Stream stream, float rotation)
        {
            var originalImage = BitmapFactory.DecodeStream(stream);
            var originalWidth = originalImage.Width;
            var originalHeight = originalImage.Height;

            // The long side is capped at 1600 and the short side at 1200, and the smaller factor
            // wins. For example, 2000x1800 gives 0.8 and about 0.667, so 0.667 is used.
            float imageScaleFactor = 1.0f;
            float shortSideScaleFactor = 1.0f;
            if (originalWidth > originalHeight)
            {
                if (originalWidth > 1600)
                {
                    imageScaleFactor = 1600.0f / originalWidth;
                }
                if (originalHeight > 1200)
                {
                    shortSideScaleFactor = 1200.0f / originalHeight;
                }
            }
            else
            {
                if (originalHeight > 1600)
                {
                    imageScaleFactor = 1600.0f / originalHeight;
                }
                if (originalWidth > 1200)
                {
                    shortSideScaleFactor = 1200.0f / originalWidth;
                }
            }
            // The chosen factor never exceeds the short-side factor, so the scaled square is at
            // most 1200 pixels per side.
            if (shortSideScaleFactor < imageScaleFactor)
            {
                imageScaleFactor = shortSideScaleFactor;
            }

            Matrix matrix = new Matrix();
            matrix.PostRotate(rotation);
            matrix.PostScale(imageScaleFactor, imageScaleFactor);

            Bitmap croppedImage;

            if (originalWidth > originalHeight)
            {
                // Example: 4000x3000 gives x offset 500 and a 3000 square; the factor 0.4 then
                // yields a 1200x1200 result.
                croppedImage = Bitmap.CreateBitmap(originalImage, (originalWidth - originalHeight) / 2, 0, originalHeight, originalHeight, matrix, true);
            }
            else
            {
                croppedImage = Bitmap.CreateBitmap(originalImage, 0, (originalHeight - originalWidth) / 2, originalWidth, originalWidth, matrix, true);
            }
            // Every call writes profile.jpg in local app data, so the returned path is the same
            // each time.
            var filepath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "profile.jpg");
            var stream2 = new System.IO.FileStream(filepath, System.IO.FileMode.Create, System.IO.FileAccess.Write);
            // JPEG quality 90; Recycle frees the cropped bitmap's pixel memory once it is written.
            croppedImage.Compress(Bitmap.CompressFormat.Jpeg, 90, stream2);
            croppedImage.Recycle();
            stream2.Close();
            return filepath;
        }
    }
}
