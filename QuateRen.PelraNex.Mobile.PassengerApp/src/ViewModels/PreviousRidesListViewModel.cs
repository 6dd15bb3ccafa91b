/*
 * Loads the passenger's previous rides from the server ten at a time, turns each into a
 * PreviousRideElement, and keeps them in one observable list sorted newest first. Initalize
 * fetches the first page and FetchMoreRidesCommand fetches the next one. Both go through
 * GetPreviousRidesFromServerAsync, which shares NextPageIndex, HasMoreItems and the
 * PreviousRidesAreLoading flag. Selecting a ride goes through the SelectedPreviousRide setter,
 * which calls OnPreviousRideSelected; that method pushes the detail modal and then clears the
 * selection. The back command pops the current modal page.
 */
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using QuateRen.PelraNex.Mobile.Common.IOC;
using System.Collections.ObjectModel;
using Microsoft.Maui.Controls;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;
using static QuateRen.PelraNex.Mobile.Common.Entities.CommonMobileEnumValues;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.Extensions;

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels
{
    public class PreviousRidesListViewModel : ViewModel
    {
        private Command? _onBackButtonPressedCommand;
        private Command? _fetchMoreRidesCommand;
        private Command<PreviousRideElement?>? _selectPreviousRideCommand;

        private readonly CustomerOrderAPIService _customerOrderAPIService;
        private ObservableCollection<PreviousRideElement>? _previousRides;
        private PreviousRideElement? _selectedPreviousRide;
        private bool _previousRidesAreLoading;
        /// <summary>
        /// Backs NextPageIndex. It starts at 0, so the first request asks for page 0, and it rises
        /// by one only after a non-empty page is merged.
        /// </summary>
        private int _pageIndex;
        /// <summary>
        /// Set from each response that APIResponseHandler accepts.
        /// </summary>
        private bool _hasMoreItems;

        /// <summary>
        /// Created on first access and reused after that, like the other two commands.
        /// </summary>
        public Command OnBackButtonPressedCommand => _onBackButtonPressedCommand ??= new(ClosePreviousRideListModal);
        /// <summary>
        /// The canExecute always returns true; FetchMoreRides itself skips a fetch while one is
        /// still loading.
        /// </summary>
        public Command FetchMoreRidesCommand => _fetchMoreRidesCommand ??= new(() => FetchMoreRides(), () => true);
        /// <summary>
        /// Assigning the parameter to SelectedPreviousRide is what opens the detail modal, because
        /// that setter calls OnPreviousRideSelected; a null parameter only clears the selection.
        /// </summary>
        public Command<PreviousRideElement?> SelectPreviousRideCommand => _selectPreviousRideCommand ??= new Command<PreviousRideElement?>((previousRide) => SelectedPreviousRide = previousRide, (prevRide) => true);
        public PreviousRidesListViewModel()
        {
            // The view model takes no constructor arguments; the API service is resolved here
            // instead.
            _customerOrderAPIService = Resolver.Resolve<CustomerOrderAPIService>();
        }

        public void Initalize()
        {
            MobileLogger.Instance.LogInfo($"{nameof(PreviousRidesListViewModel)} at {nameof(Initalize)}: Initalizing started.");
            // The returned task is not awaited, so the log below is written as soon as the fetch
            // starts, not when the rides arrive; errors are handled inside the fetch method.
            GetPreviousRidesFromServerAsync();
            MobileLogger.Instance.LogInfo($"{nameof(PreviousRidesListViewModel)} at {nameof(Initalize)}: Initalizing sucessed.");
        }

        private void FetchMoreRides()
        {
            // Returns at once while a request is still running, for example when the end of the
            // list is reached again while page 2 is loading.
            if (PreviousRidesAreLoading) return;
            MobileLogger.Instance.LogInfo($"{nameof(PreviousRidesListViewModel)} at {nameof(FetchMoreRides)}: Fetching more rides. Next page index: {NextPageIndex}");
            // Not awaited; the loading flag is set inside the fetch before its first await, so
            // later calls stop at the guard above until it finishes.
            GetPreviousRidesFromServerAsync();
        }

        private async Task GetPreviousRidesFromServerAsync()
        {
            try
            {
                MobileLogger.Instance.LogInfo($"{nameof(PreviousRidesListViewModel)} at {nameof(GetPreviousRidesFromServerAsync)}: Getting previous rides from server started.");
                
                // Set synchronously, before the first await, so it is already true when control
                // returns to the caller.
                PreviousRidesAreLoading = true;

                // The page index is read before the await and only incremented after the merge;
                // FetchMoreRides starts no second fetch while this one is loading, so a page is not
                // merged twice.
                GetRecentRidesAPIResponse apiResponse = await _customerOrderAPIService.GetRecentRides(pageIndex: NextPageIndex, pageSize: 10);
                // Only a response the shared handler accepts changes the list; otherwise nothing
                // changes and the page index stays the same, so the same page is requested again.
                if (await APIResponseHandler.HandleApiResponse(apiResponse))
                {
                    HasMoreItems = apiResponse.HasMoreItems;

                    if (apiResponse.Rides == null || apiResponse.Rides.Count == 0)
                    {
                        MobileLogger.Instance.LogInfo($"{nameof(PreviousRidesListViewModel)} at {nameof(GetPreviousRidesFromServerAsync)}: Server responded, there are no prev rides.");
                        // An empty page keeps the rides already merged from earlier pages (an
                        // empty list when there are none), and leaves NextPageIndex unchanged so
                        // the same page is requested again next time.
                        PreviousRides ??= new();
                    }
                    else
                    {
                        List<PreviousRideElement> previousRides = new List<PreviousRideElement>();

                        foreach (var ride in apiResponse.Rides)
                        {
                            // Null entries are dropped, so a page may add fewer than ten rides.
                            if (ride == null)
                            {
                                continue;
                            }

                            // Cash maps to Cash and BankCard maps to Card; any other payment type
                            // becomes Paypal. Travel times arrive in UTC and are converted to
                            // device local time.
                            previousRides.Add(new PreviousRideElement()
                            {
                                FareCurrency = ride.Currency,
                                FareValue = ride.Fare,
                                FromAddress = ride.AddressFrom,
                                IsUnpaidRide = ride.HasDebit,

                                TravelTime = ride.TimeOfTravelUtc.ToLocalTime(),
                                RideSerialNumber  = ride.RideSerialNumber,
                                PaymentMode = ride.PaymentType == ServiceData.DTOs.Common.PaymentType.Cash ? PaymentModeType.Cash :
                                ride.PaymentType == ServiceData.DTOs.Common.PaymentType.BankCard ? PaymentModeType.Card :
                                PaymentModeType.Paypal,
                                HasOpenedLuggageCase = ride.HasOpenLostLuggage,
                                ToAddress = ride.AddressTo,
                            });
                        }

                        // In case if server accidently sends items that are out of the chronological order.
                        previousRides = previousRides.OrderByDescending(z => z.TravelTime).ToList();

                        MobileLogger.Instance.LogInfo($"{nameof(PreviousRidesListViewModel)} at {nameof(GetPreviousRidesFromServerAsync)}: Previous rides got back from server: {previousRides?.Count}.");

                        // A missing or empty list is replaced by the new page. Otherwise old and
                        // new rides are concatenated, re-sorted and put into a new collection. For
                        // example, 10 existing rides plus a page of 10 give 20 newest first, and a
                        // ride present in both is kept twice.
                        if ((PreviousRides == null) || (PreviousRides?.Count == 0))
                        {
                            PreviousRides = new(previousRides);
                        }
                        else
                        {
                            // Merge together rides.
                            PreviousRides = new ObservableCollection<PreviousRideElement>(PreviousRides.ToList().Concat(previousRides).OrderByDescending(x => x.TravelTime));
                        }

                        // Render next time a diff set of prev rides.
                        NextPageIndex++;
                    }
                }

                // Also logged when the handler rejected the response.
                MobileLogger.Instance.LogInfo($"{nameof(PreviousRidesListViewModel)} at {nameof(GetPreviousRidesFromServerAsync)}: Getting previous rides from server sucessed.");
            }
            catch (Exception ex)
            {
                // Exceptions from the request or the mapping go to the shared handler with their
                // own key and are not rethrown.
                CommonRuntimeErrorHandler.HandleRuntimeException(ex,
                    $"{nameof(PreviousRidesListViewModel)} at {nameof(GetPreviousRidesFromServerAsync)}: Exception occured at getting previous rides from server.",
                    "PreviousRideListViewModelGetPreviousRidesError");
            }
            finally
            {
                // Cleared after success, rejection and exception alike, so FetchMoreRides is not
                // left returning early.
                PreviousRidesAreLoading = false;
            }
        }

        /// <summary>
        /// Called from the SelectedPreviousRide setter without awaiting, so every exception is
        /// caught here.
        /// </summary>
        private async void OnPreviousRideSelected()
        {
            try
            {
                // Clearing the selection at the end re-enters this method through the setter, and
                // this check ends that second call.
                if (SelectedPreviousRide == null)
                {
                    return;
                }

                // Locked before navigation and unlocked in finally, whether the push succeeds or
                // throws.
                await LockUserInterfaceAsync();

                MobileLogger.Instance.LogInfo($"{nameof(PreviousRidesListViewModel)} at {nameof(OnPreviousRideSelected)}: Previous ride selected: {SelectedPreviousRide?.ToDebugString()}");

                await Navigation!.PushModalAsync<PreviousRideDetailViewModel>((vm, v) =>
                {
                    // Only the ride's serial number is passed to the detail view model.
                    vm.Initialize(SelectedPreviousRide.RideSerialNumber);
                });

                SelectedPreviousRide = null;
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex,
                    $"{nameof(PreviousRidesListViewModel)} at {nameof(OnPreviousRideSelected)}: Exception occured when selecting address.",
                    "PreviousRidesListViewModelCouldNotOpenDetail");
            }
            finally
            {
                UnlockUserInterfaceAsync();
            }
        }

        private void ClosePreviousRideListModal()
        {
            try
            {
                MobileLogger.Instance.LogInfo($"{nameof(PreviousRidesListViewModel)} at {nameof(ClosePreviousRideListModal)}: Closing previous ride list modal");
                // The returned task is not awaited, so only exceptions thrown synchronously reach
                // the catch below.
                Navigation?.PopModalAsync();
            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex,
                    $"{nameof(PreviousRidesListViewModel)} at {nameof(ClosePreviousRideListModal)}: Exception occured at closing {nameof(PreviousRidesListViewModel)} modal.",
                    "PreviousRideListViewModelCloseError");
            }
        }

        /// <summary>
        /// Replaced as a whole on each merge rather than changed item by item, so bindings receive
        /// one property change.
        /// </summary>
        public ObservableCollection<PreviousRideElement> PreviousRides
        {
            get => _previousRides;
            set => SetProperty(ref _previousRides, value);
        }

        public PreviousRideElement SelectedPreviousRide
        {
            get => _selectedPreviousRide;
            set
            {
                SetProperty<PreviousRideElement>(ref _selectedPreviousRide, value);
                // Runs on every assignment, including the null that is set after navigation.
                OnPreviousRideSelected();
            }
        }

        public bool PreviousRidesAreLoading
        {
            get => _previousRidesAreLoading;
            set => SetProperty(ref _previousRidesAreLoading, value);
        }

        public int NextPageIndex
        {
            get => _pageIndex;
            set => SetProperty(ref _pageIndex, value);
        }

        public bool HasMoreItems
        {
            get => _hasMoreItems;
            set => SetProperty(ref _hasMoreItems, value);
        }
    }
}
