/*
 * Downloads the customer's profile picture and keeps a single local file at a fixed path in step
 * with it. GetAndSaveProfilePictureFromServer overwrites that file only when the response is 200
 * OK with a non-empty body. Every other outcome, whether a null response, another status, null or
 * empty content or an exception, calls DeleteUserProfilePicture so that no old picture stays
 * behind. GetProfileImageSourceFromByteArrayOrDefaultImage turns picture bytes into a displayable
 * image source, and falls back to a fixed image file name when it has no bytes.
 */
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.PassengerApp.Constans;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using Microsoft.Maui.Controls;
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using static QuateRen.PelraNex.Mobile.Common.Logging.MobileLogger;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Logic
{
    public class ImageLogic
    {
        /// <summary>
        /// Handles every outcome itself and does not throw: the catch logs the error and removes
        /// the local file.
        /// </summary>
        public static async Task GetAndSaveProfilePictureFromServer()
        {
            try
            {
                MobileLogger.Instance.LogInfo($"ImageLogic at GetAndSaveProfilePictureFromServer: Getting and setting user profile picture.");

                var service = Resolver.Resolve<CustomerAPIService>();

                var httpMessage = await service.GetCustomerImage();

                // If the call succeeded, ensure the server replied with “data + 200 OK”
                if (httpMessage != null)
                {
                    if (httpMessage.StatusCode == HttpStatusCode.OK)
                    {
                        // Content may be null if the user has no picture on the server
                        if (httpMessage.Content == null)
                        {
                            MobileLogger.Instance.LogInfo($"ImageLogic at GetAndSaveProfilePictureFromServer: The API response contained no profile picture for user. Deleting already existing profil picture if it exists.");
                            DeleteUserProfilePicture();
                        }
                        else
                        {
                            MobileLogger.Instance.LogInfo(
                                $"ImageLogic at GetAndSaveProfilePictureFromServer: Writing users profile picture from API response to local file system.");

                            // Read raw bytes from the response content
                            byte[] rawDataFromContent = await httpMessage.Content.ReadAsByteArrayAsync();

                            // A 200 response whose body reads as zero bytes is treated the same as
                            // a user with no picture.
                            if (rawDataFromContent != null && rawDataFromContent.Length > 0)
                            {
                                // Save to a file
                                string savePath = PassengerAppConstans.ProfilePicturePath;
                                // FileMode.Create truncates any existing file first, so bytes from
                                // a larger earlier picture do not survive past the new one's end.
                                using (var fileStream = new FileStream(savePath, FileMode.Create, FileAccess.Write))
                                {
                                    await fileStream.WriteAsync(rawDataFromContent, 0, rawDataFromContent.Length);
                                }

                                MobileLogger.Instance.LogInfo(
                                    $"{nameof(ImageLogic)} at {nameof(GetAndSaveProfilePictureFromServer)}: Getting users profile picture has been writed to local file system. FilePath: {PassengerAppConstans.ProfilePicturePath}.");

                            }
                            else
                            {
                                Instance.LogInfo($"ImageLogic at GetAndSaveProfilePictureFromServer: The API response for getting user's profile picture HTTP 200 OK, and the content was not null, but does not contained any byte readed as byte array. Deleting profile picture from filesystem.");
                                DeleteUserProfilePicture();
                            }
                        }
                    }
                    else
                    {
                        MobileLogger.Instance.LogInfo($"ImageLogic at GetAndSaveProfilePictureFromServer: The API response for getting user's profile picture was not HTTP 200 OK. Deleting profile picture from filesystem.");
                        DeleteUserProfilePicture();
                    }
                }
                else
                {
                    MobileLogger.Instance.LogInfo($"ImageLogic at GetAndSaveProfilePictureFromServer: The API response for getting user's profile picture was null. Deleting profile picture from filesystem.");
                    DeleteUserProfilePicture();
                }


            }
            catch (Exception exc)
            {
                MobileLogger.Instance.LogException(exc, $"{nameof(ImageLogic)} at {nameof(GetAndSaveProfilePictureFromServer)}: Exception occured when getting user's profile picture from server. ");
                // Deleting here also removes a file left half-written when the exception happened
                // during the write.
                DeleteUserProfilePicture();
            }
        }

        /// <summary>
        /// Logs and swallows any file system exception, so it can be called from the catch block
        /// above without raising a second exception. A file that does not exist is skipped and is
        /// not an error.
        /// </summary>
        public static void DeleteUserProfilePicture()
        {
            try
            {
                MobileLogger.Instance.LogInfo(
                    $"{nameof(ImageLogic)} at {nameof(DeleteUserProfilePicture)}: Deleting user's profile picture from filesystem. File path: {PassengerAppConstans.ProfilePicturePath}.");

                // Delete image from file


                if (File.Exists(PassengerAppConstans.ProfilePicturePath))
                {
                    File.Delete(PassengerAppConstans.ProfilePicturePath);
                }

                MobileLogger.Instance.LogInfo($"ImageLogic at DeleteUserProfilePicture: Deleting user's profile picture from filesystem successed.");

            }
            catch (Exception exc)
            {
                MobileLogger.Instance.LogException(exc, $"ImageLogic at DeleteUserProfilePicture: Could not delete users profile picture from filesystem. ");
            }
        }

        public static ImageSource GetProfileImageSourceFromByteArrayOrDefaultImage(byte[] image)
        {
            try
            {
                // Null or empty input yields the fixed default image instead of an empty source.
                if (image == null || image.Length == 0)
                {
                    Instance.LogInfo($"ImageLogic at GetProfileImageSourceFromByteArrayOrDefaultImage: The image was null or the byte array contained no elements, returning with default profile picture.");
                    return ImageSource.FromFile("kombi_aktiv_bk");
                }

                // The factory opens a new MemoryStream over the same array each time the image is
                // loaded, so the source can be read more than once.
                return ImageSource.FromStream(() => new MemoryStream(image));
            }
            catch (Exception exc)
            {
                MobileLogger.Instance.LogException(exc, $"ImageLogic at GetProfileImageSourceFromByteArrayOrDefaultImage: Could not set driver profile picture from byte array, exception occured");
                // If building the source throws, the caller gets the same default image instead of
                // an exception.
                return ImageSource.FromFile("kombi_aktiv_bk");
            }
        }

    }


}
