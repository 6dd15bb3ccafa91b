/*
 * Implements the photo picker on Android. The gallery or camera is started with
 * StartActivityForResult on the current activity, and the Task of a TaskCompletionSource stored on
 * MainActivity is returned. The camera path first creates an empty JPEG file under the app's
 * photos folder and stores its FileProvider URI in MainActivity.ImageUri. If no camera app can
 * handle the capture intent, it returns a task that is already completed with null.
 */
using Android.Content;
using Android.Provider;
using AndroidX.Core.Content;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.Services;
using Java.IO;
using File = Java.IO.File;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Platforms.Android.Services;
public class PhotoPickerService : IPhotoPickerService
{
    public PhotoPickerService()
    {
    }

    public Task<string?> GetGalleryPhotoStreamAsync()
    {
        Intent galleryPhoto = new Intent(Intent.ActionGetContent)
            .SetType("image/*");

        Platform.CurrentActivity.StartActivityForResult(
            Intent.CreateChooser(galleryPhoto, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("PlatformSpecificImageChooserTitle")),
            MainActivity.REQUEST_SELECT_FILE);

        var activity = Platform.CurrentActivity as MainActivity;
        // Every call installs a new completion source on the activity, replacing any earlier one.
        activity.PickImageTaskCompletionSource = new TaskCompletionSource<string?>();
        return activity.PickImageTaskCompletionSource.Task;
    }

    public Task<string?> GetCameraPhotoStreamAsync()
    {
        var photoFile = CreateImageFile();
        // FileProvider turns the private file into a content URI that the camera app is allowed to
        // write to; the authority string has to match a provider declared by the app.
        var photoURI = FileProvider.GetUriForFile(Platform.CurrentActivity, "hu.quateren.digitaxi.fileprovider", photoFile);
        MainActivity.ImageUri = photoURI;

        var takePhoto = new Intent(MediaStore.ActionImageCapture);
        // With no camera app the intent is not started and a task completed with null is
        // returned.
        if (takePhoto.ResolveActivity(Platform.CurrentActivity.PackageManager) != null)
        {
            // ExtraOutput tells the camera app to write the full-size image to the given URI.
            takePhoto.PutExtra(MediaStore.ExtraOutput, photoURI!);
            Platform.CurrentActivity.StartActivityForResult(takePhoto, MainActivity.REQUEST_CAMERA_TEST);

        }
        else
        {
            return Task.FromResult<string?>(null);
        }

        var activity = Platform.CurrentActivity as MainActivity;
        activity.PickImageTaskCompletionSource = new TaskCompletionSource<string?>();
        return activity.PickImageTaskCompletionSource.Task;
    }

    private File CreateImageFile()
    {
        var currentActivity = Platform.CurrentActivity as MainActivity;

        // The pattern yields a prefix like "img_" plus date digits, "_", time digits and a
        // trailing "_", and CreateTempFile then adds unique digits and ".jpg".
        string timeStamp = DateTime.Now.ToString("yyyyMMdd_HHmmss");
        string imageFileName = "img_" + timeStamp + "_";
        File baseDir = new File(currentActivity.FilesDir, "photos");
        // Mkdirs creates the photos folder if it is missing, because CreateTempFile needs the
        // directory to exist.
        baseDir.Mkdirs();

        File image = File.CreateTempFile(
            imageFileName,  /* prefix */
            ".jpg",         /* suffix */
            baseDir      /* directory */
        );

        return image;
    }
}
