/*
 * Loads every kind of pending ride from the customer order API into one Rides list and sends the
 * user's answers to share invitations and ride complaints. GetPendingRidesFromServerAsync is the
 * only loader. Initalize starts it once, Subscribe runs it again when a list already exists, and
 * two CustomerRideLogic events run it while the page is subscribed. Each answer command goes
 * through AnswerAsync, which locks the interface, sends the call and, on a handled success,
 * reloads the list before unlocking.
 */
using System.Collections.ObjectModel;
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;
using QuateRen.PelraNex.Mobile.PassengerApp.Logic;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using QuateRen.PelraNex.Mobile.PassengerApp.UIHelper;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.PendingRide;

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels
{
    /// <summary>
    /// Backs the pending payments list: unpaid rides, share invitations, fare modifications and
    /// the rider's own awaited shares and fare changes, all from GetPendingRides.
    /// </summary>
    public class PendingPaymentsViewModel : ViewModel
    {
        private Command? _onBackButtonPressedCommand;
        private Command? _acceptShareInvitationCommand;
        private Command? _refuseShareInvitationCommand;
        private Command? _acceptRideComplaintCommand;
        private Command? _refuseRideComplaintCommand;
        private Command? _payUnpaidRideCommand;

        private readonly CustomerOrderAPIService _customerOrderAPIService;
        private ObservableCollection<PendingRideBase>? _rides;

        /// <summary>
        /// Each command is created the first time it is read and then reused, through the ??= on
        /// its backing field.
        /// </summary>
        public Command OnBackButtonPressedCommand => _onBackButtonPressedCommand ??= new Command(() => Navigation?.PopModalAsync());
        /// <summary>
        /// The parameter is unboxed with (long), so it must be a boxed long. A boxed int throws
        /// InvalidCastException and null throws NullReferenceException; both happen inside
        /// AnswerAsync's try, where the error handler deals with them.
        /// </summary>
        public Command AcceptShareInvitationCommand => _acceptShareInvitationCommand ??= new Command(id => AnswerAsync(() => _customerOrderAPIService.AcceptRideFeeSharing((long)id)));
        public Command RefuseShareInvitationCommand => _refuseShareInvitationCommand ??= new Command(id => AnswerAsync(() => _customerOrderAPIService.DeclineRideFeeSharing((long)id)));
        /// <summary>
        /// The parameter is the ride serial as a string. Any other type throws
        /// InvalidCastException, which AnswerAsync's catch handles.
        /// </summary>
        public Command AcceptRideComplaintCommand => _acceptRideComplaintCommand ??= new Command(serial => AnswerAsync(() => _customerOrderAPIService.AcceptRideComplaint((string)serial)));
        public Command RefuseRideComplaintCommand => _refuseRideComplaintCommand ??= new Command(serial => AnswerAsync(() => _customerOrderAPIService.RefuseRideComplaint((string)serial)));
        /// <summary>
        /// This cast runs outside any try block, and the command does not reload the list; the list
        /// refreshes when UnpaidRidePaymentStarted fires.
        /// </summary>
        public Command PayUnpaidRideCommand => _payUnpaidRideCommand ??= new Command(ride => PassengerDialogHelper.DisplayUnpaidRideDialog((UnpaidRide)ride));

        public ObservableCollection<PendingRideBase>? Rides
        {
            get => _rides;
            set => SetProperty(ref _rides, value);
        }

        public PendingPaymentsViewModel()
        {
            _customerOrderAPIService = Resolver.Resolve<CustomerOrderAPIService>();
        }

        /// <summary>
        /// The first load is started without being awaited. The loader catches every exception
        /// itself, so the discarded task does not fault.
        /// </summary>
        public void Initalize()
        {
            MobileLogger.Instance.LogInfo($"{nameof(PendingPaymentsViewModel)} at {nameof(Initalize)}: Initalizing.");
            _ = GetPendingRidesFromServerAsync();
        }

        /// <summary>
        /// A ride share or pending payment answered elsewhere (popup, detail page, push) or an unpaid
        /// ride paid by card refreshes the list; coming back to the page reloads it too.
        /// </summary>
        public override void Subscribe()
        {
            base.Subscribe();
            CustomerRideLogic.RideShareRefreshed += OnRideShareRefreshed;
            CustomerRideLogic.UnpaidRidePaymentStarted += OnUnpaidRidePaymentStarted;
            // Rides stays null until a load succeeds. Before the first list arrives, only
            // Initalize's load runs; each later return to the page reloads the list.
            if (Rides != null)
            {
                _ = GetPendingRidesFromServerAsync();
            }
        }

        public override void Unsubscribe()
        {
            CustomerRideLogic.RideShareRefreshed -= OnRideShareRefreshed;
            CustomerRideLogic.UnpaidRidePaymentStarted -= OnUnpaidRidePaymentStarted;
            base.Unsubscribe();
        }

        private void OnRideShareRefreshed()
        {
            _ = GetPendingRidesFromServerAsync();
        }

        /// <summary>
        /// The transaction id is not used; any payment start reloads the whole list.
        /// </summary>
        private void OnUnpaidRidePaymentStarted(long rideFinancialTransactionId) => OnRideShareRefreshed();

        private async Task GetPendingRidesFromServerAsync()
        {
            try
            {
                IsBusy = true;
                GetPendingRidesAPIResponse apiResponse = await _customerOrderAPIService.GetPendingRides();
                // If HandleApiResponse rejects the response, Rides keeps its previous contents.
                if (await APIResponseHandler.HandleApiResponse(apiResponse))
                {
                    // The merged list is ordered as unpaid rides, share invitations, driver fare
                    // modifications, deleted ride fare modifications, awaited shares, then awaited
                    // fare modifications, and a null group counts as empty. For example, 2 unpaid
                    // rides, null invitations and 1 awaited share give 3 entries, and 3 is what
                    // gets logged.
                    var rides = new List<PendingRideBase>();
                    rides.AddRange(apiResponse.UnpaidRides ?? new());
                    rides.AddRange(apiResponse.RideShareInvitations ?? new());
                    rides.AddRange(apiResponse.DriverFareModifications ?? new());
                    rides.AddRange(apiResponse.DeletedRideFareModifications ?? new());
                    rides.AddRange(apiResponse.AwaitedRideShares ?? new());
                    rides.AddRange(apiResponse.AwaitedFareModifications ?? new());
                    // A new collection replaces the old one, so bound views receive a single Rides
                    // change rather than one update per item.
                    Rides = new ObservableCollection<PendingRideBase>(rides);
                    MobileLogger.Instance.LogInfo($"{nameof(PendingPaymentsViewModel)} at {nameof(GetPendingRidesFromServerAsync)}: {rides.Count} pending rides got.");
                }
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex,
                    $"{nameof(PendingPaymentsViewModel)} at {nameof(GetPendingRidesFromServerAsync)}: Exception occured at getting pending rides.",
                    "ErrorMessageOnGetPendingRides");
            }
            finally
            {
                // This runs after success, rejection and exception alike, so IsBusy never stays
                // set after a load.
                IsBusy = false;
            }
        }

        /// <summary>
        /// Sends one answer, then reloads the list on success.
        /// </summary>
        private async void AnswerAsync(Func<Task<ApiResponseBase>> answer)
        {
            try
            {
                // The lock is taken before answer() is invoked, so the API call only happens once
                // the interface is blocked.
                await LockUserInterfaceAsync();
                if (await APIResponseHandler.HandleApiResponse(await answer()))
                {
                    // The reload is awaited inside the try, so the interface stays locked until
                    // the new list is set. A rejected answer skips the reload.
                    await GetPendingRidesFromServerAsync();
                }
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex,
                    $"{nameof(PendingPaymentsViewModel)} at {nameof(AnswerAsync)}: Exception occured at answering a pending ride.",
                    "ErrorMessageOnAnswerPendingPayment");
            }
            finally
            {
                // Because it sits in finally, the interface is unlocked after success, rejection
                // and exception alike.
                UnlockUserInterfaceAsync();
            }
        }
    }
}
