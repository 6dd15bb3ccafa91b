/*
 * Builds the main screen's payment, voucher and ability choices and keeps related selection flags,
 * map position and GPS correction state in step. RefreshPaymentModes is the hub: it pulls B2B and
 * card/voucher data from the server, reloads bank cards, vouchers and B2B options from the local
 * database into the view model's collections, and assembles AvailablePaymentModes from them. It
 * then starts, without awaiting, a prompt about missing or expired bank cards, limited by flags in
 * the runtime cache. The offer and extra-ability methods mark items selected according to
 * SelectedOffer's DriverAbilityId. The map helpers funnel every position into CustomMapSpan.
 */
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Entities.LocalDatabase;
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase;
using QuateRen.PelraNex.Mobile.PassengerApp.Logic;
using QuateRen.PelraNex.Mobile.PassengerApp.Managers;
using QuateRen.PelraNex.Mobile.PassengerApp.UIHelper;
using QuateRen.PelraNex.Mobile.PassengerApp.Views;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Maps;
using System.Collections.ObjectModel;
using System.ComponentModel;
using static QuateRen.PelraNex.Mobile.Common.Entities.CommonMobileEnumValues;
using static QuateRen.PelraNex.Mobile.PassengerApp.Entites.PassengerAppEnumValues;

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;

public partial class MainScreenViewModel : ViewModel
{
	/// <summary>
	/// Mirrors the local B2B options into AvailableB2BOptions. A null result from the database
	/// leaves the property null rather than empty, and RefreshPaymentModes substitutes an empty
	/// collection for it. Any exception goes to CommonRuntimeErrorHandler, so callers never see it.
	/// </summary>
	private async Task SetAvailableB2BPaymentOptionsFromLocalDatabaseAsync()
	{
		try
		{
			MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(SetAvailableB2BPaymentOptionsFromLocalDatabaseAsync)}: Getting available B2B payment options from local database");

			B2BPaymentOptionLite[] b2bOptions = await PassengerLocalDatabaseManager.PassengerLocalDatabase.GetB2BPaymentOptionsAsync();

			if (b2bOptions is null)
			{
				AvailableB2BOptions = null;
			}
			else
			{
				AvailableB2BOptions = new ObservableCollection<B2BPaymentOptionLite>(b2bOptions);
			}

			// The null-conditional call lets a null AvailableB2BOptions be logged without
			// throwing.
			MobileLogger.Instance.LogInfo(
                $"{nameof(MainScreenViewModel)} at {nameof(SetAvailableB2BPaymentOptionsFromLocalDatabaseAsync)}: Sucessed. {nameof(AvailableB2BOptions)}: {AvailableB2BOptions?.ToDebugString()}");
		}
		catch (Exception ex)
		{
			CommonRuntimeErrorHandler.HandleRuntimeException(
				ex,
				$"{nameof(MainScreenViewModel)} at {nameof(SetAvailableBankCardsFromLocalDatabaseAsync)}: Exception occured at getting and setting available bankcards from localdatabase",
				nameof(MainScreenViewModelResources.MainScreenViewModelCouldNotSetBankCards));
		}
	}

    /// <summary>
    /// The order matters. Server refreshes must finish before the local reads, or the lists would
    /// show stale data. SelectedPaymentModeItem must be set before the card loop, because each
    /// card's IsSelected is computed against its ServerID.
    /// </summary>
    private async Task RefreshPaymentModes()
	{
		// AZ első lépésben frissítjük a B2B metódusokat szerverről
		await PaymentLogic.GetB2BPaymentModesFromServerAsync();

        // Ezután frissítjük a szerverről a saját fizetési módokat
        RefreshBankCardsAndVouchersResult refreshResult = await FinancialLogic.RefreshBankCardsAndVouchersAsync();

		// Először beálítom alapból készpénzre
		SelectedPaymentModeItem = FinancialLogic.GetDefaultPaymentMode() ?? new PaymentModeItem()
		{
			PaymentMode = PaymentModeType.Cash
		};

		//Frissítem lokálból, hogy lehessen látni, ha sikerült
		await SetAvailableBankCardsFromLocalDatabaseAsync();
		await SetAvailableVouchersFromLocalDatabaseAsync();
		await SetAvailableB2BPaymentOptionsFromLocalDatabaseAsync();

		// Cash always comes first, so the list is never empty even with no cards or B2B options.
		List<PaymentModeItem> uiPaymentModes = new List<PaymentModeItem>();

		uiPaymentModes.Add(new PaymentModeItem()
		{
			PaymentMode = PaymentModeType.Cash
		});

        // AvailableBankCards is enumerated without a null check, so this loop throws if the bank
        // card load left it null.
        foreach (BankCardLite bankCard in AvailableBankCards)
		{
			// A card is shown but disabled once its expiry date is earlier than the current local
			// time. For example, a card expiring at midnight on the first of a month is disabled
			// from that moment on. Only one card can match a non-null selected ServerID unless
			// cards share an ID.
			uiPaymentModes.Add(new PaymentModeItem()
			{
				ServerID = bankCard.ServerID,
				Disabled = bankCard.CardExpiryDate < DateTime.Now,
				IsSelected = SelectedPaymentModeItem.ServerID == bankCard.ServerID,
				LocalID = bankCard.LocalID,
				CardNumber = bankCard.MaskedCardNumber,
				Name = bankCard.CardName,
				PaymentMode = PaymentModeType.Card
			});

		}

		// The empty fallback lets a null B2B collection contribute nothing. With one expired card
		// and one B2B option, the result has three items: Cash, the disabled Card, then B2B.
		foreach (B2BPaymentOptionLite b2bPaymentOption in AvailableB2BOptions ?? new ObservableCollection<B2BPaymentOptionLite>())
		{
			// The stored Type value is cast straight to B2BPaymentOptionType, so it must match
			// that enum's numbering.
			uiPaymentModes.Add(new PaymentModeItem()
			{
				PaymentMode = PaymentModeType.B2B,
				LocalID = b2bPaymentOption.LocalID,
				B2BPaymentData = new UIB2BPaymentData()
				{

					LastUsed = b2bPaymentOption.LastUsed,
					AssetId = b2bPaymentOption.AssetId,
					Type = (B2BPaymentOptionType)b2bPaymentOption.Type,
					PartnerName = b2bPaymentOption.PartnerName
				},
				Name = b2bPaymentOption.CustomName
			});
		}

		// Replacing the whole collection, rather than editing it, hands bindings a fresh instance.
		AvailablePaymentModes = new ObservableCollection<PaymentModeItem>(uiPaymentModes);

		// The notification runs fire-and-forget so the refresh returns before any dialog is
		// answered. Its exceptions are caught inside that method.
		_ = NotifyUserOfBankCardPairOrExpiredBankCardAsync(refreshResult);
	}

	/// <summary>
	/// Prompts at most once per runtime-cache lifetime. Once either dialog's flag is set, later
	/// calls return before both checks. Within one call, the no-card dialog and the expired-card
	/// dialog can both appear, one after the other. A freshly registered user never gets either
	/// dialog.
	/// </summary>
	private async Task NotifyUserOfBankCardPairOrExpiredBankCardAsync(RefreshBankCardsAndVouchersResult refreshResult)
	{
		try
		{
			if (_runtimeCache.GetBoolValueSafe(PassengerAppRuntimeCacheKeyValues.IsFreshRegisteredUser.ToString(), false))
			{
                MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(NotifyUserOfBankCardPairOrExpiredBankCardAsync)}: The user is freshly registered user, app does not displaying the bankcard alerter dialogs.");
				return;
            }

			// This flag stops the expired-card prompt too, not just the no-card prompt, because
			// the method returns here.
			if (_runtimeCache.GetBoolValueSafe(PassengerAppRuntimeCacheKeyValues.IsNoBankCardDialogDisplayedAlready.ToString(), false))
			{
                MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(NotifyUserOfBankCardPairOrExpiredBankCardAsync)}: The no bank card attached notifier dialog has displayed already, dismissing.");
                return;
            }

			if (_runtimeCache.GetBoolValueSafe(PassengerAppRuntimeCacheKeyValues.IsExpiredBankCardDialogDisplayedAlready.ToString(), false))
			{
                MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(NotifyUserOfBankCardPairOrExpiredBankCardAsync)}: The expired bank card notifier dialog has displayed already, dismissing.");
                return;
            }

			// A null result means nothing is known about the cards, so nothing is shown. This
			// check comes after the flags, so it does not affect them.
			if (refreshResult == null)
				return;

			if (!refreshResult.HasAnyBankCards)
			{
				bool userWantsToRegisterBankCard = await DialogHelper.DisplayYesNoDialogWithSwappedColors(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture(nameof(PelraNexTranslationResources.TitleNoBankCardRegistered)),
					refreshResult.NoBankCardsMessage,
					TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture(nameof(PelraNexTranslationResources.ButtonCardRegister)),
					TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture(nameof(PelraNexTranslationResources.ButtonNoCardRegister)));

				// The flag is set after the user answers, whichever button was pressed. The dialog
				// therefore won't reappear even if the user declined.
				_runtimeCache.AddValueToCache(PassengerAppRuntimeCacheKeyValues.IsNoBankCardDialogDisplayedAlready.ToString(), true);
				if (userWantsToRegisterBankCard)
				{
					MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(NotifyUserOfBankCardPairOrExpiredBankCardAsync)}: User accepted the invitation to register the bank card from main screen dialog");
					// OpenFinancesModal is marshalled to the main thread because this method can
					// continue on a background thread after the awaited dialog. Without a return
					// here, an expired-card prompt can still follow.
					await Device.InvokeOnMainThreadAsync(() => OpenFinancesModal());                    
				}
				else
				{
					MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(NotifyUserOfBankCardPairOrExpiredBankCardAsync)}: User declined the bank card registration dialog");
				}
			}

			if (refreshResult.HasExpiredBankCard)
			{
                MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(NotifyUserOfBankCardPairOrExpiredBankCardAsync)}: The user has expired bank card paired.");

                bool userWantsToRenewBankCard = await DialogHelper.DisplayYesNoDialogWithSwappedColors(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture(nameof(PelraNexTranslationResources.TitleBankCardExpired)),
					refreshResult.HasExpiredBankCardMessage,
					TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture(nameof(PelraNexTranslationResources.ButtonRenewBankCard)),
					TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture(nameof(PelraNexTranslationResources.ButtonNoCardRegister)));


				_runtimeCache.AddValueToCache(PassengerAppRuntimeCacheKeyValues.IsExpiredBankCardDialogDisplayedAlready.ToString(), true);
				if (userWantsToRenewBankCard)
				{
					MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(NotifyUserOfBankCardPairOrExpiredBankCardAsync)}: User accepted the expired bank card renewal request from main screen dialog");
					// Returning here is the last step either way; it only skips the decline log.
					await Device.InvokeOnMainThreadAsync(() => OpenFinancesModal());
					return;
				}
				else
				{
					MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(NotifyUserOfBankCardPairOrExpiredBankCardAsync)}: User declined the expired bank card renewal request.");
				}
			}

		}
		catch (Exception exc)
		{
			MobileLogger.Instance.LogException(exc, $"{nameof(MainScreenViewModel)} at {nameof(NotifyUserOfBankCardPairOrExpiredBankCardAsync)}: Could not notify user of expired bank card, neither not paired bankccard, exception occured");
		}
	}

	/// <summary>
	/// Reloads vouchers the same way as the B2B options: a null from the database gives a null
	/// collection. Every reload clears the voucher selection.
	/// </summary>
	private async Task SetAvailableVouchersFromLocalDatabaseAsync()
	{
		try
		{
			MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(SetAvailableVouchersFromLocalDatabaseAsync)}: Getting available Vouchers from local database");

			VoucherLite[] vouchers = await PassengerLocalDatabaseManager.PassengerLocalDatabase.GetVouchersAsync();

			if (vouchers is null)
			{
				AvailableVouchers = null;
			}
			else
			{
				AvailableVouchers = new ObservableCollection<VoucherLite>(vouchers);
			}
            // The selection is cleared before logging, so the log's SelectedVoucher part is always
            // empty.
            SelectedVoucher = null;
            MobileLogger.Instance.LogInfo(
				$"{nameof(MainScreenViewModel)} at {nameof(SetAvailableVouchersFromLocalDatabaseAsync)}: Sucessed. {nameof(AvailableVouchers)}: {AvailableVouchers?.ToDebugString()}, {nameof(SelectedVoucher)}: {SelectedVoucher?.ToDebugString()}");
		}
		catch (Exception ex)
		{
			CommonRuntimeErrorHandler.HandleRuntimeException(
				ex,
				$"{nameof(MainScreenViewModel)} at {nameof(SetAvailableBankCardsFromLocalDatabaseAsync)}: Exception occured at getting and setting available bankcards from localdatabase",
				nameof(MainScreenViewModelResources.MainScreenViewModelCouldNotSetBankCards));
		}
	}

	/// <summary>
	/// Loads car and extra abilities with two separate queries. Extra abilities are wrapped as
	/// MultiAbilityItem so they can carry selection state.
	/// </summary>
	private async Task SetAvailableAbilitiesFromLocalDatabaseAsync()
	{
		try
		{
			MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(SetAvailableAbilitiesFromLocalDatabaseAsync)}: Getting available Abilites from local database");

			AbilityLite[] carAbilitesInLocalDB = await PassengerLocalDatabaseManager.PassengerLocalDatabase.GetAbilitiesAsync(AbilityType.CarAbility);
			AbilityLite[] extraAbilitesInLocalDB = await PassengerLocalDatabaseManager.PassengerLocalDatabase.GetAbilitiesAsync(AbilityType.ExtraAbility);


			if (carAbilitesInLocalDB is null)
			{
				AvailableCarAbilities = null;
			}
			else
			{
				AvailableCarAbilities = new ObservableCollection<AbilityLite>(carAbilitesInLocalDB);
			}

			if (extraAbilitesInLocalDB is null)
			{
				AvailableExtraAbilities = null;
			}
			else
			{
				// An ability whose ServerID equals the selected offer's DriverAbilityId starts
				// selected and locked, because IsToggleable is the exact negation of IsSelected.
				// With no selected offer, an item with a ServerID value ends up unselected and
				// toggleable.
				AvailableExtraAbilities = new ObservableCollection<MultiAbilityItem>(extraAbilitesInLocalDB.Select(r => new MultiAbilityItem()
				{
					AbilityType = r.AbilityType,
					CommonName = r.CommonName,
					DisplayName = r.DisplayName,
					LocalID = r.LocalID,
					ServerID = r.ServerID,
					IsSelected = SelectedOffer?.DriverAbilityId == r?.ServerID,
					IsToggleable = SelectedOffer?.DriverAbilityId != r?.ServerID
				}));
			}

			MobileLogger.Instance.LogInfo(
				$"{nameof(MainScreenViewModel)} at {nameof(SetAvailableAbilitiesFromLocalDatabaseAsync)}: Sucessed. {nameof(AvailableCarAbilities)}: {AvailableCarAbilities?.ToDebugString()}, {nameof(AvailableExtraAbilities)}: {AvailableExtraAbilities?.ToDebugString()}");
		}
		catch (Exception ex)
		{
			CommonRuntimeErrorHandler.HandleRuntimeException(
				ex,
				$"{nameof(MainScreenViewModel)} at {nameof(SetAvailableBankCardsFromLocalDatabaseAsync)}: Exception occured at getting and setting available bankcards from localdatabase",
				nameof(MainScreenViewModelResources.MainScreenViewModelCouldNotSetBankCards));
		}
	}

	/// <summary>
	/// A null offer returns early and leaves every IsSelected flag as it was.
	/// </summary>
	private void UpdateAvailableOffersBySelectedOffer(OrdererCarTypeSelectorItem? value)
	{
		try
		{
			if (value == null)
				return;
			// The lock is shared with other users of _offerLockObject, so selection updates don't
			// interleave with them.
			lock (_offerLockObject)
			{
				if (AvailableOffers is not null)
				{
					// ToList takes a snapshot, so the loop does not enumerate AvailableOffers
					// directly. Every offer with the same DriverAbilityId is selected, which can
					// mean more than one.
					foreach (OrdererCarTypeSelectorItem ordererSelectionItem in AvailableOffers.ToList())
					{
						if (ordererSelectionItem.DriverAbilityId == value.DriverAbilityId)
						{
							ordererSelectionItem.IsSelected = true;
						}
						else
						{
							ordererSelectionItem.IsSelected = false;
						}
					}
				}
			}

		}
		catch (Exception exc)
		{
			MobileLogger.Instance.LogException(exc, $"{nameof(MainScreenViewModel)} at {nameof(UpdateAvailableOffersBySelectedOffer)}: Could not update available offers by selected offer, exception occured");

		}

	}

	/// <summary>
	/// Keeps extra abilities consistent with the current offer: the offer's own ability is forced
	/// on and locked, and all others are freed.
	/// </summary>
	private void UpdateAvailableExtraAbilitiesBySelectedOffer()
	{
		try
		{
			// With no usable offer, every item becomes toggleable, but existing IsSelected values
			// are kept. The ability previously forced on therefore stays selected, yet can now be
			// turned off.
			if (SelectedOffer is null || !SelectedOffer.IsAvailable)
			{
				if (AvailableExtraAbilities != null)
				{
					foreach (MultiAbilityItem extraAbilityItem in AvailableExtraAbilities)
					{
						extraAbilityItem.IsToggleable = true;
					}
				}
				return;
			}

			MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(UpdateAvailableExtraAbilitiesBySelectedOffer)}: Updating {nameof(AvailableExtraAbilities)} by {nameof(SelectedOffer)}: {SelectedOffer?.ToDebugString()}");

			if (AvailableExtraAbilities is null)
			{
				MobileLogger.Instance.LogWarning($"{nameof(MainScreenViewModel)} at {nameof(UpdateAvailableExtraAbilitiesBySelectedOffer)}: AvailableExtraAbilities was null");
				return;
			}
				

			// Other items are deselected, not just unlocked, so switching offers drops the
			// previous offer's forced ability.
			foreach (MultiAbilityItem extraAbilityItem in AvailableExtraAbilities)
			{
				if (extraAbilityItem.ServerID == SelectedOffer.DriverAbilityId)
				{
					MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(UpdateAvailableExtraAbilitiesBySelectedOffer)}: '{extraAbilityItem.DisplayName}' has been selected and disabled, by {nameof(SelectedOffer)}'s driver abilityid");
					extraAbilityItem.IsSelected = true;
					extraAbilityItem.IsToggleable = false;
				}
				else
				{
					extraAbilityItem.IsToggleable = true;
					extraAbilityItem.IsSelected = false;
				}
			}

			// The ObservableCollection constructor copies the same item references into a new
			// collection. Assigning it gives bindings a new instance, so item flag changes reach
			// the view.
			AvailableExtraAbilities = new ObservableCollection<MultiAbilityItem>(AvailableExtraAbilities);
		}
		catch (Exception exc)
		{
			CommonRuntimeErrorHandler.HandleRuntimeException(
				exc,
				$"{nameof(MainScreenViewModel)} at {nameof(UpdateAvailableExtraAbilitiesBySelectedOffer)}: Exception occured at updating available extra abilities",
				nameof(MainScreenViewModelResources.MainScreenViewModelCouldNotUpdateExtraAbilitiesBySelectedOffer));
		}
	}

	/// <summary>
	/// A null address, or an address without Address data, leaves the map where it is.
	/// </summary>
	private void MoveMapCenterTo(UIAddress addressTo)
	{
		if (addressTo is null)
			return;

		if (addressTo.Address is null)
			return;

		MoveMapCenterTo(addressTo.Address.Coordinates);
	}

	/// <summary>
	/// Converts a MAUI Location to GPSCoord so all overloads share one span calculation.
	/// </summary>
	private void MoveMapCenterTo(Location positionTo)
	{
		MoveMapCenterTo(new GPSCoord(positionTo.Latitude, positionTo.Longitude));
	}

	/// <summary>
	/// MapHelper derives the span from the coordinate alone. On any exception, the failure is
	/// logged and CustomMapSpan keeps its previous value.
	/// </summary>
	private void MoveMapCenterTo(GPSCoord positionTo)
	{
		try
		{
			MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(MoveMapCenterTo)}: Moving map center position to: {positionTo?.Latitude},{positionTo?.Longitude}");

			CustomMapSpan = MapHelper.CalculateMapSpanForCoordinate(positionTo.Latitude, positionTo.Longitude);

		}
		catch (Exception ex)
		{
			MobileLogger.Instance.LogException(ex, $"{nameof(MainScreenViewModel)} at {nameof(MoveMapCenterTo)}: Could not move mapcenter position to {positionTo?.Latitude} {positionTo?.Longitude}");
		}
	}

	private void SetCustomMapSpan(MapSpan mapSpanToSet)
	{
		try
		{
			// MapSpan is a class, so this comparison skips a null span and keeps the current one.
			if (mapSpanToSet == default(MapSpan))
				return;

            MobileLogger.Instance.LogInfo($"{nameof(MainScreenViewModel)} at {nameof(SetCustomMapSpan)}: Setting Custom MapSpan on the Map. {nameof(mapSpanToSet)}: {mapSpanToSet?.ToDebugString()}");
			CustomMapSpan = mapSpanToSet;
		}
		catch (Exception ex)
		{
			MobileLogger.Instance.LogException(ex, $"{nameof(MainScreenViewModel)} at {nameof(SetCustomMapSpan)}: Could not set current mapspan to: {mapSpanToSet?.ToDebugString()}");
		}
	}


	/// <summary>
	/// Holding the lock means the check-and-reset is not interleaved with other code locking the
	/// same object.
	/// </summary>
	private void StopGpsCorrection()
	{
		lock (_isGpsCorrectionRunningLockObject)
		{
			// Calling this while correction is inactive does nothing. Resetting
			// _gpsCorrectionCount means a later restart counts from zero.
			if (_isGpsCorrectionActive)
			{
				MobileLogger.Instance.LogDebug("GPS", "STOPPED GPS CORRECTION");
				_isGpsCorrectionActive = false;
				_gpsCorrectionCount = 0;
			}
		}
	}
}
