/*
 * Backs a modal form for editing the billing information and display name of one payment mode,
 * either a card or cash. Initalize loads the stored billing data from the server and writes it
 * into both PaymentMode, which serves as the unchanged baseline, and the bindable form properties.
 * SavePaymentMode compares the form with that baseline and with BillingInformationId to choose
 * between deleting, creating or updating the billing record. It then renames the card on its own
 * and closes the modal. Entering a tax number starts a delayed lookup that can fill an empty
 * billing name and an empty address. The address autocomplete page can also fill the address
 * fields through a callback. The constructor must run before Initalize, because it fills
 * AvailableCountries, which every country lookup reads.
 */
using QuateRen.PelraNex.Mobile.Common.Constans;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiRequests;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase;
using QuateRen.PelraNex.Mobile.PassengerApp.Managers;
using QuateRen.PelraNex.Mobile.PassengerApp.Models;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using QuateRen.PelraNex.ServiceData.DTOs.Invoice;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Layouts;
using System.Collections.ObjectModel;

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;
/// <summary>
/// View model for the payment mode edit modal; its commands are bound by the view and the state
/// below is shared by the load, lookup and save paths.
/// </summary>
public class EditPaymentModeViewModel : ViewModel
    {
        #region Commands

        /// <summary>
        /// Created lazily by the property below and kept, so every binding reads the same command
        /// instance.
        /// </summary>
        private Command _onBackButtonPressedCommand;
        public Command OnBackButtonPressedCommand
        {
            get
            {
                // Back navigation only closes the modal: nothing is saved and no server call is
                // made.
                _onBackButtonPressedCommand ??= new Command(() =>
                {
                    CloseModal();
                });
                return _onBackButtonPressedCommand;
            }
        }

        private Command _saveCommand;
        public Command SaveCommand
        {
            get
            {
                // SavePaymentMode is async void, so the command does not wait for it; the method
                // locks and unlocks the UI and reports its own errors.
                _saveCommand ??= new Command(SavePaymentMode);
                return _saveCommand;
            }
        }

        private Command _openAddressAutoCompleteCommand;
        public Command OpenAddressAutoCompleteCommand
        {
            get
            {
                _openAddressAutoCompleteCommand ??= new Command(OpenAddressAutoCompletePage);
                return _openAddressAutoCompleteCommand;
            }
        }
        
        /// <summary>
        /// Runs the tax number lookup straight away when the field loses focus, without the
        /// one-second delay used while typing.
        /// </summary>
        private Command _taxNumberFocuslossCommand;
        public Command TaxNumberFocuslossCommand
        {
            get
            {
                _taxNumberFocuslossCommand ??= new Command(() =>
                {
                    // The returned task is not awaited; GetBillingAddressByTaxNumber catches its
                    // own exceptions.
                    GetBillingAddressByTaxNumber();
                });
                return _taxNumberFocuslossCommand;
            }
        }

        #endregion Commands

        #region Private members

        private readonly CustomerAPIService _customerAPIService;
        /// <summary>
        /// Token of the latest tax number change that was long enough to schedule a lookup; a
        /// scheduled lookup runs only if its token still matches this value.
        /// </summary>
        private Guid _taxNumberChangeId;

        #endregion Private memebers

        #region Observable Propteries

        /// <summary>
        /// Item being edited. After a load it holds the server's values, and
        /// IsBillingInfoValidToUpdate compares the form fields against it to find changes.
        /// </summary>
        PaymentModeItem _paymentMode;
        public PaymentModeItem PaymentMode
        {
            get
            {
                return _paymentMode;
            }
            set
            {
                SetProperty(ref _paymentMode, value);
            }
        }

        string _cardName;
        public string CardName
        {
            get
            {
                return _cardName;
            }
            set
            {
                SetProperty(ref _cardName, value);
            }
        }

        string _billingName;
        public string BillingName
        {
            get
            {
                return _billingName;
            }
            set
            {
                SetProperty(ref _billingName, value);
            }
        }

        string _taxNumber;
        public string TaxNumber
        {
            get
            {
                return _taxNumber;
            }
            set
            {
                // OnTaxNumberChanged runs after every assignment, including the ones made while
                // billing data loads, so a loaded tax number of 11 or more characters also
                // schedules a lookup.
                SetProperty(ref _taxNumber, value);
                OnTaxNumberChanged(value);
            }
        }

        /// <summary>
        /// Server id of the billing record: null or 0 sends a save down the create path, a value
        /// above 0 down the delete or update path.
        /// </summary>
        long? _billingInformationId;
        public long? BillingInformationId
        {
            get
            {
                return _billingInformationId;
            }
            set
            {
                SetProperty(ref _billingInformationId, value);
            }
        }

        ObservableCollection<CountryChooserItem> _availableCountries;
        public ObservableCollection<CountryChooserItem> AvailableCountries
        {
            get
            {
                return _availableCountries;
            }
            set
            {
                SetProperty(ref _availableCountries, value);
            }
        }

        /// <summary>
        /// Country of the billing address, sent as AddressCountryCode; the save paths dereference
        /// it with the null-forgiving operator.
        /// </summary>
        CountryChooserItem _selectedCountry;
        public CountryChooserItem SelectedCountry
        {
            get
            {
                return _selectedCountry;
            }
            set
            {
                SetProperty(ref _selectedCountry, value);
            }
        }
        
        /// <summary>
        /// Country of the tax number, sent as TaxNumberCountryCode; the address lookup by tax
        /// number runs only when its code is "HU".
        /// </summary>
        CountryChooserItem _selectedTaxCountry;
        public CountryChooserItem SelectedTaxCountry
        {
            get
            {
                return _selectedTaxCountry;
            }
            set
            {
                SetProperty(ref _selectedTaxCountry, value);
            }
        }

        string _billingAddressZipCode;
        public string BillingAddressZipCode
        {
            get
            {
                return _billingAddressZipCode;
            }
            set
            {
                SetProperty(ref _billingAddressZipCode, value);
            }
        }

        string _billingAddressCity;
        public string BillingAddressCity
        {
            get
            {
                return _billingAddressCity;
            }
            set
            {
                SetProperty(ref _billingAddressCity, value);
            }
        }

        string _billingAddressStreet;
        public string BillingAddressStreet
        {
            get
            {
                return _billingAddressStreet;
            }
            set
            {
                SetProperty(ref _billingAddressStreet, value);
            }
        }

        #endregion Observable Properties

        #region Constructor and initalization method

        /// <summary>
        /// Resolves the API service from the container and prepares the country list and the
        /// default selections before Initalize is called.
        /// </summary>
        public EditPaymentModeViewModel()
        {
            this._customerAPIService = Resolver.Resolve<CustomerAPIService>();

            // Copies AddressHelper.Countries into a new collection, so the view binds to this
            // instance rather than the shared source.
            AvailableCountries = new ObservableCollection<CountryChooserItem>(AddressHelper.Countries);
            // Both selections start at the default billing country; FirstOrDefault yields null if
            // that code is not in the list.
            SelectedCountry = this._availableCountries?.FirstOrDefault(where => where.CountryCode == CommonMobileConstans.DefaultCountryCodeForBillingInformation);
            SelectedTaxCountry = this._availableCountries?.FirstOrDefault(where => where.CountryCode == CommonMobileConstans.DefaultCountryCodeForBillingInformation);
        }

        /// <summary>
        /// For a card with a ServerID it loads that card's billing data; a card without a ServerID
        /// loads nothing and keeps the defaults; any other mode loads the cash billing data.
        /// </summary>
        public void Initalize(PaymentModeItem paymentMode)
        {
            PaymentMode = paymentMode;
                if (paymentMode.PaymentMode == CommonMobileEnumValues.PaymentModeType.Card)
                {
                    if (paymentMode.ServerID != null)
                    {
                        // Neither load task is awaited, so Initalize returns before the data
                        // arrives and the form fills in later.
                        GetCardBillingInformationAsync(paymentMode.ServerID.Value);
                    }
                }
                else
                {
                GetCashBillingInformationAsync();
                }
        }

        /// <summary>
        /// Copies an address into the form and, when alsoSetPaymentModeProperty is true, into the
        /// PaymentMode baseline as well. The server loads pass true so that form and baseline
        /// match. The lookup and autocomplete callers pass false, which makes their values count as
        /// edits on save. Example: street "Main" with number "12" becomes "Main 12"; with a null
        /// number it stays "Main".
        /// </summary>
        private void SetBillingAddresses(bool alsoSetPaymentModeProperty, string countryCode, string zipCode, string city, string street, string number = null)
        {
            if (!string.IsNullOrWhiteSpace(countryCode))
            {
                // An unknown code makes SelectedCountry null, because FirstOrDefault finds no
                // match.
                SelectedCountry = this._availableCountries?.FirstOrDefault(z => z.CountryCode == countryCode);
            }
            else
            {
                // A blank country code falls back to the default billing country.
                SelectedCountry = this._availableCountries?.FirstOrDefault(z => z.CountryCode == CommonMobileConstans.DefaultCountryCodeForBillingInformation);
            }

            BillingAddressZipCode = zipCode;
            BillingAddressCity = city;
            BillingAddressStreet = number == null ? street : street + " " + number;

            if (alsoSetPaymentModeProperty && PaymentMode != null)
            {
                PaymentMode.BillingAddressCity = city;
                PaymentMode.BillingAddressZipCode = zipCode;
                PaymentMode.BillingAddressStreet = number == null ? street : street + " " + number;
                // The baseline country takes the instance just selected, so its CountryCode equals
                // SelectedCountry's and the update check sees no change.
                PaymentMode.BillingAddressCountry = SelectedCountry;
            }
        }
        #endregion Constructor and initalization method

        #region Repository method

        /// <summary>
        /// Decides in a fixed order: delete when an existing record was fully cleared, create when
        /// there is no record and the required fields are filled, update when an existing record
        /// changed and validates. Otherwise it checks a partly filled form or finds nothing
        /// changed. The card rename is decided afterwards, independent of the billing branch taken.
        /// </summary>
        private async void SavePaymentMode()
        {
            try
            {
                await LockUserInterfaceAsync();
                MobileLogger.Instance.LogInfo("EditPaymentModeViewModel at SavePaymentMode: Update billing information.");

                // Set by every branch that closes the modal, so the rename step below does not
                // close it a second time.
                bool isModalClosedAlready = false;
                // Stays true when a billing request was sent; if that request fails and no rename
                // is due, the modal stays open for a retry.
                bool isBillingInformationsChanged = true;
                if (IsBillingInfoValidToDelete())
                {
                    var request = new DeleteBillingInformationAPIRequest
                    {
                        BillingInformationId = BillingInformationId!.Value,
                    };
                    // ConfigureAwait(false) lets the code after this run off the UI thread;
                    // CloseModal dispatches to the main thread for that reason.
                    var apiResponse = await _customerAPIService.DeleteBillingInformation(request).ConfigureAwait(false);
                    if (await APIResponseHandler.HandleApiResponse(apiResponse).ConfigureAwait(false))
                    {
                        MobileLogger.Instance.LogInfo("EditPaymentModeViewModel at SavePaymentMode: Removing billing information was successful.");

                        // Removes the locally stored bank card matching the item's LocalID, if one
                        // exists.
                        var bankCard = await PassengerLocalDatabaseManager.PassengerLocalDatabase.GetBankCardByIdAsync((int?)PaymentMode!.LocalID).ConfigureAwait(false);
                        if (bankCard != null)
                        {
                            await PassengerLocalDatabaseManager.PassengerLocalDatabase.DeleteBankCardAsync(bankCard).ConfigureAwait(false);
                        }

                        // Clears the billing, card and id data on the item, so whoever holds this
                        // PaymentMode sees that the billing record is gone.
                        PaymentMode.B2BPaymentData = null;
                        PaymentMode.Name = null;
                        PaymentMode.BillingAddressCity = null;
                        PaymentMode.BillingAddressCountry = null;
                        PaymentMode.BillingAddressStreet = null;
                        PaymentMode.BillingAddressZipCode = null;
                        PaymentMode.BillingName = null;
                        PaymentMode.CardNumber = null;
                        PaymentMode.Name = null;
                        PaymentMode.TaxNumber = null;
                        PaymentMode.ServerID = null;
                        PaymentMode.LocalID = null;
                        BillingInformationId = null;

                        isModalClosedAlready = true;
                        CloseModal();
                    }
                }
                else if (IsBillingInfoValidToCreate())
                {
                    // IsBankCard and SimplePayRegistrationId follow the mode: a card sends its
                    // ServerID, cash sends null. TaxNumber may be blank here, because the create
                    // check does not require it.
                    var vm = new CreateBillingInformationAPIRequest()
                    {
                        IsBankCard = PaymentMode!.PaymentMode == CommonMobileEnumValues.PaymentModeType.Card,
                        SimplePayRegistrationId = PaymentMode!.PaymentMode != CommonMobileEnumValues.PaymentModeType.Card ? null : PaymentMode.ServerID,
                        BillingInformation = new ServiceData.DTOs.CustomerBillingData.BillingInformation()
                        {
                            AddressCountryCode = SelectedCountry!.CountryCode,
                            AddressCity = BillingAddressCity,
                            AddressZipCode = BillingAddressZipCode,
                            AddressStreet = BillingAddressStreet,
                            BillingName = BillingName,
                            TaxNumber = TaxNumber,
                            TaxNumberCountryCode = SelectedTaxCountry!.CountryCode,
                        },
                    };

                    var apiResponse = await _customerAPIService.CreateBillingInformation(vm).ConfigureAwait(false);
                    if (await APIResponseHandler.HandleApiResponse(apiResponse).ConfigureAwait(false))
                    {
                        MobileLogger.Instance.LogInfo("EditPaymentModeViewModel at SavePaymentMode: Creating billing information was successful.");
                        // Replaces PaymentMode with a new item that holds the entered values; its
                        // ServerID is null, so the rename check below returns false after a
                        // create.
                        this.PaymentMode = new PaymentModeItem
                        {
                            BillingAddressCity = BillingAddressCity,
                            BillingAddressCountry = SelectedCountry,
                            BillingAddressStreet = BillingAddressStreet,
                            BillingAddressZipCode = BillingAddressZipCode,
                            BillingName = BillingName,
                            Name = CardName,
                            TaxNumber=TaxNumber,
                        };
                        isModalClosedAlready = true;
                        CloseModal();
                    }
                }
                else if (IsBillingInfoValidToUpdate())
                {
                    // The card flag and registration id are chosen as in the create request; the
                    // existing BillingInformationId names the record to change.
                    var apiResponse = await _customerAPIService.UpdateBillingInformation(PaymentMode!.PaymentMode == CommonMobileEnumValues.PaymentModeType.Card, PaymentMode.PaymentMode != CommonMobileEnumValues.PaymentModeType.Card ? null : PaymentMode.ServerID, BillingInformationId, BillingName, TaxNumber, SelectedCountry!.CountryCode, BillingAddressZipCode, BillingAddressCity, BillingAddressStreet,SelectedTaxCountry!.CountryCode).ConfigureAwait(false);
                    if (await APIResponseHandler.HandleApiResponse(apiResponse).ConfigureAwait(false))
                    {
                        MobileLogger.Instance.LogInfo("EditPaymentModeViewModel at SavePaymentMode: Updating billing information was successful.");
                        isModalClosedAlready = true;
                        CloseModal();
                    }
                }
                else if (!string.IsNullOrWhiteSpace(TaxNumber) ||
                        !string.IsNullOrWhiteSpace(BillingName) ||
                        !string.IsNullOrWhiteSpace(BillingAddressCity) ||
                        !string.IsNullOrWhiteSpace(BillingAddressStreet) ||
                        !string.IsNullOrWhiteSpace(BillingAddressZipCode)
                        )
                {
                    // Reached when some fields are filled but none of the three checks above
                    // matched. An example is an existing record opened and saved without edits.
                    MobileLogger.Instance.LogInfo("EditPaymentModeViewModel at SavePaymentMode: User has filled out a field of the billing address, maybe and unfinished it.");
                    // Runs the required-field validation over all five fields, tax number
                    // included.
                    if (!CheckRequiredFields())
                    {
                        MobileLogger.Instance.LogInfo("EditPaymentModeViewModel at SavePaymentMode: Invalid, some property may have no value.");
                        // Leaves the modal open; the finally block below still unlocks the UI.
                        return;
                    }
                    // All fields are valid but no request was needed, so the final branch may
                    // close the modal.
                    isBillingInformationsChanged = false;
                }
                else
                {
                    MobileLogger.Instance.LogInfo("EditPaymentModeViewModel at SavePaymentMode: Nothing changed in billing information.");
                    // An empty form with no existing record needs no server call.
                    isBillingInformationsChanged = false;
                }

                // Rename runs after the billing step, whichever billing branch ran.
                if (IsPaymentModeNameValidToUpdate())
                {
                    if (string.IsNullOrWhiteSpace(CardName))
                    {
                        CardName = null;
                    }

                    // ServerID is not null here, because IsPaymentModeNameValidToUpdate requires
                    // it.
                    UpdatePaymentModeNameAPIRequest uir = new()
                    {
                        NewName = CardName,
                        SimplePayRegistrationId = PaymentMode.ServerID!.Value,
                    };

                    var apiResponse = await _customerAPIService.UpdatePaymentmodeName(uir).ConfigureAwait(false);

                    if (await APIResponseHandler.HandleApiResponse(apiResponse).ConfigureAwait(false))
                    {
                        MobileLogger.Instance.LogInfo("EditPaymentModeViewModel at SavePaymentMode: Updating cardname was successful.");
                        // The local card name and PaymentMode.Name are updated only if a local
                        // card with that LocalID exists.
                        BankCardLite lite = await PassengerLocalDatabaseManager.PassengerLocalDatabase.GetBankCardByIdAsync((int?)PaymentMode.LocalID).ConfigureAwait(false);
                        if (lite != null)
                        {
                            lite.CardName = CardName;
                            await PassengerLocalDatabaseManager.PassengerLocalDatabase.UpdateBankCardAsync(lite).ConfigureAwait(false);
                            PaymentMode.Name = CardName;
                        }

                        // Closes the modal only if a billing step has not already closed it.
                        if (!isModalClosedAlready)
                        {
                            CloseModal();
                        }
                    }
                }
                else if (!isBillingInformationsChanged)
                {
                    MobileLogger.Instance.LogInfo("EditPaymentModeViewModel at SavePaymentMode: Neither change in payment mode's name.");
                    CloseModal();
                }
            }
            catch (Exception exc)
            {
                // Any exception in the save flow is passed to the shared handler with a
                // translation key for the user message.
                CommonRuntimeErrorHandler.HandleRuntimeException(exc, "EditPaymentModeViewModel at SavePaymentMode: Error saving payment mode.", "ErrorMessageOnUpdateBillingInformation");
            }
            finally
            {
                // Runs on success, on failure and on the early return above.
                UnlockUserInterfaceAsync();
            }
        }

        #endregion Repository methods

        #region Helper methods

        /// <summary>
        /// Checks billing name, zip code, city, street and tax number in that order and stops at
        /// the first blank one. Each field's name and translated label are passed to the validator
        /// helper.
        /// </summary>
        public bool CheckRequiredFields()
        {
            if (!FormValidatorHelper.StringPropertyIsNotNullOrWhiteSpace(BillingName, "BillingName", TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LabelBillingName")))
            {
                return false;
            }

            if (!FormValidatorHelper.StringPropertyIsNotNullOrWhiteSpace(BillingAddressZipCode, "BillingAddressZipCode", TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("EditPaymentModeViewZipCode")))
            {
                return false;
            }

            if (!FormValidatorHelper.StringPropertyIsNotNullOrWhiteSpace(BillingAddressCity, "BillingAddressCity", TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("EditPaymentModeViewBillingAddressCity")))
            {
                return false;
            }

            if (!FormValidatorHelper.StringPropertyIsNotNullOrWhiteSpace(BillingAddressStreet, "BillingAddressStreet", TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("EditPaymentModeViewBillingAddressStreet")))
            {
                return false;
            }

            if (!FormValidatorHelper.StringPropertyIsNotNullOrWhiteSpace
                (
                TaxNumber,
                "TaxNumber",
                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("EditPaymentModeView_TaxNumber")
                ))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// True only when all five text fields are blank; the two country selections are not
        /// considered.
        /// </summary>
        private bool IsBillingInfoEmpty()
        {
            return string.IsNullOrWhiteSpace(BillingName)
                && string.IsNullOrWhiteSpace(TaxNumber)
                && string.IsNullOrWhiteSpace(BillingAddressCity)
                && string.IsNullOrWhiteSpace(BillingAddressStreet)
                && string.IsNullOrWhiteSpace(BillingAddressZipCode);
        }

        /// <summary>
        /// Example: a record with id 42 whose five text fields were all cleared in the form is
        /// deleted.
        /// </summary>
        private bool IsBillingInfoValidToDelete()
        {
            if (BillingInformationId != null && BillingInformationId.Value > 0)
            {
                if (IsBillingInfoEmpty())
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// True only for an existing record (id above 0) where at least one text field or country
        /// code differs from the PaymentMode baseline, and where name, zip code, city and street
        /// are not blank.
        /// </summary>
        private bool IsBillingInfoValidToUpdate()
        {
            try
            {
                bool valid = false;
                if (BillingInformationId != null)
                {
                    if (BillingInformationId.Value > 0)
                    {
                        // Strings are compared by plain equality, so null and an empty string
                        // count as different values.
                        if (BillingName != PaymentMode.BillingName ||
                            TaxNumber != PaymentMode.TaxNumber ||
                            BillingAddressCity != PaymentMode.BillingAddressCity ||
                            BillingAddressStreet != PaymentMode.BillingAddressStreet ||
                            BillingAddressZipCode != PaymentMode.BillingAddressZipCode ||
                            SelectedCountry?.CountryCode != PaymentMode.BillingAddressCountry?.CountryCode || 
                            SelectedTaxCountry?.CountryCode != PaymentMode.TaxCountry?.CountryCode
                            )
                        {
                            // Each required field is checked in turn, and the method returns false
                            // at the first blank one.
                            valid = FormValidatorHelper.StringPropertyIsNotNullOrWhiteSpace(BillingName, "BillingName", TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LabelBillingName"));
                            if (!valid)
                            {
                                return false;
                            }

                            valid = FormValidatorHelper.StringPropertyIsNotNullOrWhiteSpace(BillingAddressZipCode, "BillingAddressZipCode", TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("EditPaymentModeViewZipCode"));
                            if (!valid)
                            {
                                return false;
                            }

                            valid = FormValidatorHelper.StringPropertyIsNotNullOrWhiteSpace(BillingAddressCity, "BillingAddressCity", TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("EditPaymentModeViewBillingAddressCity"));
                            if (!valid)
                            {
                                return false;
                            }

                            valid = FormValidatorHelper.StringPropertyIsNotNullOrWhiteSpace(BillingAddressStreet, "BillingAddressStreet", TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("EditPaymentModeViewBillingAddressStreet"));
                            if (!valid)
                            {
                                return false;
                            }

                            if (!valid)
                            {
                                return false;
                            }
                        }
                    }
                }
                // Still false when there is no record id above 0 or when nothing differs from the
                // baseline.
                return valid;
            }
            catch (Exception exc)
            {
                // Any exception here is reported and treated as not valid to update.
                CommonRuntimeErrorHandler.HandleRuntimeException(exc, "Validating billing information to update failed, exception occured", "ErrorMessageOnValidateRegistrationData");
                return false;
            }
        }

        /// <summary>
        /// True for a card with a ServerID and a non-blank CardName that differs from the current
        /// name. Equals is case-sensitive, so "Visa" versus "visa" counts as a rename; clearing the
        /// name never triggers one.
        /// </summary>
        private bool IsPaymentModeNameValidToUpdate()
        {
            if (PaymentMode.PaymentMode == CommonMobileEnumValues.PaymentModeType.Card &&
                PaymentMode.ServerID != null &&
                !string.IsNullOrWhiteSpace(CardName) &&
                (PaymentMode.Name == null || !PaymentMode.Name.Equals(CardName)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when there is no record (id null or 0) and billing name, city, street and zip code
        /// are filled; the tax number is not needed. A negative id matches neither this check nor
        /// the delete or update checks.
        /// </summary>
        private bool IsBillingInfoValidToCreate()
        {
            if (BillingInformationId == null || BillingInformationId.Value == 0)
            {
                if (!string.IsNullOrWhiteSpace(BillingName) &&
                    !string.IsNullOrWhiteSpace(BillingAddressCity) &&
                    !string.IsNullOrWhiteSpace(BillingAddressStreet) &&
                    !string.IsNullOrWhiteSpace(BillingAddressZipCode)
                    )
                {
                    return true;
                }
            }

            return false;
        }

        #endregion Helper methods

        #region Load billing infomations

        /// <summary>
        /// Loads the cash billing record. It writes the baseline into PaymentMode first and then
        /// sets the same values on the form properties, so an untouched form shows no difference.
        /// </summary>
        private async Task GetCashBillingInformationAsync()
        {
            try
            {
                await LockUserInterfaceAsync();
                MobileLogger.Instance.LogInfo("EditPaymentModeViewModel at GetCashBillingInformationAsync: Getting billing information for cash payment mode.");

                // Awaited without ConfigureAwait, so the property updates below resume on the
                // captured context.
                GetBillingInformationAPIResponse apiResponse = await _customerAPIService.GetCashBillingInformation();
                if (await APIResponseHandler.HandleApiResponse(apiResponse))
                {
                    PaymentMode.BillingName = apiResponse.BillingInformation.BillingName;
                    PaymentMode.TaxNumber = apiResponse.BillingInformation.TaxNumber;
                    
                    // The baseline keeps the raw lookup result, which is null for an unknown code,
                    // while the form below falls back to the default country.
                    PaymentMode.TaxCountry = AvailableCountries?.FirstOrDefault(x=> x.CountryCode == apiResponse?.BillingInformation?.TaxNumberCountryCode);

                    BillingInformationId = apiResponse.BillingInformation.Id;
                    BillingName = apiResponse.BillingInformation.BillingName;
                    // Setting TaxNumber here also runs OnTaxNumberChanged, which can schedule an
                    // address lookup for the loaded value.
                    TaxNumber = apiResponse.BillingInformation.TaxNumber;
                    
                    SelectedTaxCountry = AvailableCountries?.FirstOrDefault(x => x.CountryCode == apiResponse?.BillingInformation?.TaxNumberCountryCode);

                    if (SelectedTaxCountry==null)
                    {
                        SelectedTaxCountry = AvailableCountries?.FirstOrDefault(where => where.CountryCode == CommonMobileConstans.DefaultCountryCodeForBillingInformation);
                    }

                    // Passes true so the loaded address becomes both the form values and the
                    // baseline.
                    SetBillingAddresses(true, apiResponse.BillingInformation.AddressCountryCode, apiResponse.BillingInformation.AddressZipCode, apiResponse.BillingInformation.AddressCity, apiResponse.BillingInformation.AddressStreet);
                }
                MobileLogger.Instance.LogInfo("EditPaymentModeViewModel at GetCashBillingInformationAsync: Getting billing information for cash payment mode succeeded.");
            }
            catch (Exception exc)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(exc, "EditPaymentModeViewModel at GetCashBillingInformationAsync: Exception occured at getting billing information for cash payment mode.", "ErrorMessageOnGetBillingInformation");
            }
            finally
            {
                UnlockUserInterfaceAsync();
            }
        }
        /// <summary>
        /// Same flow as the cash load, for the card identified by its server id. The card name is
        /// also copied into both PaymentMode.Name and CardName, and the rename check compares these
        /// two.
        /// </summary>
        private async Task GetCardBillingInformationAsync(long cardId)
        {
            try
            {
                await LockUserInterfaceAsync();
                MobileLogger.Instance.LogInfo($"{nameof(EditPaymentModeViewModel)} at {nameof(GetCardBillingInformationAsync)}: Getting billing information for card: {cardId}");

                GetBillingInformationAPIResponse apiResponse = await _customerAPIService.GetCardBillingInformation(cardId);
                if (await APIResponseHandler.HandleApiResponse(apiResponse))
                {
                    PaymentMode.Name = apiResponse.CardName;
                    PaymentMode.BillingName = apiResponse.BillingInformation.BillingName;
                    PaymentMode.TaxNumber = apiResponse.BillingInformation.TaxNumber;
                    PaymentMode.TaxCountry = AvailableCountries?.FirstOrDefault(x=> x.CountryCode == apiResponse?.BillingInformation?.TaxNumberCountryCode);

                    BillingInformationId = apiResponse.BillingInformation.Id;
                    CardName = apiResponse.CardName;
                    BillingName = apiResponse.BillingInformation.BillingName;
                    TaxNumber = apiResponse.BillingInformation.TaxNumber;
                    SelectedTaxCountry = AvailableCountries?.FirstOrDefault(x => x.CountryCode == apiResponse?.BillingInformation?.TaxNumberCountryCode);

                    if (SelectedTaxCountry == null)
                    {
                        SelectedTaxCountry = AvailableCountries?.FirstOrDefault(where => where.CountryCode == CommonMobileConstans.DefaultCountryCodeForBillingInformation);
                    }

                    SetBillingAddresses(true, apiResponse.BillingInformation.AddressCountryCode, apiResponse.BillingInformation.AddressZipCode, apiResponse.BillingInformation.AddressCity, apiResponse.BillingInformation.AddressStreet);
                }
                MobileLogger.Instance.LogInfo("EditPaymentModeViewModel at GetCardBillingInformationAsync: Getting billing information for bank card succeeded.");
            }
            catch (Exception exc)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(exc, $"{nameof(EditPaymentModeViewModel)} at {nameof(GetCardBillingInformationAsync)}: Exception occured at getting billing information for card: {cardId}", "ErrorMessageOnGetBillingInformation");
            }
            finally
            {
                UnlockUserInterfaceAsync();
            }
        }

        #endregion Load billing infomations

        #region Autofill Invoice Address By Tax Number

        /// <summary>
        /// Looks up company data by tax number, only when the tax country is "HU". It fills the
        /// billing name only if that field is blank, and the address only if all three address
        /// fields are blank, so typed values are never overwritten. It does not lock the UI.
        /// </summary>
        private async Task GetBillingAddressByTaxNumber()
        {
            if (SelectedTaxCountry == null || SelectedTaxCountry.CountryCode != "HU")
            {
                MobileLogger.Instance.LogInfo($"{nameof(EditPaymentModeViewModel)} at {nameof(GetBillingAddressByTaxNumber)}: No need to validate Tax number, because the Tax number is not hungarian. SelectedTaxCountry: {SelectedTaxCountry?.ToDebugString()}");
                return;
            }

            try
            {
                MobileLogger.Instance.LogInfo($"{nameof(EditPaymentModeViewModel)} at {nameof(GetBillingAddressByTaxNumber)}: Getting billing details and validating tax number for: {TaxNumber}");
                GetInvoiceAddressAPIResponse apiResponse = await _customerAPIService.GetBillingAddressByTaxNumber(TaxNumber);
                // Uses the response handler variant that returns a plain bool and is not awaited,
                // unlike the load methods.
                if (APIResponseHandler.HandleApiResponseWithoutUserDialog(apiResponse))
                {
                    if (string.IsNullOrWhiteSpace(BillingName))
                    {
                        // The company name goes into the baseline too, so a billing name filled
                        // only this way does not by itself count as a change on save.
                        PaymentMode.BillingName = apiResponse.CompanyName;
                        BillingName = apiResponse.CompanyName;
                    }

                    if (apiResponse.Address != null && CanUpdateInvoiceAddresses())
                    {
                        MobileLogger.Instance.LogInfo($"{nameof(EditPaymentModeViewModel)} at {nameof(GetBillingAddressByTaxNumber)}: Returned address by tax number: {apiResponse.Address?.ToDebugString()}");
                        // Passes false, so a filled-in address stays a difference from the
                        // baseline and counts as an edit when saving.
                        SetBillingAddresses(false, apiResponse.Address!.CountryCode, apiResponse.Address.ZipCode, apiResponse.Address.City, apiResponse.Address.Street);
                    }
                }
            }
            catch (Exception exc)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(exc, "EditPaymentModeViewModel at GetBillingAddressByTaxNumber: Could not validate Tax number, neither get billing details by tax number, exception occured", "EditPaymentModeViewModelCouldNotGetBillingDetailsByTaxNumber");
            }
        }

        /// <summary>
        /// True only when zip code, city and street are all blank; one typed value blocks the whole
        /// autofill.
        /// </summary>
        private bool CanUpdateInvoiceAddresses()
        {
            return string.IsNullOrWhiteSpace(BillingAddressZipCode) &&
                    string.IsNullOrWhiteSpace(BillingAddressCity) &&
                    string.IsNullOrWhiteSpace(BillingAddressStreet);
        }

        #endregion Autofill Invoice Address By Tax Number

        #region Modal methods

        /// <summary>
        /// Pops the modal on the main thread, because the save path calls this after
        /// ConfigureAwait(false) continuations. If Navigation is null, nothing happens.
        /// </summary>
        private void CloseModal()
        {
            try
            {
                MobileLogger.Instance.LogInfo("EditPaymentModeViewModel at CloseModal: Closing modal");

                //Close dalog in main thread
                Application.Current.Dispatcher.Dispatch(() =>
                {
                    Navigation?.PopModalAsync();
                });
            }
            catch (Exception exc)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(exc, "EditPaymentModeViewModel at CloseModal: Exception occured at closing EditPaymentModeViewModel modal.", "ErrorClose");
            }
        }

        /// <summary>
        /// Opens the autocomplete modal and hands it a callback that writes the chosen address back
        /// into this form.
        /// </summary>
        private void OpenAddressAutoCompletePage()
        {
            try
            {
                MobileLogger.Instance.LogInfo("EditPaymentModeViewModel at OpenAddressAutoCompletePage: Opening address autocomplete page");

                Navigation.PushModalAsync<AutoCompleteSelectorViewModel>((vm, page) =>
                {
                    vm.Initalize(OnAddressSelectedFromAutoCompletePage);
                });
            }
            catch (Exception exc)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(exc, "EditPaymentModeViewModel at OpenAddressAutoCompletePage: Could not open Address Autocomplete page, exception occured", "EditPaymentModeViewCouldNotOpenAddressAutocompletePage");
            }
        }

        /// <summary>
        /// Keeps the current address country and appends the house number to the street, e.g.
        /// "Main" and "12" give "Main 12". It passes false, so the baseline is left unchanged.
        /// </summary>
        private void OnAddressSelectedFromAutoCompletePage(AddressServiceArea selectedAddress)
        {
            try
            {
                MobileLogger.Instance.LogInfo($"{nameof(EditPaymentModeViewModel)} at {nameof(OnAddressSelectedFromAutoCompletePage)}: Selected Address from autocomplete page is: {selectedAddress?.ToDebugString()}");

                if (selectedAddress == null)
                {
                    MobileLogger.Instance.LogWarning("EditPaymentModeViewModel at OnAddressSelectedFromAutoCompletePage: The selected address was null!");
                    return;
                }

                SetBillingAddresses(false, SelectedCountry?.CountryCode, selectedAddress.ZipCode, selectedAddress.City, selectedAddress.Street, selectedAddress.Number);
            }
            catch (Exception exc)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(exc, "EditPaymentModeViewModel at OnAddressSelectedFromAutoCompletePage: Could not set selected address from autocomplete page, exception occured", "EditPaymentModeViewCouldNotSetAddress");
            }
        }

        #endregion Modal methods

        #region Helper events

        /// <summary>
        /// Delays the lookup until the tax number has stayed the same for about one second. Values
        /// that are blank or shorter than 11 characters return before the token is replaced, so
        /// they do not cancel a lookup that is already waiting. Example: entering an 11-character
        /// value and then a 12-character one within a second schedules two timers, and only the
        /// second one finds its token current.
        /// </summary>
        private void OnTaxNumberChanged(string value)
        {
            if (string.IsNullOrWhiteSpace(value) || value.Length < 11)
            {
                return;
            }

            var id = Guid.NewGuid();
            // Each long enough change gets a fresh token, which makes any earlier timer's token
            // stale.
            _taxNumberChangeId = id;

            var dispatcher = Dispatcher.GetForCurrentThread();
            // Without a dispatcher on this thread no timer can be started, so the change gets no
            // delayed lookup.
            if (dispatcher == null)
            {
                return;
            }

            // Returning false stops the timer after its first tick, so each change fires at most
            // once.
            dispatcher.StartTimer(TimeSpan.FromMilliseconds(1000), () =>
            {
                StartGettingBillingAddressByTaxNumber(id);
                return false;
            });
        }

        private void StartGettingBillingAddressByTaxNumber(Guid id)
        {
            // A newer change has replaced the token, so this delayed lookup is dropped.
            if (_taxNumberChangeId != id)
            {
                return;
            }
            // Not awaited; the lookup method catches and reports its own exceptions.
            GetBillingAddressByTaxNumber();
        }

        #endregion Helper events
    }
