/*
 * Lets the passenger split a ride's fare equally among 2, 3 or 4 people. Initalize builds the
 * three passenger-count options and the phone country list. It preselects 3 people, which creates
 * two partner rows, and starts loading the ride's id, fare and currency without awaiting it.
 * Changing the selection rebuilds the partner rows and recalculates the per-person share. Sharing
 * checks each partner's phone number and country, sends one sharing entry per partner with the
 * same floored share, and on success closes the modal and invokes the callback.
 */
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.PassengerApp.Cache;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRideFeeSharing;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels
{
    public class SharePaymentViewModel : ViewModel
    {
        private Command _onBackButtonPressedCommand;
        private Command _shareCommand;
        private Command<ShareVariation> _selectPassengerNumberCommand;
        private Command<SharedPaymentPartner> _editButtonTappedCommand;
        private Command<SharedPaymentPartner> _saveButtonTappedCommand;

        private readonly PassengerAppPreferenceCache _passengerAppPreferenceCache;

        private CustomerOrderAPIService _customerOrderAPIService;

        private Action _callbackAction;

        /// <summary>
        /// These three fields are filled from the ride details response and stay at their defaults
        /// if that call does not succeed.
        /// </summary>
        private long _rideId;
        private double _originalFare;
        private string _currency;
        private ObservableCollection<ShareVariation> _shareVariations;
        private ShareVariation _selectedShareVariation;
        private ObservableCollection<PhoneCountry> _availablePhoneCountries;
    
        
        #region Binding properties

        public long RideId
        {
            get => _rideId;
            set => SetProperty(ref _rideId, value);
        }

        public double OriginalFare
        {
            get => _originalFare;
            set
            {
                SetProperty(ref _originalFare, value);
                // SharedFare is calculated from OriginalFare, so its binding has to be told to
                // refresh too.
                NotifyPropertyChanged(nameof(SharedFare));
            }
        }

        public string Currency
        {
            get => _currency;
            set => SetProperty(ref _currency, value);
        }
        /// <summary>
        /// The fare divided by the selected passenger count, rounded down. For example, 1000 split
        /// among 3 gives 333.33, which becomes 333. With no selection the count is 1 and the whole
        /// fare is returned.
        /// </summary>
        public int SharedFare
        {
            get
            {
                int passengerCount = 1;
                if (SelectedShareVariation != null)
                {
                    passengerCount = SelectedShareVariation.PassengerNumber;
                }
                return Convert.ToInt32(Math.Floor(OriginalFare / passengerCount));
            }
        }

        public ObservableCollection<ShareVariation> ShareVariations
        {
            get => _shareVariations;
            set => SetProperty(ref _shareVariations, value);
        }

        /// <summary>
        /// Uses the compiler-provided backing field through the field keyword instead of a named
        /// field.
        /// </summary>
        public ObservableCollection<SharedPaymentPartner> Partners { get; set => SetProperty(ref field, value); }

        public ShareVariation SelectedShareVariation
        {
            get => _selectedShareVariation;
            // Does not compare the new value with the old one, so selecting the current option
            // again still rebuilds the partner rows, and anything typed into them is lost.
            set
            {
                _selectedShareVariation = value;
                // The rows are rebuilt before the notifications are raised, so the UI sees the new
                // Partners contents together with the new share.
                OnShareVariationSelectionChanged(_selectedShareVariation);
                NotifyPropertyChanged(nameof(SelectedShareVariation));
                NotifyPropertyChanged(nameof(SharedFare));
            }
        }

        public ObservableCollection<PhoneCountry> AvailablePhoneCountries
        {
            get => _availablePhoneCountries;
            set => SetProperty(ref _availablePhoneCountries, value);
        }
        #endregion
        
        #region Binding commands
        public Command OnBackButtonPressedCommand
        {
            get
            {
                
                return _onBackButtonPressedCommand ??= new Command(() =>
                {
                    CloseModal();
                } );
            }
        }
        public Command ShareCommand
        {
            get
            {
                return _shareCommand ??= new Command(SharePayment);
            }
        }
        public Command<ShareVariation> SelectPassengerNumberCommand =>
            _selectPassengerNumberCommand ??= new Command<ShareVariation>(SelectPassengerNumber);
        public Command<SharedPaymentPartner> EditButtonTappedCommand =>
            _editButtonTappedCommand ??= new Command<SharedPaymentPartner>(partner => { partner.IsEditing = true; });
        public Command<SharedPaymentPartner> SaveButtonTappedCommand =>
            _saveButtonTappedCommand ??= new Command<SharedPaymentPartner>(partner=> { partner.IsEditing=false; });
        #endregion
        
        public SharePaymentViewModel() : base()
        {
            _customerOrderAPIService = Resolver.Resolve<CustomerOrderAPIService>();
            _passengerAppPreferenceCache = Resolver.Resolve<PassengerAppPreferenceCache>();
        }

        public void Initalize(string rideSerialNumber, Action callBackAction)
        {
            _callbackAction = callBackAction;
            ShareVariations = new ObservableCollection<ShareVariation>
            {
                new ShareVariation
                {
                    PassengerNumber = 2,
                    ImageSource = "icon_2_fo_inaktiv_bk",
                    SelectedImageSource = "icon_2_fo_aktiv_green"
                },
                new ShareVariation
                {
                    PassengerNumber = 3,
                    ImageSource = "icon_3_fo_inaktiv_bk",
                    SelectedImageSource = "icon_3_fo_aktiv_green"
                },
                new ShareVariation
                {
                    PassengerNumber = 4,
                    ImageSource = "icon_4_fo_inaktiv_bk",
                    SelectedImageSource = "icon_4_fo_aktiv_green"
                }
            };
            // Sorts by the numeric value of the area code, so "7" comes before "36", which a
            // string sort would reverse. Every PhoneNumberArea must parse as an int. If the cache
            // holds no list, the property is null.
            AvailablePhoneCountries = _passengerAppPreferenceCache.RegistrationAvailablePhoneCountries == null ? null : new ObservableCollection<PhoneCountry>(_passengerAppPreferenceCache.RegistrationAvailablePhoneCountries.OrderBy(x=> int.Parse(x.PhoneNumberArea)));
            // Must be created before SelectedShareVariation is set, because that setter clears
            // Partners and iterates ShareVariations.
            Partners = new ObservableCollection<SharedPaymentPartner>();
            // Index 1 is the 3-person option, so the screen opens with two partner rows.
            SelectedShareVariation = ShareVariations[1];

            // Not awaited, so Initalize returns at once. The UI lock inside covers the load.
            GetRideDetailsAsync(rideSerialNumber);
        }        
        
        private async Task GetRideDetailsAsync(string rideSerialNumber)
        {
            try
            {
                await LockUserInterfaceAsync();

                MobileLogger.Instance.LogInfo(
                    $"{nameof(SharePaymentViewModel)} at {nameof(GetRideDetailsAsync)}: Getting ride details with RideSerialNumber: {rideSerialNumber}");
                Entites.ApiResponses.GetRecentRideDetailsAPIResponse apiResponse = await _customerOrderAPIService.GetRecentRideDetails(rideSerialNumber);
                // The ride values are only assigned when the handler accepts the response.
                // Otherwise OriginalFare stays 0, and so does SharedFare.
                if (await APIResponseHandler.HandleApiResponse(apiResponse))
                {
                    RideId=apiResponse.RideId;
                    OriginalFare = apiResponse.Fare;
                    Currency = apiResponse.Currency;
                }


                MobileLogger.Instance.LogInfo($"{nameof(SharePaymentViewModel)} at {nameof(GetRideDetailsAsync)}: Getting ride details sucessed for RideSerialNumber: {rideSerialNumber}");

            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex,
                    $"{nameof(SharePaymentViewModel)} at {nameof(GetRideDetailsAsync)}: Exception occured at getting ride details from server, for RideSerialNumber: {rideSerialNumber}.",
                    "PreviousRidesDetailViewModelCouldNotGetDetails");
            }
            finally
            {
                UnlockUserInterfaceAsync();
            }
        }

        private void OnShareVariationSelectionChanged(ShareVariation selectedShareVariation)
        {
                // Update isSelected properties for all items
                foreach (ShareVariation shareVariation in ShareVariations)
                {
                    // Compares references, so only the object passed in is flagged as selected.
                    shareVariation.IsSelected = (shareVariation == selectedShareVariation);
                }

            Partners.Clear();
            // Adds one row fewer than PassengerNumber. For 4 people, partners numbered 1, 2 and 3
            // are added.
            for (int i = 0; i < selectedShareVariation.PassengerNumber-1; i++)
            {
                Partners.Add(new SharedPaymentPartner(i + 1));
            }
        }

        /// <summary>
        /// Declared async void as a command target, so all exceptions are handled here and the
        /// finally block always unlocks the UI.
        /// </summary>
        private async void SharePayment()
        {
            try
            {
                await LockUserInterfaceAsync();
                MobileLogger.Instance.LogInfo($"{nameof(SharePaymentViewModel)} at {nameof(SharePayment)}: Sharing fare.");
                List<RideFeeSharingData> rideFeeSharingDatas = new List<RideFeeSharingData>();
                foreach (SharedPaymentPartner partner in Partners)
                {
                    // Stops at the first partner without a phone number. Nothing is sent, and the
                    // finally block still unlocks.
                    if(!FormValidatorHelper.StringPropertyIsNotNullOrWhiteSpace(partner.PhoneNumber, nameof(partner.PhoneNumber), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LabelPhoneNumber")))
                    {
                        return;
                    }

                    string countryCode = null;
                    if (partner.SelectedPhoneCountry != null)
                    {
                        countryCode = partner.SelectedPhoneCountry.CountryCode;
                    }

                    // The partner also needs a selected country whose code is not blank; a missing
                    // country gives a null code, which fails this check.
                    if(!FormValidatorHelper.StringPropertyIsNotNullOrWhiteSpace(countryCode, nameof(partner.SelectedPhoneCountry.CountryCode), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LabelPhoneNumber")))
                    {
                        return;
                    }

                    // Every partner gets the same floored SharedFare. For a 1000 fare split among
                    // 3, each of the two partners is sent 333.
                    rideFeeSharingDatas.Add(new RideFeeSharingData
                    {
                        PhoneNumber = new QuateRen.PelraNex.ServiceData.DTOs.CustomerRideFeeSharing.PhoneNumber
                        {
                            CountryCode = partner.SelectedPhoneCountry.CountryCode, 
                            Number = partner.PhoneNumber
                        }, 
                        ShareAmount = SharedFare
                    });
                }

                // Only reached once every partner has passed both checks, so the list holds one
                // entry per partner row.
                var sharePaymentAPIResponse = await _customerOrderAPIService.StartRideFeeSharing(RideId, rideFeeSharingDatas);

                if (await APIResponseHandler.HandleApiResponse(sharePaymentAPIResponse))
                {
                    MobileLogger.Instance.LogInfo(
                        $"{nameof(SharePaymentViewModel)} at {nameof(SharePayment)}: Fare sharing was successful.");
                    // Here the modal is closed before the callback runs, the reverse of the order
                    // in the settings screen.
                    CloseModal();
                    _callbackAction?.Invoke();
                }
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex,
                    $"{nameof(SharePaymentViewModel)} at {nameof(SharePayment)}: Error on fare sharing.", "ErrorMessageOnSharePayment");
            }
            finally
            {
                UnlockUserInterfaceAsync();
            }
        }
       

        private void CloseModal()
        {
            try
            {
                MobileLogger.Instance.LogInfo($"{nameof(SharePaymentViewModel)} at {nameof(CloseModal)}: Closing modal");
                // Called directly rather than through the dispatcher, and the pop is not awaited.
                // A null Navigation means nothing is popped.
                Navigation?.PopModalAsync(animated: true);
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex, $"{nameof(SharePaymentViewModel)} at {nameof(CloseModal)}: Exception occured at closing {nameof(SharePaymentViewModel)} modal.", "ErrorClose");
            }
        }
        
        private void SelectPassengerNumber(ShareVariation variation)
        {
            try
            {
                MobileLogger.Instance.LogInfo($"{nameof(SharePaymentViewModel)} at {nameof(SelectPassengerNumber)}: Selecting passenger number");
                // Goes through the setter, so the partner rows are rebuilt and the selection and
                // share bindings are refreshed.
                SelectedShareVariation = variation;
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex,
                    $"{nameof(SharePaymentViewModel)} at {nameof(SelectPassengerNumber)}: Exception occured at selecting passenger number", null);
            }
        }

    }
}
