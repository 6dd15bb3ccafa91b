/*
 * Refreshes the passenger's bank cards and vouchers from the server's after-login start data,
 * copies them into the local database and keeps the stored default payment mode in line with the
 * cards that remain. RefreshBankCardsAndVouchersAsync runs the flow: it uses the start data it is
 * given or fetches it, replaces both local lists at the same time, rereads the cards, then either
 * auto-selects a card as default or clears a card default that no longer holds. The default
 * payment mode lives in a preference cache shared through GetDefaultPaymentMode and
 * SetDefaultPaymentMode.
 */
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.PassengerApp.Cache;
using QuateRen.PelraNex.Mobile.PassengerApp.Constans;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using QuateRen.PelraNex.Mobile.PassengerApp.UIHelper;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerAfterLoginStartData;
using QuateRen.PelraNex.Mobile.PassengerApp.Managers;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices.Sensors;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static QuateRen.PelraNex.Mobile.Common.Extensions.ObjectExtensions;
using static QuateRen.PelraNex.Mobile.Common.Logging.MobileLogger;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Logic
{
    public static class FinancialLogic
    {
        private static readonly PassengerAppPreferenceCache _cache;

        /// <summary>
        /// Runs once before any member is first used, so every method reads and writes the same
        /// resolved cache instance.
        /// </summary>
        static FinancialLogic()
        {
            _cache = Resolver.Resolve<PassengerAppPreferenceCache>();
        }

        public static Task<RefreshBankCardsAndVouchersResult> RefreshBankCardsAndVouchersAsync() =>
            RefreshBankCardsAndVouchersAsync(null);

        /// <summary>
        /// Returns null when fetched start data fails the API response check, or when an exception
        /// occurs before the result is built. An exception after that point is logged, and the
        /// result already built is still returned, even though the local lists or the default may
        /// not have been updated.
        /// </summary>
        public static async Task<RefreshBankCardsAndVouchersResult> RefreshBankCardsAndVouchersAsync(GetAfterLoginStartDataAPIResponse loginStartData)
        {
            RefreshBankCardsAndVouchersResult result = null;

            try
            {
                Instance.LogInfo($"FinancialLogic at RefreshBankCardsAndVouchersAsync: Method entered.");
                var apiService = Resolver.Resolve<CustomerAPIService>();

                // A caller that already holds start data passes it in to avoid a second request;
                // only fetched data goes through the response check.
                if (loginStartData == null)
                {
                    loginStartData = await apiService.GetAfterLoginStartData();
                    if (!APIResponseHandler.HandleApiResponseWithoutUserDialog(loginStartData))
                    {
                        Instance
                            .LogError("FinancialLogic at RefreshBankCardsAndVouchersAsync: Failed to retrieve bank cards and vouchers.");
                        return null;
                    }
                }

                result = new RefreshBankCardsAndVouchersResult
                {
                    HasAnyBankCards = loginStartData.BankCards != null && loginStartData.BankCards.Any(),
                    NoBankCardsMessage =
                        TranslationManager.InstanceInIOCContainer
                            .GetTranslationByKeyForCurrentCulture(
                                "ContentNoBankCardRegistered"),
                    HasExpiredBankCard = loginStartData.HasExpiredBankCard,
                    HasExpiredBankCardMessage = loginStartData.HasExpiredBankCardMessage
                };

                // Cards and vouchers are written concurrently. A null list in the start data skips
                // its replacement, so the local rows from the previous refresh stay.
                await Task.WhenAll(
                    ReplaceBankCardsAsync(loginStartData.BankCards),
                    ReplaceVouchersAsync(loginStartData.Vouchers)
                );

                // The cards are reread from the database rather than taken from the start data, so
                // the LocalID values assigned by the local store are there for ordering and for
                // the default item.
                BankCardLite[] cardsAfterReplacement =
                    await PassengerLocalDatabaseManager.PassengerLocalDatabase.GetBankCardsAsync();

                var defaultPaymentMode = GetDefaultPaymentMode();

                // A default that is not a card is left untouched. Only a missing default leads to
                // auto-selection, and only a card default is checked against the current cards.
                if (defaultPaymentMode == null && cardsAfterReplacement.Any())
                {
                    AutoSelectBankCardAsDefaultPaymentMode(cardsAfterReplacement);
                }
                else if (defaultPaymentMode?.PaymentMode == CommonMobileEnumValues.PaymentModeType.Card)
                {
                    // The card default is cleared without choosing a replacement; the next refresh
                    // then finds no default and, if cards exist, auto-selects one.
                    if (loginStartData.IsPrimaryBankCardExpired ||
                        !cardsAfterReplacement.Any(x => x.ServerID == defaultPaymentMode.ServerID))
                    {
                        // either server says primary card is expired / missing
                        // or local list no longer has the card chosen by user
                        SetDefaultPaymentMode(null);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from fetching, translation, database writes or default handling stop
                // here and are not passed on to the caller.
                MobileLogger.Instance
                    .LogException(ex, "FinancialLogic at RefreshBankCardsAndVouchersAsync: Failed to refresh bank cards and vouchers.");
            }

            MobileLogger.Instance
                .LogInfo($"FinancialLogic at RefreshBankCardsAndVouchersAsync: Method finished.");

            return result;
        }

        public static PaymentModeItem GetDefaultPaymentMode()
        {
            return _cache.DefaultPaymentMode;
        }

        public static void SetDefaultPaymentMode(PaymentModeItem selectedPaymentMode)
        {
            _cache.DefaultPaymentMode = selectedPaymentMode;
        }

        private static Task ReplaceBankCardsAsync(IEnumerable<BankCardInfo> bankCards)
        {
            // Null leaves the stored cards as they are, while an empty list is still handed to the
            // database replacement.
            if (bankCards == null)
                return Task.CompletedTask;

            // Blank or whitespace-only card names are stored as null.
            return PassengerLocalDatabaseManager.PassengerLocalDatabase.ReplaceAvailableBankCardsAsync(
                bankCards
                    .Select(bc => new BankCardLite
                    {
                        ServerID = bc.Id,
                        CardExpiryDate = bc.CardExpiryDate,
                        MaskedCardNumber = bc.MaskedCardNumber,
                        IsPrimary = bc.IsPrimary,
                        CardName = string.IsNullOrWhiteSpace(bc.CardName)
                            ? null
                            : bc.CardName
                    })
                    .ToArray());
        }

        private static Task ReplaceVouchersAsync(IEnumerable<VoucherInfo> vouchers)
        {
            if (vouchers == null)
                return Task.CompletedTask;

            return PassengerLocalDatabaseManager.PassengerLocalDatabase.ReplaceAvailableVouchersAsync(
                vouchers
                    .Select(k => new VoucherLite()
                    {
                        Name = k.Name,
                        ServerID = k.Id,
                        Amount = k.Amount,
                        Currency = k.Currency,
                        IsPrimary = k.IsPrimary,
                        ExpDate = k.ValidTo
                    })
                    .ToArray());
        }

        private static void AutoSelectBankCardAsDefaultPaymentMode(BankCardLite[] bankCards)
        {
            if (bankCards == null || !bankCards.Any())
                return;

            // Only cards whose expiry date is not yet past in UTC can be chosen, and they are
            // ordered by local id. For example, with cards of LocalID 3 (primary, expired), 5 and
            // 7 (valid, not primary), card 3 is filtered out and card 5 becomes the default.
            var ordered = bankCards
                .Where(bc => bc.CardExpiryDate >= DateTime.UtcNow)
                .OrderBy(bc => bc.LocalID)
                .ToArray();

            // A valid primary card wins over any lower local id; if no valid card is primary, the
            // lowest local id is taken.
            var selected = ordered.FirstOrDefault(bc => bc.IsPrimary) ?? ordered.FirstOrDefault();
            if (selected == null)
            {
                // No non‑expired cards at all – do not set anything
                return;
            }


            var paymentModeItem = new PaymentModeItem
            {
                PaymentMode = CommonMobileEnumValues.PaymentModeType.Card,
                CardNumber = selected.MaskedCardNumber,
                Name = selected.CardName,
                LocalID = selected.LocalID,
                ServerID = selected.ServerID
            };

            SetDefaultPaymentMode(paymentModeItem);
        }
    }
}
