/*
 * Backs a modal profile page. Initalize shows the cached phone number and any locally stored
 * profile picture, then loads the customer record from the server into an editable copy and an
 * untouched backup. Closing the page compares the two, and only a changed record is validated and
 * sent back; a successful save also copies the names into the preference cache. Picking a photo
 * uploads the chosen image, and deleting asks for confirmation before removing the customer on the
 * server and wiping the app. Each command handler locks the user interface while it runs and
 * unlocks it in a finally block, so errors still release the lock.
 */
using System;
using System.Buffers.Text;
using System.IO;
using System.Linq;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.PassengerApp.Cache;
using QuateRen.PelraNex.Mobile.PassengerApp.Constans;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;
using QuateRen.PelraNex.Mobile.PassengerApp.Logic;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using Microsoft.Maui.Controls;

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels
{
    public class ProfilePageViewModel : ViewModel
    {
        #region Private members
        /// <summary>
        /// Commands are created lazily on the first read of their properties and then reused, so a
        /// binding sees the same instance on every read.
        /// </summary>
        private Command _onBackButtonPressedCommand;
        private Command _onProfilePhotoPressedCommand;
        private Command _onDeleteProfilePressedCommand;

        /// <summary>
        /// Optional action that NavigateBack runs just before the modal is popped; set by Initalize
        /// and may be null.
        /// </summary>
        private Action _callbackAction;

        private readonly CustomerAPIService _customerAPIService;
        private readonly PassengerAppPreferenceCache _passengerAppPreferenceCache;
        private readonly IToastDisplayer _toastDisplayer;
        /// <summary>
        /// Editable copy bound to the page. It stays null until LoadProfileData succeeds, and
        /// CloseProfilePageModal treats null as nothing to save.
        /// </summary>
        private CustomerData _customerData;
        /// <summary>
        /// Separately constructed copy of the same server record, kept unedited so
        /// CloseProfilePageModal can tell whether anything changed.
        /// </summary>
        private CustomerData _customerDataBackup;
        private string _phoneNumber;
        private string _profileImage;

        #endregion

        #region Public properties
        /// <summary>
        /// OnBackButtonPressedCommand;
        /// </summary>
        public Command OnBackButtonPressedCommand
        {
            get { return _onBackButtonPressedCommand ?? (_onBackButtonPressedCommand = new Command(CloseProfilePageModal)); }
        }

        /// <summary>
        /// OnProfilePhotoPressedCommand;
        /// </summary>
        public Command OnProfilePhotoPressedCommand
        {
            get { return _onProfilePhotoPressedCommand ?? (_onProfilePhotoPressedCommand = new Command(OpenPhotoPicker)); }
        }

        /// <summary>
        /// DeleteProfileCommand
        /// </summary>
        public Command OnDeleteProfilePressedCommand
        {
            get { return _onDeleteProfilePressedCommand ?? (_onDeleteProfilePressedCommand = new Command(DeleteProfile)); }
        }


        /// <summary>
        /// Services come from the app's Resolver container, except the toast displayer, which comes
        /// from the MAUI DependencyService.
        /// </summary>
        public ProfilePageViewModel() 
        {
            _customerAPIService = Resolver.Resolve<CustomerAPIService>();
            _passengerAppPreferenceCache = Resolver.Resolve<PassengerAppPreferenceCache>();
            _toastDisplayer = DependencyService.Get<IToastDisplayer>();
        }

        /// <summary>
        /// Must be called before the page is used. It stores the close callback, fills PhoneText
        /// from the preference cache (null when no number is cached), and uses the local profile
        /// picture only if that file exists.
        /// </summary>
        public void Initalize(Action callBackAction)
        {
            MobileLogger.Instance.LogInfo($"{nameof(ProfilePageViewModel)} at {nameof(Initalize)}: Initalizing {nameof(ProfilePageViewModel)}. {nameof(callBackAction)}: {callBackAction != null}");

            _callbackAction = callBackAction;
            PhoneText = _passengerAppPreferenceCache.PhoneNumber?.ToFormattedHungarianPhoneNumberWithPlus();

            if(File.Exists(PassengerAppConstans.ProfilePicturePath)) 
            {
                ProfileImage = PassengerAppConstans.ProfilePicturePath;
            }
            else 
            {
                ProfileImage = null;
            }

            // LoadProfileData is started without being awaited, so Initalize returns before the
            // server answers, and the page fills in once CustomerData is set.
            LoadProfileData();
        }

        /// <summary>
        /// Fetches the customer record and, when the response handler accepts it, builds the bound
        /// CustomerData and the backup from it. A null record or any exception shows an error and
        /// calls CloseProfilePageModal to leave the page.
        /// </summary>
        private async Task LoadProfileData()
        {
            try
            {
                MobileLogger.Instance.LogInfo($"{nameof(ProfilePageViewModel)} at {nameof(LoadProfileData)}: Loading profile data.");
                await LockUserInterfaceAsync();
                var customerDataResult = await _customerAPIService.GetCustomerData();
                // HandleApiResponse decides whether the result counts as success; when it does
                // not, CustomerData stays null.
                if (await APIResponseHandler.HandleApiResponse(customerDataResult))
                {
                    MobileLogger.Instance.LogInfo($"{nameof(LoadProfileData)} at {nameof(ProfilePageViewModel)}: The server returned Customer details: {customerDataResult.CustomerData?.ToDebugString()} ");
                    if (customerDataResult.CustomerData == null)
                    {
                        MobileLogger.Instance.LogError($"{nameof(ProfilePageViewModel)} at {nameof(LoadProfileData)}: CustomerData is null.");
                        _toastDisplayer.DisplayLongByTranslationKey("ProfilePageViewModelCouldNotLoadProfileData");
                        CloseProfilePageModal();
                    }
                    else 
                    {
                        // Two distinct instances are built from the server record so that edits
                        // made through bindings on CustomerData are applied to a different object
                        // than CustomerDataBackup.
                        CustomerData = new CustomerData(customerDataResult.CustomerData);
                        CustomerDataBackup = new CustomerData(customerDataResult.CustomerData);                        
                    }
                }

                // Runs whether or not the customer record was accepted, unless an exception was
                // thrown first.
                await ImageLogic.GetAndSaveProfilePictureFromServer();
            }
            catch (Exception e)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(e, $"{nameof(ProfilePageViewModel)} at {nameof(LoadProfileData)}: Could not load profile data, exception occured", "ProfilePageViewModelCouldNotLoadProfileData");
                CloseProfilePageModal();
            }
            finally
            {
                UnlockUserInterfaceAsync();
            }
        }


        /// <summary>
        /// Handles both the back command and load failures, in this order. A missing or unchanged
        /// record leaves at once, and an invalid edit keeps the page open for correction. Otherwise
        /// the record is saved, and on failure a yes/no dialog decides whether to leave anyway,
        /// showing the server's error text when present and a translated fallback otherwise.
        /// </summary>
        private async void CloseProfilePageModal()
        {
            try
            {
                MobileLogger.Instance.LogInfo($"{nameof(ProfilePageViewModel)} at {nameof(CloseProfilePageModal)}: Closing Profile page. {nameof(CloseProfilePageModal)}");

                await LockUserInterfaceAsync();

                // Equality is decided by CustomerData.Equals against the backup taken at load
                // time; when they match there is nothing to save.
                if (CustomerData == null || CustomerData.Equals(CustomerDataBackup))
                {
                    NavigateBack();
                    return;
                }

                // Returning here skips navigation, so the page stays open with the invalid values;
                // the finally block still unlocks the interface.
                if (!IsCustomerDataValid())
                {
                    return;
                }

                var shouldGoBack = true;
                var result = await _customerAPIService.UpdateCustomerData(CustomerData);
                if (result.Success)
                {
                    // Only the first and last names are copied into the preference cache here.
                    var cache = Resolver.Resolve<PassengerAppPreferenceCache>();
                    cache.FirstName = CustomerData.FirstName;
                    cache.LastName = CustomerData.LastName;
                }
                else
                {
                    // Uses the server's error message when present; a null, empty or whitespace
                    // message falls back to the translated default text.
                    var textFallback = string.IsNullOrWhiteSpace(result.ErrorMessage) ? TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ProfilePageUnsuccessfulSaveMessage") : result.ErrorMessage;
                    shouldGoBack = await DialogHelper.DisplayYesNoDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ProfilePageUnsuccessfulSaveTitle"),
                                                                         textFallback,
                                                                         TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ProfilePageUnsuccessfulSaveBack"),
                                                                         TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ProfilePageUnsuccessfulSaveClose"));
                }

                // Stays true after a successful save; after a failed save it holds the answer from
                // the dialog.
                if (shouldGoBack)
                {
                    NavigateBack();
                }
            }
            catch (Exception e)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(e, $"{nameof(ProfilePageViewModel)} at {nameof(CloseProfilePageModal)}: Exception occured at closing {nameof(ProfilePageViewModel)} modal.", "ProfilePageViewModelCouldClose");
            }
            finally 
            {
                UnlockUserInterfaceAsync();
            }
        }

        /// <summary>
        /// Runs the callback first, then pops the modal; when Navigation is null, only the callback
        /// runs.
        /// </summary>
        private void NavigateBack()
        {
            if (_callbackAction != null)
            {
                _callbackAction();
            }

            Navigation?.PopModalAsync();
        }

        /// <summary>
        /// Checks run in array order, and All stops at the first false. For example, when FirstName
        /// is blank only the first check runs and no later field is examined.
        /// </summary>
        private bool IsCustomerDataValid() 
        {
            // Presence checks for all three fields come before the format checks, so the regex and
            // email validators only see values that passed the blank test.
            Func<bool>[] checkFunctions = new Func<bool>[]
            {
                () => FormValidatorHelper.StringPropertyIsNotNullOrWhiteSpace(CustomerData.FirstName, nameof(CustomerData.FirstName), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LabelFirstName")),
                () => FormValidatorHelper.StringPropertyIsNotNullOrWhiteSpace(CustomerData.LastName, nameof(CustomerData.LastName), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LabelLastName")),
                () => FormValidatorHelper.StringPropertyIsNotNullOrWhiteSpace(CustomerData.Email, nameof(CustomerData.Email), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LabelEmailAddress")),

                () => FormValidatorHelper.StringPropertyValidationWithRegexPattern(CustomerData.FirstName, nameof(CustomerData.FirstName), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LabelFirstName"), "^[\\p{L}-\\.\\s']+$"),
                () => FormValidatorHelper.StringPropertyValidationWithRegexPattern(CustomerData.LastName, nameof(CustomerData.LastName), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LabelLastName"), "^[\\p{L}-\\.\\s']+$"),
                () => FormValidatorHelper.EmailAddressValidation(CustomerData.Email, nameof(CustomerData.Email), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LabelEmailAddress"))
            };

            return checkFunctions.All(vr => vr());
        }

        /// <summary>
        /// Shows the chosen photo locally before uploading it, and a failed upload is only logged,
        /// so the new picture stays on screen. A null path is logged as no selection and changes
        /// nothing.
        /// </summary>
        private async void OpenPhotoPicker()
        {
            try
            {
                MobileLogger.Instance.LogInfo($"{nameof(ProfilePageViewModel)} at {nameof(OpenPhotoPicker)}: Opening photo picker.");
                await LockUserInterfaceAsync();
                    var profilePhotoPath = await DialogHelper.DisplayPhotoPicker();
                if (profilePhotoPath != null)
                {
                    // Clearing the value first makes the next assignment a change even when the
                    // same path is picked again, so the image bindings are notified and reload.
                    ProfileImage = "";
                    ProfileImage = profilePhotoPath;

                    var imageUploadResult = await _customerAPIService.PostCustomerImage(profilePhotoPath);

                    if (await APIResponseHandler.HandleApiResponse(imageUploadResult))
                    {
                        MobileLogger.Instance.LogInfo($"{nameof(ProfilePageViewModel)} at {nameof(OpenPhotoPicker)}: Photo successfully uploaded to the server");
                    }
                    else
                    {
                        MobileLogger.Instance.LogInfo($"{nameof(ProfilePageViewModel)} at {nameof(OpenPhotoPicker)}: Photo failed to upload to the server");
                    }
                }
                else 
                {
                    MobileLogger.Instance.LogInfo($"{nameof(ProfilePageViewModel)} at {nameof(OpenPhotoPicker)}: User did not choosed any picture for profile picture");
                }
            }
            catch (Exception e) 
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(e, $"{nameof(ProfilePageViewModel)} at {nameof(OpenPhotoPicker)}: Exception occured at opening photo picker.", "ProfilePageViewModelCouldNotOpenPhotoPicker");            
            }
            finally 
            {
                UnlockUserInterfaceAsync();
            }
        }

        /// <summary>
        /// Asks for confirmation with a title and a null message. Only a confirmed request whose
        /// server response is accepted wipes local data and restarts the app; a declined or failed
        /// delete leaves the profile page as it was.
        /// </summary>
        private async void DeleteProfile()
        {
           try
            {
                MobileLogger.Instance.LogInfo($"{nameof(ProfilePageViewModel)} at {nameof(DeleteProfile)}: Deleting profile.");
                await LockUserInterfaceAsync();
                var shouldDelete = await DialogHelper.DisplayYesNoDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ProfilePageDeleteConfirmationTitle"),
                                                                         null,
                                                                         TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ProfilePageDeleteConfirmationYes"),
                                                                         TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ProfilePageDeleteConfirmationCancel"));
                if (shouldDelete)
                {
                    var deleteCustomerResult = await _customerAPIService.DeleteCustomer();
                    if (await APIResponseHandler.HandleApiResponse(deleteCustomerResult))
                    {
                        MobileLogger.Instance.LogInfo($"{nameof(ProfilePageViewModel)} at {nameof(DeleteProfile)}: Deleting profile sucessed on server. Restarting app.");
                        await ApplicationLogic.WipeDataAndRestartApp();
                    }
                    else
                    {
                        MobileLogger.Instance.LogInfo($"{nameof(ProfilePageViewModel)} at {nameof(DeleteProfile)}: Deleting profile failed.");
                    }
                }
            }
            catch (Exception e)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(e, $"{nameof(ProfilePageViewModel)} at {nameof(DeleteProfile)}: Exception occured at deleting user profile.", "ProfilePageViewModelCouldNotDeleteProfile");
            }
            finally
            {
                UnlockUserInterfaceAsync();
            } 
        }

        /// <summary>
        /// CustomerData
        /// </summary>
        public CustomerData CustomerData
        {
            get 
            { 
                return _customerData;
            }
            set 
            { 
                // Initials is derived from CustomerData, so it is announced again only when
                // SetProperty reports an actual change.
                if(SetProperty(ref _customerData, value))
                {
                    NotifyPropertyChanged(nameof(Initials));
                }
            }
        }

        /// <summary>
        /// Initials
        /// </summary>
        public string Initials
        {
            get 
            {
                // Falls back to a camera emoji when there is no record or both names are blank.
                // Otherwise, for example, FirstName "eva" and LastName "nagy" give "EN".
                if (CustomerData == null || (string.IsNullOrWhiteSpace(CustomerData.FirstName) && string.IsNullOrWhiteSpace(CustomerData.LastName))) 
                {
                    return "📷";
                }

                // A missing or blank name contributes nothing, e.g. FirstName "anna", LastName
                // null gives "A". A whitespace-only name that is not null would make Take(1)
                // return the space.
                return $"{new string(CustomerData.FirstName?.ToUpper()?.Take(1).ToArray())}{new string(CustomerData.LastName?.ToUpper()?.Take(1).ToArray())}";
            }
        }
        /// <summary>
        /// CustomerDataBackup
        /// </summary>
        public CustomerData CustomerDataBackup
        {
            // Not edited by the page; it is written only in LoadProfileData and read for the
            // change check on close.
            get 
            {
                return _customerDataBackup;
            }
            set 
            {
                SetProperty(ref _customerDataBackup, value);
            }
        }

        /// <summary>
        /// PhoneText
        /// </summary>
        public string PhoneText
        {
            // Holds the already formatted phone string set by Initalize, not the raw cached
            // number.
            get 
            {
                return _phoneNumber;
            }
            set 
            {
                SetProperty(ref _phoneNumber, value);
            }
        }


        /// <summary>
        /// ProfileImage
        /// </summary>
        public string ProfileImage
        {
            get 
            {
                return _profileImage;
            }
            // Notifies both derived properties on every assignment, even when SetProperty found no
            // change.
            set 
            {
                SetProperty(ref _profileImage, value);
                NotifyPropertyChanged(() => HasProfilePicture);
                NotifyPropertyChanged(() => ProfilePictureSmallButtonImagePath);
            }
        }

        /// <summary>
        /// True only when ProfileImage names an existing file. File.Exists returns false for null
        /// or empty paths, so the empty value that OpenPhotoPicker sets briefly counts as no
        /// picture.
        /// </summary>
        public bool HasProfilePicture
        {
            get 
            {
                try
                {
                    return File.Exists(ProfileImage);
                }
                catch (Exception e) 
                {
                    MobileLogger.Instance.LogException(e, "Could not determine, the user has profile picture, or not. Exception occured");
                    return true; // If the image really doesn't exist, the app gonna show it, no problem. But the else condition shows a plus symble on the icon,
                    // and if the app acidentally fails to see if the picture exists the user gets confused.
                }
            }
        }

        /// <summary>
        /// Picks the small button's image resource name from HasProfilePicture: one name when a
        /// picture file exists, the other when none is found.
        /// </summary>
        public string ProfilePictureSmallButtonImagePath 
        {
            get 
            {
                if (HasProfilePicture)
                {
                    return "icon_profile_camera";
                }
                else 
                {
                    return "profilkep_hozzaadas_plus";
                }
            }
        }
        #endregion
    }
}
