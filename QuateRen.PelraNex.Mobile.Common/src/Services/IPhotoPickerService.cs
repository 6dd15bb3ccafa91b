/*
 * Gets a photo from the gallery or the camera, each call returning a string asynchronously.
 */
using System.Threading.Tasks;

namespace QuateRen.PelraNex.Mobile.Common.Services
{
    public interface IPhotoPickerService
    {
        Task<string> GetGalleryPhotoStreamAsync();
        Task<string> GetCameraPhotoStreamAsync();
    }
}
