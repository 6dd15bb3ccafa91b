/*
 * Handles part of the main screen's work: repeating GPS map corrections, pending payments and
 * ride-share invitations fetched at load, placing a taxi order, loading payment modes, discounts
 * and cost centers, and requesting ride offers. StartGpsCorrection's bool result is meant as a
 * dispatcher timer callback result: true keeps the timer running and false stops it. The remaining
 * methods call the balance and order API services with the shared PendingRequestList and selected
 * cost center, then update bound properties or push modal pages. Plain flags
 * (_isCostCenterBalanceProcessBusy, _isCarTypesListLoading) drop calls that arrive while an
 * earlier one is still in progress.
 */
using QuateRen.PelraNex.Mobile.Common.ExceptionHandling;
using QuateRen.PelraNex.Mobile.Common.TypeExtensions;
using QuateRen.PelraNex.Mobile.Common.UIConstants;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.Enums;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.Parameters;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.PassengerDeviceLocalSetting;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.SignalR;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.Vehicles.CarType;
using QuateRen.PelraNex.Mobile.PassengerApp.ViewModels.Balance;
using QuateRen.PelraNex.Mobile.PassengerApp.ViewModels.Rides;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.PendingRide;
using QuateRen.PelraNex.ServiceData.DTOs.Messaging.SignalR;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Maps;
using Microsoft.Maui.Devices.Sensors;
using Plugin.FirebasePushNotifications;
using SharedApi.DataTransferObjects.Config.Features;
using System.ComponentModel;
using DigiTaxi = QuateRen.PelraNex.Mobile.Common.Entities;
using UI = QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using Entities = QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase;
using QuateRen.PelraNex.Mobile.Common.Logging;
using UIHelper = QuateRen.PelraNex.Mobile.PassengerApp.UIHelper;
using AppDataModels = QuateRen.PelraNex.Mobile.Common.AppData.Models;
using SharedApi.TacxiApp.Server.ApiModels.Response.CustomerRide;

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels
{
    public partial class MainScreenViewModel : ViewModel
    {
        #region --- Methods ---

        #region Async Methods
        /// <summary>
        /// Marks that a correction task is in progress, so a timer tick arriving meanwhile starts
        /// no second one; it is read and written only under executionLock.
        /// </summary>
        private bool isExecuting = false;
        private readonly object executionLock = new object();

        /// <summary>
        /// Starts the periodic GPS correction check.
        /// </summary>
        public bool StartGpsCorrection()
        {
            // The task is created inside the lock but started after leaving it, so the lock is
            // never held while the correction work begins.
            Task? executionTask = default;
            lock (executionLock)
            {
                // A tick that overlaps a running correction only reports the current active state
                // back to the timer, keeping the timer alive while corrections are active.
                if (isExecuting)
                    return _isGpsCorrectionActive;

                isExecuting = true;
                // The task runs an async lambda, so the finally that clears isExecuting runs only
                // after the map move has completed or thrown, not when the wrapping Task is first
                // scheduled.
                executionTask = new Task(async () =>
                {
                    try
                    {
                        // When correction was switched off elsewhere, the run ends here; the
                        // finally still clears isExecuting so a later start is not blocked.
                        lock (_isGpsCorrectionRunningLockObject)
                            if (!_isGpsCorrectionActive)
                            {
                                MobileLogger.Instance.LogDebug("GPS", $"SUSPENDING GPS CORRECTION| _isGpsCorrectionActive: {_isGpsCorrectionActive}");
                                return;
                            }

                        // Past the polling deadline the correction is switched off and the map is
                        // not moved, so every later tick exits at the check above.
                        if (endOfPollingTime != null && DateTime.Now > endOfPollingTime)
                        {
                            lock (_isGpsCorrectionRunningLockObject)
                                _isGpsCorrectionActive = false;
                            return;
                        }

                        MobileLogger.Instance.LogDebug("GPS", "STARTING GPS CORRECTION");
                        await MoveMapCenterToUserOrLastBoardedOrDefaultLocationAsync();
                    }
                    catch (Exception ex)
                    {
                        // Errors are only logged; the timer keeps running based on the return
                        // value below, so one failed move does not end polling.
                        MobileLogger.Instance.LogException(ex, $"MainScreenViewModel at StartGpsCorrection: Error during GPS CORRECTION.");
                    }
                    finally
                    {
                        lock (executionLock)
                            isExecuting = false;
                    }
                });
            }
            executionTask.Start();

            // Once the polling deadline has passed, returning false ends the timer that called
            // this method.
            if (endOfPollingTime != null && DateTime.Now > endOfPollingTime)
            {
                _isGpsCorrectionActive = true;
                return false;
            }


            // After pollFrequencyLowerageTime passes, the current timer is stopped by returning
            // false and a new one calling this same method every 3000 ms replaces it. Clearing the
            // field first makes the swap happen once; on later ticks the condition is false and
            // the method returns the active state.
            if (_isGpsCorrectionActive && pollFrequencyLowerageTime != null && DateTime.Now > pollFrequencyLowerageTime)
            {
                pollFrequencyLowerageTime = null;
                Dispatcher.GetForCurrentThread()?.StartTimer(TimeSpan.FromMilliseconds(3000), () => StartGpsCorrection());
                return false;
            }

            return _isGpsCorrectionActive;
        }



        /// <summary>
        /// Loads unresolved payment items and decides which single dialog or modal pages to show
        /// for them.
        /// </summary>
        private async Task GetUnansweredPendingPaymentsFromServerAsync()
        {
            try
            {
                MobileLogger.Instance.LogInfo("MainScreenViewModel at GetUnansweredPendingPaymentsFromServerAsync: Getting unanswered pending payments.");

                var unansweredPendingPaymentsResponse = await _customerOrderApiService.GetPendingRides();

                // HandleApiResponse decides whether the response is usable; when it returns false,
                // nothing is shown and only an info line is logged.
                if (await APIResponseHandler.HandleApiResponse(unansweredPendingPaymentsResponse))
                {
                    // An unpaid ride takes precedence: only the first one is shown in a dialog,
                    // and the early return skips all modal navigation and the closing "Method
                    // finished" log.
                    if (unansweredPendingPaymentsResponse.UnpaidRides is not null && unansweredPendingPaymentsResponse.UnpaidRides.Any())
                    {
                        UIHelper.PassengerDialogHelper.DisplayUnpaidRideDialog(unansweredPendingPaymentsResponse.UnpaidRides.First(), true);
                        return;
                    }
                    else if (unansweredPendingPaymentsResponse.DriverFareModifications?.Any() == true
                             || unansweredPendingPaymentsResponse.DeletedRideFareModifications?.Any() == true
                             || unansweredPendingPaymentsResponse.RideShareInvitations?.Count > 1)
                    {
                        MobileLogger.Instance.LogInfo("MainScreenViewModel at GetUnansweredPendingPaymentsFromServerAsync: Navigating to PendingPaymentsViewModel");
                        // Pushes are fire-and-forget, so this method finishes before the modal
                        // pages have appeared.
                        _ = Navigation?.PushModalAsync<PendingPaymentsViewModel>(static (vm, p) => vm.Initalize());
                    }

                    if (unansweredPendingPaymentsResponse.RideShareInvitations?.Any() == true)
                    {
                        MobileLogger.Instance.LogInfo("MainScreenViewModel at GetUnansweredPendingPaymentsFromServerAsync: Navigating to IncomingRideShareDetailViewModel");

                        _ = Navigation?.PushModalAsync<IncomingRideShareDetailViewModel>((vm, v) =>
                        {
                            // The detail page is initialised with the last invitation in the list.
                            vm.Initalize(unansweredPendingPaymentsResponse.RideShareInvitations.Last().RideShareInvitationId);
                        });
                    }
                }
                else
                {
                    MobileLogger.Instance.LogInfo("MainScreenViewModel at GetUnansweredPendingPaymentsFromServerAsync: Could not get unanswered pending payments.");
                }
            }
            catch (Exception ex)
            {
                // Exceptions are reported with a message key for the user-facing error instead of
                // propagating to the caller.
                CommonRuntimeErrorHandler.HandleRuntimeException(
                    ex,
                    $"MainScreenViewModel at GetUnansweredPendingPaymentsFromServerAsync: Exception occured at getting unanswered pending payments.",
                    "ErrorMessageOnGetUnansweredPendingPayments");
            }

            MobileLogger.Instance.LogInfo("MainScreenViewModel at GetUnansweredPendingPaymentsFromServerAsync: Method finished.");
        }

        /// <summary>
        /// Places the ride request built from PendingRequestList and opens the order tracking page
        /// with the returned ride id.
        /// </summary>
        public async Task OrderTaxiRideAsync()
        {
            MobileLogger.Instance.LogInfo("MainScreenViewModel at OrderTaxiRideAsync: Ordering taxi rid is started.");

            try
            {
                var costCenterResponse = await _customerBalanceApiService.GetCostCentersAsync();

                // A non-zero ReasonCode means the cost center lookup failed; it is reported
                // through the shared handler before the order continues.
                if (costCenterResponse.ReasonCode != 0)
                {
                    await CommonRuntimeErrorHandler.HandleRuntimeExceptionAsync(
                        $"MainScreenViewModel at OrderTaxiRideAsync: Getting cost center error. In 'ReasonCode': {costCenterResponse.ReasonCode}",
                        $"ErrorMessageOnGettingCostCenters-{costCenterResponse.ReasonCode}");
                }

                var costCenters = costCenterResponse.CostCenters != null && costCenterResponse.CostCenters.Length != 0 ? costCenterResponse.CostCenters.Select(UICostCenter.Create) : null;

                MobileLogger.Instance.LogInfo($"MainScreenViewModel at OrderTaxiRideAsync: PendingrRequestList Length: {PendingRequestList.Length}");

                // "-1" is the id of the placeholder entry meaning no cost center. Example: a
                // selected entry with id "-1", or no selection at all, sends a null costCenterId
                // with the request.
                string? selectedCostCenterId = (SelectedCostCenter == null || SelectedCostCenter.CostCenterId == "-1") ? null : SelectedCostCenter.CostCenterId;


                MobileLogger.Instance.LogInfo($"MainScreenViewModel at OrderTaxiRideAsync: _isGpsPositionInvalid: {_isGpsPositionInvalid}");
                if (_isGpsPositionInvalid == true)
                {
                    await CommonRuntimeErrorHandler.HandleRuntimeExceptionAsync(
                        $"MainScreenViewModel at OrderTaxiRideAsync: The device's GPS ia active but the application cannot get the geo position. The application cannot request a taxi ride because of it.",
                        "ErrorMessageOnGpsPositioIsInvalid");
                }

                // The reservation type's enum value is narrowed to sbyte to match the API
                // parameter type.
                var apiResponse = await _customerOrderApiService.RequestRideAsync(PendingRequestList, (sbyte)SelectedReservationType.EnumValue, costCenterId: selectedCostCenterId);

                MobileLogger.Instance.LogInfo($"MainScreenViewModel at OrderTaxiRideAsync: Request ride status: {apiResponse.ReasonCode}.");

                if (apiResponse is not null)
                {
                    MobileLogger.Instance.LogInfo("MainScreenViewModel at OrderTaxiRideAsync: Navigating to OrderProcessTrackerViewModel");

                    // The tracker page receives the new ride id from the response; its
                    // InitializeAsync is started inside the page initializer callback.
                    _ = Navigation?.PushModalAsync<OrderProcessTrackerViewModel>((viewmodel, view) =>
                    {
                        viewmodel.InitializeAsync(apiResponse.RideId);
                    });

                }
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex,
                    $"MainScreenViewModel at OrderTaxiRideAsync: Exception occured during ordering of taxi ride. Error: {ex.Message}",
                    "ErrorMessageOnTaxiOrderFailed");
            }
        }

        /// <summary>
        /// Refreshes the payment modes, discount/voucher/promotion items and cost centers for the
        /// current recommended car type. A call made while a previous one is still running returns
        /// immediately and does not wait for it.
        /// </summary>
        public async Task GetCostCenterBalanceDetailsAsync(bool updateOfferList = false)
        {
            if (_isCostCenterBalanceProcessBusy == true)
            {
                MobileLogger.Instance.LogInfo("MainScreenViewModel at GetUserBalanceDetails: GetCostCenterBalanceDetailsAsync() rejected because the process is busy.");
                return;
            }

            _isCostCenterBalanceProcessBusy = true;

            // SelectedCostCenter and SelectedPaymentMode may still be null here, so they are read
            // with null-conditional access.
            MobileLogger.Instance.LogInfo($"MainScreenViewModel at GetUserBalanceDetails: Getting user's balance details." +
                $" SelectedCostCenter: {SelectedCostCenter?.CostCenterId} '{SelectedCostCenter?.Description}'; " +
                $" SelectedPaymentMode: {SelectedPaymentMode?.PaymentMode}.");

            try
            {
                // When no cost center is selected, an empty string is sent as its id.
                IEnumerable<Entities.PaymentModeItem> paymentModes = await _customerBalanceApiService.GetAllPaymentMode(this.PendingRequestList.RecommendedCarTypeId, SelectedCostCenter?.CostCenterId ?? "");

                // Only cash payment modes are kept, so the list bound to PaymentModes contains
                // cash entries only.
                PaymentModes = paymentModes.Where(z => z.PaymentMode == Entities.CommonMobileEnumValues.PaymentModeType.Cash).Select(Entities.PaymentModeItem.Create);


                // The cash lookup picks the first entry. When the filtered list is empty, NullItem
                // is used so later code can read SelectedPaymentMode.PaymentMode without a null
                // check.
                SelectedPaymentMode = PaymentModes.FirstOrDefault(z => z.PaymentMode == Entities.CommonMobileEnumValues.PaymentModeType.Cash)
                    ?? PaymentModes.FirstOrDefault()
                    ?? Entities.PaymentModeItem.NullItem;

                // Mobile app payment is treated like cash when fetching discount items; every
                // other mode, including NullItem's, requests the cashless set.
                var basedDataList = await _customerBalanceApiService.GetMultiAbilityItemsAsync(
                    PendingRequestList.RecommendedCarTypeId,
                    SelectedPaymentMode.PaymentMode is Entities.CommonMobileEnumValues.PaymentModeType.Cash or Entities.CommonMobileEnumValues.PaymentModeType.MobilAppPayment
                    ? Entities.CommonMobileEnumValues.PaymentModeType.Cash
                    : Entities.CommonMobileEnumValues.PaymentModeType.CashLess);

                // Discounts, vouchers and promotion codes are filtered out of the same list by
                // ValueType. These are deferred LINQ queries, so each enumeration filters
                // basedDataList again.
                Discounts = basedDataList.Where(z => z.ValueType == Entities.CommonMobileEnumValues.ValueType.DiscountPercentValue);
                Vouchers = basedDataList.Where(z => z.ValueType == Entities.CommonMobileEnumValues.ValueType.VoucherOneOffValue);
                PromotionCodes = basedDataList.Where(z => z.ValueType == Entities.CommonMobileEnumValues.ValueType.PromotionCodeValue);

                MobileLogger.Instance.LogInfo($"MainScreenViewModel at GetUserBalanceDetails: PromotionCodes" +
                    $" count: {PromotionCodes.Count()}; {string.Join(" | ", PromotionCodes.Select(x => $"{x.Description}:{x.Identifier}"))} .");

                UICostCenter selectedCenter;

                // The service flag is passed as the inverse of updateOfferList.
                var costCenterResponse = await _customerBalanceApiService.GetCostCentersAsync(updateOfferList == false);

                // The default cost center is applied only when none was ever set, the selection is
                // null, or the selection is the "-1" placeholder; otherwise the user's choice is
                // kept.
                bool canSetCostCenter = (_selectedCostCenterSetted == false || this.SelectedCostCenter == null || this.SelectedCostCenter.CostCenterId == "-1");
                if (costCenterResponse?.CostCenters != null)
                {
                    var costCenters = costCenterResponse.CostCenters.Select(UICostCenter.Create);

                    if (canSetCostCenter)
                    {
                        // Chooses the entry flagged IsDefault, or NullCostCenter when none is
                        // flagged, and records that a selection has been made so later refreshes
                        // keep it.
                        selectedCenter = costCenters.FirstOrDefault(z => z.IsDefault) ?? UICostCenter.NullCostCenter;

                        this.SelectedCostCenter = selectedCenter;
                        _selectedCostCenterSetted = true;
                    }
                    else
                    {
                        selectedCenter = costCenters.FirstOrDefault(cc => cc.CostCenterId == this.SelectedCostCenter.CostCenterId) ?? UICostCenter.NullCostCenter;
                    }

                    // The bound cost center list is replaced on every successful response,
                    // whichever selection branch ran.
                    this.CostCenterList = costCenters;
                }
                else if (costCenterResponse != null && costCenterResponse.ReasonCode != 0)
                {
                    await CommonRuntimeErrorHandler.HandleRuntimeExceptionAsync(
                        $"MainScreenViewModel at GetUserBalanceDetails: Getting cost center error. In 'ReasonCode': {costCenterResponse.ReasonCode}",
                        $"ErrorMessageOnGettingCostCenters-{costCenterResponse.ReasonCode}");
                }
                else if (costCenterResponse == null)
                {
                    await CommonRuntimeErrorHandler.HandleRuntimeExceptionAsync(
                        $"MainScreenViewModel at GetUserBalanceDetails: Getting cost center error. 'costCenterResponse' is null.");
                }
                else
                {
                    selectedCenter = UICostCenter.NullCostCenter;
                }
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex,
                    $"MainScreenViewModel at GetUserBalanceDetails: Exception occured during getting user's balance details. Error: {ex.Message}",
                    "ErrorMessageGetBalanceInfo");
            }

            // The busy flag is cleared after the try/catch, so a caught exception does not leave
            // later refresh calls blocked.
            _isCostCenterBalanceProcessBusy = false;
        }

        /// <summary>
        /// Gets the ride offers form the backend server.
        /// </summary>
        /// <param name="setSelectedItemToCheapest">If true, sets the selected item to the cheapest offer.</param>
        public async Task GetOffersAsync(bool setSelectedItemToCheapest, CommonMobileEnumValues.UIPositionName? viewMoldeName = null)
        {
            // An overlapping call is dropped instead of queued, so the caller's
            // setSelectedItemToCheapest choice is lost for that call.
            if (_isCarTypesListLoading)
            {
                return;
            }

            _isCarTypesListLoading = true;

            try
            {
                // UpdateOfferList runs only after the offer request has completed; if the request
                // throws, the list is not updated and the exception reaches the caller.
                await PassengerSharedServices.Instance.CustomerOrderApiService.PostRideOfferRequest(PendingRequestList);
                UpdateOfferList(setSelectedItemToCheapest);
            }
            finally
            {
                // The finally clears the loading flag even when the request throws, so later offer
                // requests are not blocked.
                _isCarTypesListLoading = false;

            }
        }
        #endregion
        #endregion
    }
}
