/*
 * Static payment helpers that resolve their services from the IOC container. One is a poll
 * function returning card-registration progress. The other copies the server's B2B payment options
 * for the user's phone number into the local database and keeps the default payment mode in line
 * with them. After replacing the server-allocated B2B rows, it makes the first stored B2B option
 * the default when none is set, or clears a B2B default whose asset id the server no longer
 * returns. It reports success as a bool and logs exceptions instead of rethrowing them.
 */
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.PassengerApp.Cache;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase;
using QuateRen.PelraNex.Mobile.PassengerApp.Managers;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using System.Linq;
using System.Threading.Tasks;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Logic
{
    public class PaymentLogic
    {

        #region Poll Functions

        /// <summary>
        /// Has the poll-function signature, but the parameters are not read; the result comes
        /// straight from CustomerAPIService.
        /// </summary>
        public static async Task<IPollFactoryResult> PollSimplePayCardRegistrationProgress(object[] parameters)
        {
            MobileLogger.Instance.LogInfo($"{nameof(PaymentLogic)} at {nameof(PollSimplePayCardRegistrationProgress)}: Getting simplepay card registration progress.");
            var service = Resolver.Resolve<CustomerAPIService>();
            return await service.PollCardRegistrationProgress();

        }

        #endregion

        public static async Task<bool> GetB2BPaymentModesFromServerAsync()
        {
            try
            {
                MobileLogger.Instance.LogInfo($"{nameof(PaymentLogic)} at {nameof(GetB2BPaymentModesFromServerAsync)}: Getting B2B payment modes from server started");
                var service = Resolver.Resolve<PaymentAPIService>();
                var preferenceCache = Resolver.Resolve<PassengerAppPreferenceCache>();
                // The phone number from the preference cache keys the lookup, and the response is
                // checked without a dialog being shown to the user.
                var apiResponse = await service.GetB2BPaymentOptionsByPhoneNumber(preferenceCache.PhoneNumber);


                if (APIResponseHandler.HandleApiResponseWithoutUserDialog(apiResponse))
                {
                    MobileLogger.Instance.LogInfo($"{nameof(PaymentLogic)} at {nameof(GetB2BPaymentModesFromServerAsync)}: Getting B2B payment modes from server sucessed, saving them to local database.");

                    // Maps each server option to a local row: the Card asset type maps to Card and
                    // every other type to CustomerCode, and server rows are marked neither custom
                    // nor primary. A null option list stays null through the ?. operators.
                    var b2BPaymentOptionsFromServer = apiResponse.B2BPaymentOptions?.Select(z => new B2BPaymentOptionLite()
                    {
                        AssetId = z.AssetId,
                        PartnerName = z.PartnerName,
                        Type = z.AssetType == ServiceData.DTOs.B2BPayment.CustomerAssetType.Card ? ((short)Common.Entities.CommonMobileEnumValues.B2BPaymentOptionType.Card) : ((short)Common.Entities.CommonMobileEnumValues.B2BPaymentOptionType.CustomerCode),
                        IsCustom = false,
                        IsPrimary = false
                    })?.ToList();

                    // When the server sent no list, null is passed to the replace.
                    await PassengerLocalDatabaseManager.PassengerLocalDatabase.ReplaceServerAllocatedB2BPaymentOptions(b2BPaymentOptionsFromServer?.ToArray());

                    //If there is a default payment mode selected and that is B2B
                    var defaultPaymentMode = FinancialLogic.GetDefaultPaymentMode();
                    // Read after the replace, so the default is chosen from the store's updated
                    // contents.
                    var b2bPaymentModesInLocalDatabase = await PassengerLocalDatabaseManager.PassengerLocalDatabase.GetB2BPaymentOptionsAsync();

                    // With no default set and at least one stored B2B option, the first returned
                    // option becomes the default. Only B2BPaymentData is filled, and the billing,
                    // card, server id and tax fields are left null.
                    if (defaultPaymentMode == null && b2bPaymentModesInLocalDatabase != null && b2bPaymentModesInLocalDatabase.Any())
                    {
                        var defaultB2bPaymentOption = b2bPaymentModesInLocalDatabase.First();
                        FinancialLogic.SetDefaultPaymentMode(new Common.Entities.PaymentModeItem()
                        {
                            PaymentMode = Common.Entities.CommonMobileEnumValues.PaymentModeType.B2B,
                            LocalID = defaultB2bPaymentOption.LocalID,
                            Name = defaultB2bPaymentOption.CustomName,
                            B2BPaymentData = new Common.Entities.UIB2BPaymentData()
                            {
                                AssetId = defaultB2bPaymentOption.AssetId,
                                Type = (Common.Entities.CommonMobileEnumValues.B2BPaymentOptionType)defaultB2bPaymentOption.Type,
                                LastUsed = defaultB2bPaymentOption.LastUsed,
                                PartnerName = defaultB2bPaymentOption.PartnerName

                            },
                            BillingAddressCity = null,
                            BillingAddressCountry = null,
                            BillingAddressStreet = null,
                            BillingAddressZipCode = null,
                            BillingName = null,
                            CardNumber = null,
                            Disabled = false,
                            IsSelected = false,
                            ServerID = null,
                            TaxNumber = null
                        });
                    }
                    else
                    {
                        if (defaultPaymentMode != null && defaultPaymentMode.PaymentMode == Common.Entities.CommonMobileEnumValues.PaymentModeType.B2B)
                        {
                            // An existing B2B default is cleared when the server list is null or
                            // when no returned AssetId matches it after trimming both sides; for
                            // example, " A1 " matches "A1". A null AssetId on either side throws,
                            // and the catch below reports it.
                            if (apiResponse.B2BPaymentOptions == null || apiResponse.B2BPaymentOptions.Any(x => x.AssetId.Trim() == defaultPaymentMode.B2BPaymentData.AssetId.Trim()) == false)
                            {
                                FinancialLogic.SetDefaultPaymentMode(null);
                            }
                        }
                    }

                    MobileLogger.Instance.LogInfo($"{nameof(PaymentLogic)} at {nameof(GetB2BPaymentModesFromServerAsync)}: Saving B2B ppayment options to local database sucessed.");
                }
                else
                {
                    // On a failed response, the replace is still called with null before returning
                    // false, and the default payment mode is left unchanged.
                    await PassengerLocalDatabaseManager.PassengerLocalDatabase.ReplaceServerAllocatedB2BPaymentOptions(null);
                    MobileLogger.Instance.LogError($"{nameof(PaymentLogic)} at {nameof(GetB2BPaymentModesFromServerAsync)}: Could not get B2B payment options from server, API call was unsuccess.");
                    return false;
                }

                return true;
            }
            catch (System.Exception ex)
            {

                // Any exception, including one from the database or FinancialLogic calls, is
                // logged and reported as false; rows already replaced before the failure stay
                // stored.
                MobileLogger.Instance.LogException(ex, $"{nameof(PaymentLogic)} at {nameof(GetB2BPaymentModesFromServerAsync)}: Could not get B2B payment options from server, exception occured.");
                return false;
            }

        }
    }
}
