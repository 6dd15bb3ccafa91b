/*
 * Edits the billing details of one ride's invoice in a modal page and sends them to the payment
 * service. The constructor loads the country list and picks a default country, then Initalize
 * fills the form from existing values. The address fields can later be replaced by a pick from the
 * autocomplete page or, when the country is "HU", by a lookup from the tax number when that field
 * loses focus. Saving runs ValidateBillingInformation first, calls UpdateRideInvoice only if it
 * passes, and closes the modal only on a successful response. All writes to the address fields go
 * through SetBillingAddress.
 */
using QuateRen.PelraNex.Mobile.Common.Constans;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.Services;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using QuateRen.PelraNex.ServiceData.DTOs.Invoice;
using System.Collections.ObjectModel;

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels
{
    public class InvoiceDetailEditorViewModel : ViewModel
    {
        /// <summary>
        /// Each command is built on the first read of its property and cached in its backing field,
        /// so bindings keep getting the same instance.
        /// </summary>
        private Command? _onBackButtonPressedCommand;
        public Command OnBackButtonPressedCommand => _onBackButtonPressedCommand ?? (_onBackButtonPressedCommand = new Command(()=> { CloseModal(); }));
        private Command? _saveInvoiceDetailsCommand;
        public Command SaveInvoiceDetailsCommand => _saveInvoiceDetailsCommand ?? (_saveInvoiceDetailsCommand = new Command(SaveInvoiceDetails));
        private Command? _openAddressAutoCompleteCommand;
        public Command OpenAddressAutoCompleteCommand => _openAddressAutoCompleteCommand ?? (_openAddressAutoCompleteCommand = new Command(OpenAddressAutoCompletePage));
        /// <summary>
        /// The lambda drops the Task returned by GetBillingAddressByTaxNumber, so the lookup runs
        /// unawaited; its exceptions are caught inside that method rather than by the command.
        /// </summary>
        private Command? _taxNumberFocuslossCommand;
        public Command TaxNumberFocuslossCommand => _taxNumberFocuslossCommand ?? (_taxNumberFocuslossCommand = new Command(()=> { GetBillingAddressByTaxNumber(); }));

        private readonly PaymentAPIService _paymentApiService;
        private readonly CustomerAPIService _customerAPIService;
        
        /// <summary>
        /// Identifies the ride whose invoice is updated; it is set only through Initalize and sent
        /// unchanged on save.
        /// </summary>
        private long _rideId;
        public long RideId { get => _rideId; set => SetProperty(ref _rideId, value); }

        private string? _billingName;
        public string? BillingName { get => _billingName; set => SetProperty(ref _billingName, value); }

        private string? _taxNumber;
        public string? TaxNumber { get => _taxNumber; set => SetProperty(ref _taxNumber, value); }

        /// <summary>
        /// Built from AddressHelper.Countries in the constructor; every SelectedCountry lookup
        /// searches this collection by CountryCode.
        /// </summary>
        private ObservableCollection<CountryChooserItem>? _availableCountries;
        public ObservableCollection<CountryChooserItem>? AvailableCountries { get { return _availableCountries; } set { SetProperty(ref _availableCountries, value); } }

        /// <summary>
        /// Null when no item matches the requested code; ValidateBillingInformation then stops the
        /// save at its first check.
        /// </summary>
        private CountryChooserItem? _selectedCountry;
        public CountryChooserItem? SelectedCountry { get { return _selectedCountry; } set { SetProperty(ref _selectedCountry, value); } }

        private string? _billingAddressZipCode;
        public string? BillingAddressZipCode { get => _billingAddressZipCode; set => SetProperty(ref _billingAddressZipCode, value); }
        
        private string? _billingAddressCity;
        public string? BillingAddressCity { get => _billingAddressCity; set => SetProperty(ref _billingAddressCity, value); }

        /// <summary>
        /// Holds the street and, when SetBillingAddress is given a house number, that number
        /// appended after a space.
        /// </summary>
        private string? _billingAddressStreet;
        public string? BillingAddressStreet { get => _billingAddressStreet; set => SetProperty(ref _billingAddressStreet, value); }

        public InvoiceDetailEditorViewModel()
        {
            _paymentApiService = Common.IOC.Resolver.Resolve<PaymentAPIService>();
            _customerAPIService = Common.IOC.Resolver.Resolve<CustomerAPIService>();

            // The default country is picked here so the form has a selection even before Initalize
            // runs; if no item has the default code, FirstOrDefault leaves SelectedCountry null.
            AvailableCountries = new ObservableCollection<CountryChooserItem>(AddressHelper.Countries);
            SelectedCountry = AvailableCountries?.FirstOrDefault(where=>where.CountryCode == CommonMobileConstans.DefaultCountryCodeForBillingInformation);
        }

        /// <summary>
        /// Must be called after construction to load existing values; it overwrites every form
        /// field, including the address, with the given arguments even when they are null.
        /// </summary>
        public void Initalize(long rideId, string? billingName, string? taxNumber, string? countryCode, string? billingZipCode, string? billingCity, string? billingStreet)
        {
            Common.Logging.MobileLogger.Instance.LogInfo($"{nameof(InvoiceDetailEditorViewModel)} at {nameof(Initalize)}: Initializing ViewModel."); 

            RideId = rideId;
            BillingName = billingName;
            TaxNumber = taxNumber;
            
            // A null, empty or blank code falls back to the default country; any other code not
            // found in AvailableCountries leaves SelectedCountry null rather than keeping the
            // default.
            if(string.IsNullOrWhiteSpace(countryCode))
            {
                SelectedCountry = AvailableCountries?.FirstOrDefault(where => where.CountryCode == CommonMobileConstans.DefaultCountryCodeForBillingInformation);

            }
            else
            {
                SelectedCountry = AvailableCountries?.FirstOrDefault(where=>where.CountryCode == countryCode);
            }
            
            // No house number is passed, so billingStreet is stored exactly as given.
            SetBillingAddress(billingZipCode, billingCity, billingStreet);
        }
        private async void CloseModal()
        {
            try
            {
                await LockUserInterfaceAsync();

                Common.Logging.MobileLogger.Instance.LogInfo($"{nameof(InvoiceDetailEditorViewModel)} at {nameof(CloseModal)}: Closing modal");

                // Popping the modal is queued on the application dispatcher; when Navigation is
                // null, nothing is popped.
                Application.Current!.Dispatcher.Dispatch(() =>
                {
                    Navigation?.PopModalAsync();
                });
            }
            catch (Exception ex)
            {
                Common.UIHelpers.CommonRuntimeErrorHandler.HandleRuntimeException(ex, $"{nameof(InvoiceDetailEditorViewModel)} at {nameof(CloseModal)}: Exception occured at closing {nameof(InvoiceDetailEditorViewModel)} modal.", "ErrorClose");
            }
            finally
            {
                // Called on every path out of the method, including after an exception.
                UnlockUserInterfaceAsync();
            }
        }
        /// <summary>
        /// Runs with the interface locked. The API call happens only when validation passes, and
        /// the modal stays open with the entered values if validation fails or the response handler
        /// reports failure.
        /// </summary>
        private async void SaveInvoiceDetails()
        {
            try
            {
                await LockUserInterfaceAsync();

                Common.Logging.MobileLogger.Instance.LogInfo($"{nameof(InvoiceDetailEditorViewModel)} at {nameof(SaveInvoiceDetails)}: Updating invoice details.");

                if (ValidateBillingInformation())
                {
                    // Validation has already rejected a null SelectedCountry, so a country code is
                    // always sent here.
                    var apiResponse = await _paymentApiService.UpdateRideInvoice(
                        rideId: RideId,
                        billingName: BillingName,
                        taxNumber: TaxNumber,
                        countryCode: SelectedCountry?.CountryCode,
                        zipCode: BillingAddressZipCode,
                        city: BillingAddressCity,
                        street: BillingAddressStreet);
                    
                    // Only a true result from HandleApiResponse logs success and closes the modal.
                    if(await Common.UIHelpers.APIResponseHandler.HandleApiResponse(apiResponse))
                    { 
                        Common.Logging.MobileLogger.Instance.LogInfo($"{nameof(InvoiceDetailEditorViewModel)} at {nameof(SaveInvoiceDetails)}: Updating invoice details was successful.");
                        CloseModal();
                    }
                }
            }
            catch (Exception ex)
            {
                Common.UIHelpers.CommonRuntimeErrorHandler.HandleRuntimeException(ex, $"{nameof(InvoiceDetailEditorViewModel)} at {nameof(SaveInvoiceDetails)}: Error on updating invoice details, exception occured.", "InvoiceDetailEditorViewModelErrorOnSave");
            }
            finally
            {
                UnlockUserInterfaceAsync();
            }
        }
        /// <summary>
        /// Checks the fields in a fixed order (country, billing name, zip code, city, street) and
        /// returns false at the first one that fails, so the later fields are not checked.
        /// TaxNumber is not checked here. Any exception also yields false, so a crash during
        /// validation never leads to an API call.
        /// </summary>
        private bool ValidateBillingInformation()
        {
            try
            {
                bool isValidInput = false;

                // The second argument names the property and the third is its label, translated
                // for the current culture; both are passed to the validator.
                isValidInput = FormValidatorHelper.ObjectNotNullValidation(SelectedCountry, "SelectedCountry", TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("EditPaymentModeViewCountry"));
                if (!isValidInput)
                    return false;

                isValidInput = FormValidatorHelper.StringPropertyIsNotNullOrWhiteSpace(BillingName, "BillingName", TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LabelBillingName"));
                if (!isValidInput)
                    return false;

                isValidInput = FormValidatorHelper.StringPropertyIsNotNullOrWhiteSpace(BillingAddressZipCode, "BillingAddressZipCode", TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("EditPaymentModeViewZipCode"));
                if (!isValidInput)
                    return false;

                isValidInput = FormValidatorHelper.StringPropertyIsNotNullOrWhiteSpace(BillingAddressCity, "BillingAddressCity", TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("EditPaymentModeViewBillingAddressCity"));
                if (!isValidInput)
                    return false;

                isValidInput = FormValidatorHelper.StringPropertyIsNotNullOrWhiteSpace(BillingAddressStreet, "BillingAddressStreet", TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("EditPaymentModeViewBillingAddressStreet"));
                if (!isValidInput)
                    return false;

                // Reaching this line means all five checks passed, so it always returns true.
                return isValidInput;
            }
            catch (Exception ex)
            {
                Common.UIHelpers.CommonRuntimeErrorHandler.HandleRuntimeException(ex, "Validating billing information failed, exception occured", "InvoiceDetailEditorViewModelErrorValidate");
                return false;
            }
        }
        /// <summary>
        /// Opens the autocomplete page as a modal and hands it
        /// OnAddressSelectedFromAutoCompletePage as its callback. The push is not awaited, so the
        /// catch only sees exceptions raised before the push task is returned.
        /// </summary>
        private void OpenAddressAutoCompletePage()
        {
            try
            {
                Common.Logging.MobileLogger.Instance.LogInfo($"{nameof(InvoiceDetailEditorViewModel)} at {nameof(OpenAddressAutoCompletePage)}: Opening address autocomplete page");

                Navigation.PushModalAsync<AutoCompleteSelectorViewModel>((vm, v) =>
                {
                    vm.Initalize(OnAddressSelectedFromAutoCompletePage);
                }, true);

            }
            catch (Exception ex)
            {
                Common.UIHelpers.CommonRuntimeErrorHandler.HandleRuntimeException(ex, "InvoiceDetailEditorViewModel at OpenAddressAutoCompletePage: Could not open Address Autocomplete page, exception occured", "EditPaymentModeViewCouldNotOpenAddressAutocompletePage");
            }
        }

        /// <summary>
        /// A null selection is logged as a warning and leaves the current address fields untouched.
        /// </summary>
        private void OnAddressSelectedFromAutoCompletePage(AddressServiceArea selectedAddress)
        {
            try
            {
                Common.Logging.MobileLogger.Instance.LogInfo($"{nameof(InvoiceDetailEditorViewModel)} at {nameof(OnAddressSelectedFromAutoCompletePage)}: Selected Address from autocomplete page is: {selectedAddress?.ToDebugString()}");

                if (selectedAddress is null)
                {
                    Common.Logging.MobileLogger.Instance.LogWarning($"{nameof(InvoiceDetailEditorViewModel)} at {nameof(OnAddressSelectedFromAutoCompletePage)}: The selected address was null!");
                    return;
                }

                // The house number is passed separately so that SetBillingAddress appends it to
                // the street; for example, street "Main St" and number "5" give "Main St 5".
                SetBillingAddress(selectedAddress.ZipCode, selectedAddress.City, selectedAddress.Street, selectedAddress.Number);
            }
            catch (Exception ex)
            {
                Common.UIHelpers.CommonRuntimeErrorHandler.HandleRuntimeException(ex, "InvoiceDetailEditorViewModel at OnAddressSelectedFromAutoCompletePage: Could not set selected address from autocomplete page, exception occured", "EditPaymentModeViewCouldNotSetAddress");
            }
        }

        /// <summary>
        /// Only a selected country with code "HU" triggers the lookup; otherwise the method just
        /// logs and returns. TaxNumber is sent as it stands, even if it is null or blank.
        /// </summary>
        private async Task GetBillingAddressByTaxNumber()
        {
            if (SelectedCountry is not null && SelectedCountry.CountryCode == "HU")
            {
                try
                {
                    await LockUserInterfaceAsync();

                    Common.Logging.MobileLogger.Instance.LogInfo($"{nameof(InvoiceDetailEditorViewModel)} at {nameof(GetBillingAddressByTaxNumber)}: Getting billing details and validating tax number for: {TaxNumber}");

                    var billingAddressByTaxNumberResponse = await _customerAPIService.GetBillingAddressByTaxNumber(TaxNumber);

                    // Uses the handler variant that shows no user dialog. When it reports failure
                    // or the response carries no address, the fields keep their current values.
                    if (APIResponseHandler.HandleApiResponseWithoutUserDialog(billingAddressByTaxNumberResponse) && billingAddressByTaxNumberResponse.Address is not null)
                    {
                        Common.Logging.MobileLogger.Instance.LogInfo($"{nameof(InvoiceDetailEditorViewModel)} at {nameof(GetBillingAddressByTaxNumber)}: Returned address by tax number: {billingAddressByTaxNumberResponse.Address?.ToDebugString()}");
                        // Null is passed as the number, so the returned Street is stored
                        // unchanged.
                        SetBillingAddress(billingAddressByTaxNumberResponse.Address.ZipCode, billingAddressByTaxNumberResponse.Address.City, billingAddressByTaxNumberResponse.Address.Street, null);
                    }
                }
                catch (Exception ex)
                {
                    Common.UIHelpers.CommonRuntimeErrorHandler.HandleRuntimeException(ex, $"{nameof(InvoiceDetailEditorViewModel)} at {nameof(GetBillingAddressByTaxNumber)}: Could not validate Tax number, neither get billing details by tax number, exception occured", "InvoiceDetailEditorViewModelCouldNotGetBillingDetailsByTaxNumber");
                }
                finally
                {
                    UnlockUserInterfaceAsync();
                }

            }
            else
            {
                Common.Logging.MobileLogger.Instance.LogInfo($"{nameof(InvoiceDetailEditorViewModel)} at {nameof(GetBillingAddressByTaxNumber)}: No need to validate Tax number, because the Tax number is not hungarian. SelectedCountry: {SelectedCountry?.ToDebugString()}");
            }
        }

        /// <summary>
        /// The only place where the three address fields are written. A null number leaves the
        /// street as given, while any non-null number, even an empty string, is joined with a
        /// space, so "Main St" and "" give "Main St ". Errors are only logged, not shown to the
        /// user.
        /// </summary>
        private void SetBillingAddress(string? zipCode, string? city, string? street, string? number = null)
        {
            try
            {
                Common.Logging.MobileLogger.Instance.LogInfo($"{nameof(InvoiceDetailEditorViewModel)} at {nameof(SetBillingAddress)}: Setting billing address to: {nameof(zipCode)}: {zipCode} {nameof(street)}: {street} {nameof(city)}: {city} {nameof(number)}: {number}");

                BillingAddressZipCode = zipCode;
                BillingAddressCity = city;
                BillingAddressStreet = number is null ? street : $"{street} {number}"; 
            }
            catch (Exception ex) 
            {
                Common.Logging.MobileLogger.Instance.LogException(ex, $"{nameof(InvoiceDetailEditorViewModel)} at {nameof(SetBillingAddress)}: Could not set billing address, exception occured.");
            }
        }
    }
}
