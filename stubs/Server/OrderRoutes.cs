// Stand-in for the back end's CustomerOrder, Map and invoice routes: geocoding, offers, rides, rating, fee sharing, payments, lost luggage, pre-orders.
namespace QuateRenPelraNex.Server;

static class OrderRoutes
{
    public static void Map(Api api, Store s)
    {
        // Places: a small table of named places (Store.Places).
        api.Auth("CustomerOrder/AddressGeocodingWithServiceArea", (AddressGeocodingWithServiceAreaRequest r, Customer c) => new AddressGeocodingWithServiceAreaResponse
        {
            Addresses = !string.IsNullOrWhiteSpace(r.Address) ? Store.Search(r.Address, r.Latitude, r.Longitude).Select(p => Store.ToAddress(p, withPois: !r.WithoutPOICheck)).ToList()
                : r.Latitude is double lat && r.Longitude is double lon ? [Store.Reverse(lat, lon, !r.WithoutPOICheck)] : [],
        });
        api.Auth("CustomerOrder/GetAutoCompletePlaces", (GetAutoCompletePlacesRequest r, Customer c) => new GetAutoCompletePlacesResponse
        {
            Results = Store.Search(r.Text, r.LocationLat, r.LocationLng).Select(p => new AutoCompletePlaceInfo
            {
                MainText = p.Name, SecondaryText = $"{p.Street} {p.Number}, Budapest", PlaceID = "P" + Array.IndexOf(Store.Places, p), Address = Store.ToAddress(p),
            }).ToList(),
        });
        api.Auth("CustomerOrder/GetPlaceDetails", (GetPlaceDetailsRequest r, Customer c) =>
            int.TryParse(r.PlaceID?.TrimStart('P'), out var i) && i >= 0 && i < Store.Places.Length
                ? new GetPlaceDetailsResponse { Address = Store.ToAddress(Store.Places[i]) } : throw new Refused("Unknown place."));
        api.Auth("Map/ListNearTaxiLocations", (ListNearTaxiLocationsRequest r, Customer c) => new ListNearTaxiLocationsResponse
        {
            DriverInfoList = s.Drivers.Where(d => d.Ride == null && Store.Meters(d.Lat, d.Lon, r.Latitude, r.Longitude) < 10000)
                .Select(d => new ListNearTaxisDetails { DriverId = d.Id, Latitude = d.Lat, Longitude = d.Lon, Bearing = Store.Bearing(d.Lat, d.Lon, r.Latitude, r.Longitude), AbilityList = [.. d.Abilities] }).ToList(),
            AbilityNames = Store.CarAbilities.Concat(Store.ExtraAbilities).Select(a => a.Name).ToList(),
        });

        // Offers: one per car type (null = normal taxi), priced from the distance and the tariff.
        api.Auth("CustomerOrder/RideOrderQuotationsV2", (CustomerRideOrderOfferRequest r, Customer c) =>
        {
            var (from, to) = (Store.Check(r.AddressFrom, "pickup"), Store.Check(r.AddressTo, "destination"));
            if (Store.Meters(from.Latitude, from.Longitude, to.Latitude, to.Longitude) < Store.MinimumAirDistance) throw new Refused("The pickup and the destination are too close.");
            var meters = Store.RoadMeters(from, to);
            var voucher = Store.UsableVouchers(c).FirstOrDefault();
            return new CustomerRideOrderOfferResponse
            {
                Tariff = s.Tariff,
                Offers = Store.OfferAbilities.Select(a =>
                {
                    var eta = s.Eta(from, Store.Needs(a, r.AbilityIds));
                    var price = s.Price(meters, 0, a);
                    return new Offer
                    {
                        DriverAbilityId = a, EstimatedPriceLower = price, EstimatedPriceHigher = Store.Round10(price * 1.15), EstimatedTimeInSec = eta ?? 0,
                        DistanceInMeter = meters, EstimatedRouteDuration = Store.Seconds(meters), EstimatedPriceDate = DateTime.UtcNow, Currency = Store.Currency,
                        IsAvailable = eta != null, Voucher = voucher,
                    };
                }).ToList(),
            };
        });
        api.Auth("CustomerOrder/GetOfferUpdatesV2", (GetOfferUpdatesRequest r, Customer c) =>
        {
            var from = Store.Check(r.AddressFrom, "pickup");
            return new GetOfferUpdatesResponse
            {
                Offers = Store.OfferAbilities.Select(a => s.Eta(from, Store.Needs(a, r.AbilityIds)) is var eta
                    ? new OfferUpdate { DriverAbilityId = a, EstimatedTimeInSec = eta ?? 0, IsAvailable = eta != null } : null).ToList(),
            };
        });

        // Rides: ordered here, moved on by /control/... (Control.cs).
        api.Auth("CustomerOrder/RequestRide", (RideOrderRequest r, Customer c) =>
        {
            if (s.Active(c) != null) throw new Refused("You already have a ride in progress.");
            if (c.AcceptedTermId != s.Term.Id) throw new Refused("Accept the current terms and conditions first.");
            var (from, to) = (Store.Check(r.AddressFrom, "pickup"), Store.Check(r.AddressTo, "destination"));
            if (DateTime.UtcNow - r.LastEstimationTime.ToUniversalTime() > TimeSpan.FromMinutes(10)) throw new Refused("The offer has expired, ask for a new one.");
            if (r.VoucherId != null && Store.UsableVouchers(c).All(v => v.Id != r.VoucherId)) throw new Refused("The voucher cannot be used.");
            if (r.PaymentMethod == PaymentType.B2BPayment && !CustomerRoutes.KnownAsset(s, c, r.AssetId)) throw new Refused("Unknown company payment option.");
            if (r.PaymentMethod == PaymentType.BankCard)
            {
                CustomerRoutes.CardOf(c, r.SimplePayRegistrationId ?? 0);
                if (s.CardsFail)
                    return new RideOrderResponse
                    {
                        Message = "The bank card could not be charged.", ISSPError = true, OrderFailedReason = QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6.Enums.RideOrderFailedReason.ChargeAmountFailedCantRide,
                        CustomerCards = c.Cards.Select(k => new DebitedCustomerBankCard { Id = k.Id, Name = k.Masked, CardName = k.Name, PrimaryCard = k.Primary }).ToList(),
                    };
            }
            var carAbility = r.AbilityId?.Cast<long?>().FirstOrDefault(id => Store.CarAbilities.Any(a => a.Id == id));
            var meters = Store.RoadMeters(from, to);
            var ride = new Ride
            {
                Id = s.NextId(), Customer = c, From = r.AddressFrom, To = r.AddressTo, Pay = r.PaymentMethod, CardId = r.SimplePayRegistrationId, VoucherId = r.VoucherId,
                CarAbility = carAbility, Abilities = r.AbilityId ?? [], Comment = r.Comment,
                Distance = meters, Estimate = s.Price(meters, 0, carAbility), EtaSec = s.Eta(from, Store.Needs(carAbility, r.AbilityId)) ?? 600, Created = DateTime.UtcNow,
            };
            ride.Serial = $"R{ride.Created:yyyyMMdd}-{ride.Id}";
            s.Rides.Add(ride);
            foreach (var (list, a) in new[] { (c.LastFroms, r.AddressFrom), (c.LastTos, r.AddressTo) })
            {
                list.RemoveAll(x => x.Name == a.Name && x.Street == a.Street && x.Number == a.Number);
                list.Insert(0, a);
                if (list.Count > 5) list.RemoveAt(5);
            }
            Store.Print($"RIDE {ride.Id} ordered by customer {c.Id}: {r.AddressFrom.Name ?? r.AddressFrom.Street} -> {r.AddressTo.Name ?? r.AddressTo.Street}, about {ride.Estimate} {Store.Currency}, note: {ride.Comment}");
            return new RideOrderResponse { RideSerialNumber = ride.Serial, RideDetails = new() { RideId = ride.Id, RideSerialNumber = ride.Serial, RideState = Store.TrackerState(ride) } };
        });
        api.Auth("CustomerOrder/PollRide", (PollRideRequest r, Customer c) =>
        {
            var ride = s.RideOf(c, r.RideId);
            return new PollRideResponse { RideInfo = s.Minimal(ride, Store.TrackerState(ride)), DriverInfo = ride.Driver == null ? null : s.DriverInfo(ride) };
        });
        api.Auth("CustomerOrder/GetRideState", (GetCustomerRideStateRequest r, Customer c) =>
        {
            var rides = s.Rides.Where(x => x.Customer == c && x.Stage < Stage.Finished && (r.RideId == null || x.Id == r.RideId)).ToList();
            return new GetCustomerRideStateResponse { IsInRide = rides.Count > 0, RidesMinimal = rides.Select(x => s.Minimal(x, Store.StartState(x))).ToList() };
        });
        api.Auth("CustomerOrder/DeclineRide", (CustomerRideDisclaimRequest r, Customer c) =>
        {
            var ride = s.RideOf(c, r.RideId);
            if (ride.Stage > Stage.Arrived) throw new Refused("The ride can no longer be cancelled.");
            s.Release(ride);
            ride.Stage = Stage.Declined;
            Store.Print($"RIDE {ride.Id} cancelled by the customer");
            return new CustomerRideDisclaimResponse();
        });
        api.Auth("CustomerOrder/AcceptRideDelay", (AcceptRideDelayRequest r, Customer c) =>
        {
            var ride = s.RideOf(c, r.RideId);
            (ride.EtaSec, ride.PendingDelay) = (ride.EtaSec + ride.PendingDelay * 60, 0);
            Store.Print($"RIDE {ride.Id}: the customer accepted the delay");
            return new AcceptRideDelayResponse();
        });
        api.Auth("CustomerOrder/RefuseRideDelay", (RefuseRideDelayRequest r, Customer c) =>
        {
            var ride = s.RideOf(c, r.RideId);
            if (ride.Stage == Stage.Assigned)
            {
                s.Release(ride);
                ride.Stage = Stage.Searching;
            }
            Store.Print($"RIDE {ride.Id}: the customer refused the delay, searching for another driver");
            return new RefuseRideDelayResponse();
        });
        api.Auth("CustomerOrder/CustomerLate", (CustomerLateRequest r, Customer c) =>
        {
            Store.Print($"RIDE {s.RideOf(c, r.RideId).Id}: the customer will be late");
            return new CustomerLateResponse();
        });
        api.Auth("CustomerOrder/ChangeAddressFrom", (ChangeAddressFromRequest r, Customer c) =>
        {
            var ride = s.RideOf(c, r.RideId);
            Store.Check(r.AddressFrom, "pickup");
            if (ride.Stage > Stage.Assigned) throw new Refused("The pickup address can no longer be changed.");
            if (ride.Stage == Stage.Assigned) (ride.StartLat, ride.StartLon, ride.Accepted) = (s.Position(ride).Lat, s.Position(ride).Lon, DateTime.UtcNow);
            ride.From = r.AddressFrom;
            ride.Distance = Store.RoadMeters(ride.From.Coordinates, ride.To.Coordinates);
            if (ride.Driver is { } d) ride.EtaSec = Store.Seconds(Store.RoadMeters(new GPSCoord { Latitude = ride.StartLat, Longitude = ride.StartLon }, ride.From.Coordinates));
            return new ChangeAddressFromResponse();
        });
        api.Auth("CustomerOrder/GetDriverImageForRide", (GetDriverImageForRideRequest r, Customer c) => new GetDriverImageForRideResponse { ImageData = Store.DriverPhoto(s.RideOf(c, r.RideId)) });

        // Rating.
        api.Auth("CustomerOrder/GetRatingOptionText", (GetRatingOptionTextRequest r, Customer c) => new GetRatingOptionTextResponse
        {
            DefaultTexts = Math.Min(r.DriverRating ?? 5, r.CarRating ?? 5) <= 3
                ? new() { [1] = "Impolite driver", [2] = "Dirty car", [3] = "Unsafe driving", [4] = "Long route" }
                : new() { [11] = "Friendly driver", [12] = "Clean car", [13] = "Safe driving", [14] = "Quick route" },
        });
        api.Auth("CustomerOrder/RatingAfterRide", (RatingAfterRideRequest r, Customer c) =>
        {
            var ride = s.Finished(c, r.RideId);
            if (ride.Rated) throw new Refused("This ride has already been rated.");
            (ride.Rated, ride.DriverRating, ride.CarRating) = (true, r.DriverRating, r.CarRating);
            Store.Print($"RIDE {ride.Id} rated: driver {r.DriverRating}, car {r.CarRating}, options [{string.Join(",", r.SelectedRatingOptionTextIDs ?? [])}] {r.TextRating}");
            return new RatingAfterRideResponse();
        });

        // Previous rides.
        api.Auth("CustomerOrder/GetRecentRides", (GetRecentRidesRequest r, Customer c) =>
        {
            var rides = s.Rides.Where(x => x.Customer == c && x.Stage == Stage.Finished).OrderByDescending(x => x.Finished).ToList();
            var size = r.PageSize > 0 ? r.PageSize : 20;
            return new GetRecentRidesResponse
            {
                HasMoreItems = rides.Count > (r.PageIndex + 1) * size,
                Rides = rides.Skip(r.PageIndex * size).Take(size).Select(x => new RecentRideBasicDetails
                {
                    RideId = x.Id, RideSerialNumber = x.Serial, AddressFrom = x.From, AddressTo = x.To, TimeOfTravelUtc = x.PickedUp, PaymentType = x.Pay, Fare = x.Fare,
                    Currency = Store.Currency, HasDebit = s.Unpaids.Any(u => u.Ride == x), HasOpenLostLuggage = x.LostLuggageOpen,
                }).ToList(),
            };
        });
        api.Auth("CustomerOrder/GetRecentRideDetails", (GetRecentRideDetailsRequest r, Customer c) =>
        {
            var x = s.Rides.FirstOrDefault(y => y.Customer == c && y.Serial == r.RideSerialNumber && y.Stage == Stage.Finished) ?? throw new Refused("Unknown ride.");
            var voucher = c.Vouchers.FirstOrDefault(v => v.Id == x.VoucherId && v.Used != null);
            return new GetRecentRideDetailsResponse
            {
                RideId = x.Id, RideSerialNumber = x.Serial, AddressFrom = x.From, AddressTo = x.To, ArriveToPickupTime = x.Arrived, ArriveToDestinationTimeUtc = x.Finished,
                TravelPath = Store.Path(x), Driver = Store.Details(x), AcceptTimeUtc = x.Accepted, PaymentType = x.Pay, Fare = x.Fare, Currency = Store.Currency,
                Voucher = voucher == null ? null : new() { Name = voucher.Name, Amount = voucher.Amount },
                RideRating = x.Rated ? new() { DriverRating = x.DriverRating ?? 0, CarRating = x.CarRating ?? 0 } : null,
                IsRideFeeShared = s.FeeShares.Any(f => f.Ride == x), BillingInformation = x.Billing, OpenLostLuggageId = x.LostLuggageOpen ? x.LostLuggageId : null,
                TravelDistanceInKm = Math.Round(x.Distance / 1000.0, 1), TravelTimeInMinute = Math.Round((x.Finished - x.PickedUp).TotalMinutes, 1),
            };
        });
        api.Auth("Payment/RideInvoiceModification", (QuateRen.PelraNex.ServiceData.DTOs.CustomerInvoice.RideInvoiceModificationRequest r, Customer c) =>
        {
            var ride = s.Finished(c, r.RideId);
            ride.Billing = string.IsNullOrWhiteSpace(r.BillingInformation?.BillingName) ? throw new Refused("Billing name is required.") : r.BillingInformation;
            return new RideInvoiceModificationResponse();
        });

        // Fee sharing: invitations go to the partners' phone numbers.
        api.Auth("CustomerOrder/StartRideFeeSharing", (StartRideFeeSharingRequest r, Customer c) =>
        {
            var ride = s.Finished(c, r.RideId);
            var partners = r.RideFeeSharingData ?? [];
            if (partners.Count is < 1 or > 3) throw new Refused("The fare can be shared by 2 to 4 passengers.");
            if (s.FeeShares.Any(f => f.Ride == ride)) throw new Refused("The fare of this ride is already shared.");
            if (partners.Any(p => p.ShareAmount <= 0) || partners.Sum(p => p.ShareAmount) >= ride.Fare) throw new Refused("Invalid share amount.");
            foreach (var p in partners)
            {
                var phone = s.Phone(p.PhoneNumber?.CountryCode, p.PhoneNumber?.Number);
                if (phone == c.UserName) throw new Refused("You cannot share the fare with yourself.");
                var share = new FeeShare { Id = s.NextId(), Ride = ride, InviterPhone = c.UserName, InviterName = $"{c.FirstName} {c.LastName}", PartnerPhone = phone, Amount = p.ShareAmount };
                s.FeeShares.Add(share);
                s.Push(s.ByUser(phone), "StartRideShare", ("RideFeeSharingId", share.Id), ("Title", "Fare sharing"), ("Message", $"{share.InviterName} would share a taxi fare with you."));
            }
            return new StartRideFeeSharingResponse();
        });
        api.Auth("CustomerOrder/GetPendingSharedRide", (GetRideFeeSharingRequest r, Customer c) =>
            new GetRideFeeSharingResponse { RideFeeSharings = Invitations(s, c).Select(f => f.Id).ToList() });
        api.Auth("CustomerOrder/GetPendingSharedRideDetails", (GetRideFeeSharingDetailsRequest r, Customer c) =>
        {
            var f = Invitations(s, c).FirstOrDefault(x => x.Id == r.RideFeeSharingId) ?? throw new Refused("Unknown fare sharing.");
            return new GetRideFeeSharingDetailsResponse
            {
                RideFeeSharingInfo = new()
                {
                    RideFeeSharingId = f.Id, FeeStartedCustomerPhoneNumber = f.InviterPhone, FeeStartedCustomerName = f.InviterName, RideCloseDate = f.Ride.Finished,
                    AddressFrom = f.Ride.From, AddressTo = f.Ride.To, RideAccpetDate = f.Ride.Accepted, RideArriveDate = f.Ride.Finished, RideTotalAmount = f.Ride.Fare,
                    RideCurrency = Store.Currency, PartAmount = f.Amount, PartCurrency = Store.Currency, RidePaymentType = f.Ride.Pay, RideCoordinates = Store.Path(f.Ride),
                },
            };
        });
        api.Auth("CustomerOrder/AcceptRideFeeSharing", (AcceptRideFeeSharingRequest r, Customer c) => { React(s, c, r.RideFeeSharingId, RideShareReaction.Accepted); return new AcceptRideFeeSharingResponse(); });
        api.Auth("CustomerOrder/DeclineRideFeeSharing", (DeclineRideFeeSharingRequest r, Customer c) => { React(s, c, r.RideFeeSharingId, RideShareReaction.Refused); return new DeclineRideFeeSharingResponse(); });

        // Pending payments: unpaid rides (after /control/refuse-payment), invitations, fare disputes.
        api.Auth("CustomerOrder/GetPendingRides", (GetPendingRidesRequest r, Customer c) => new GetPendingRidesResponse
        {
            UnpaidRides = s.Unpaids.Where(u => u.Ride.Customer == c).Select(Unpaid).ToList(),
            RideShareInvitations = Invitations(s, c).Select(f => Pending(new RideShareInvitation
            {
                RideShareInvitationId = f.Id, InviterPhoneNumber = f.InviterPhone, InviterFullName = f.InviterName, FullFare = f.Ride.Fare, PaymentMode = f.Ride.Pay,
                SplittedFare = f.Amount, TravelPath = Store.Path(f.Ride),
            }, f.Ride)).ToList(),
            DriverFareModifications = s.Rides.Where(x => x.Customer == c && x.DriverFare != null).Select(x => Pending(new DriverFareModification
            {
                RideSerialNumber = x.Serial, Driver = Store.Details(x), OriginalFare = x.Fare, NewFare = x.DriverFare.Value,
            }, x)).ToList(),
            DeletedRideFareModifications = [],
            AwaitedRideShares = s.FeeShares.Where(f => f.Ride.Customer == c).GroupBy(f => f.Ride).Select(g => Pending(new AwaitedRideShare
            {
                InitiationTimeUtc = g.First().Started, TotalRideFare = g.Key.Fare,
                Partners = g.Select(f => new RideSharePartner { PhoneNumber = f.PartnerPhone, FullName = s.ByUser(f.PartnerPhone) is { } p ? $"{p.FirstName} {p.LastName}" : null, Reaction = f.Reaction }).ToList(),
            }, g.Key)).ToList(),
            AwaitedFareModifications = s.Rides.Where(x => x.Customer == c && x.ComplainedFare != null).Select(x => Pending(new AwaitedFareModification
            {
                Driver = Store.Details(x), OriginalFare = x.Fare, NewFare = x.ComplainedFare.Value, FareModificationState = AwaitedFareModificationState.Awaiting,
            }, x)).ToList(),
        });
        api.Auth("CustomerOrder/GetPendingPayment", (GetPendingPaymentRequest r, Customer c) =>
            new GetPendingPaymentResponse { PendingPayment = s.Unpaids.Where(u => u.Ride.Customer == c && u.AnswerNeeded).Select(Unpaid).FirstOrDefault() });
        api.Auth("CustomerOrder/AnswerPendingPayment", (AnswerPendingPaymentRequest r, Customer c) =>
        {
            var u = UnpaidOf(s, c, r.RideFinancialTransactionId);
            u.AnswerNeeded = false;
            Store.Print($"PAYMENT of ride {u.Ride.Id} {(r.IsAccepted ? "accepted" : "refused")} by the customer");
            if (!r.IsAccepted) return new AnswerPendingPaymentResponse();
            if (s.CardsFail) return new AnswerPendingPaymentResponse { Message = "The bank card could not be charged.", IsSPError = true };
            s.Unpaids.Remove(u);
            return new AnswerPendingPaymentResponse { IsTransactionInitiated = true };
        });
        api.Auth("CustomerOrder/InitiatePendingPaymentTransaction", (InitiatePendingPaymentTransactionRequest r, Customer c) =>
        {
            var u = UnpaidOf(s, c, r.RideFinancialTransactionId);
            if (s.CardsFail) return new InitiatePendingPaymentTransactionResponse { Message = "The bank card could not be charged.", IsSPError = true };
            s.Unpaids.Remove(u);
            return new InitiatePendingPaymentTransactionResponse();
        });
        api.Auth("CustomerOrder/ComplainRidePayment", (ComplainRidePaymentRequest r, Customer c) =>
        {
            var ride = s.Rides.FirstOrDefault(x => x.Customer == c && x.Serial == r.RideSerialNumber && x.Stage == Stage.Finished) ?? throw new Refused("Unknown ride.");
            if (ride.Pay != PaymentType.BankCard) throw new Refused("Only card payments can be disputed.");
            if (r.Fare < 0 || r.Fare >= ride.Fare) throw new Refused("The new fare must be less than the charged fare and not negative.");
            if (ride.ComplainedFare != null) throw new Refused("This fare is already disputed.");
            ride.ComplainedFare = r.Fare;
            Store.Print($"RIDE {ride.Id}: fare disputed, {ride.Fare} -> {r.Fare}");
            return new ComplainRidePaymentResponse();
        });

        api.Auth("CustomerOrder/AcceptRideComplaint", (AcceptRideComplaintRequest r, Customer c) =>
        {
            var ride = FareChanged(s, c, r.RideSerialNumber);
            (ride.Fare, ride.DriverFare) = (ride.DriverFare.Value, null);
            return new AcceptRideComplaintResponse();
        });
        api.Auth("CustomerOrder/RefuseRideComplaint", (RefuseRideComplaintRequest r, Customer c) =>
        {
            FareChanged(s, c, r.RideSerialNumber).DriverFare = null;
            return new RefuseRideComplaintResponse();
        });

        // Lost luggage.
        api.Auth("CustomerOrder/RecordLostLuggage", (RecordLostLuggageRequest r, Customer c) =>
        {
            var ride = s.Finished(c, r.RideId);
            if (!ride.LostLuggageOpen) (ride.LostLuggageId, ride.LostLuggageOpen) = (s.NextId(), true);
            Store.Print($"RIDE {ride.Id}: lost luggage case {ride.LostLuggageId} open");
            return new RecordLostLuggageResponse { LostLostLuggageId = ride.LostLuggageId.Value };
        });
        api.Auth("CustomerOrder/GetLostLuggage", (GetLostLuggageRequest r, Customer c) =>
            new GetLostLuggageResponse { LostLuggageCount = s.Rides.Count(x => x.Customer == c && x.LostLuggageOpen) });
        api.Auth("CustomerOrder/CloseLostLuggage", (CloseLostLuggageRequest r, Customer c) =>
        {
            var ride = s.Rides.FirstOrDefault(x => x.Customer == c && x.LostLuggageOpen && x.LostLuggageId == r.LostLuggageId) ?? throw new Refused("Unknown lost luggage case.");
            ride.LostLuggageOpen = false;
            Store.Print($"RIDE {ride.Id}: lost luggage case {r.LostLuggageId} closed ({r.LostLuggageCase})");
            return new CloseLostLuggageResponse();
        });

        // Pre-orders.
        api.Auth("CustomerOrder/CreatePreOrder", (CreatePreOrderRequest r, Customer c) =>
        {
            Store.Check(r.AddressFrom, "pickup");
            Store.Check(r.AddressTo, "destination");
            if (r.PreOrderTime.ToUniversalTime() < DateTime.UtcNow.AddMinutes(30)) throw new Refused("A pre-order must be at least 30 minutes ahead.");
            if (r.PaymentMethod == PaymentType.B2BPayment && !CustomerRoutes.KnownAsset(s, c, r.AssetId)) throw new Refused("Unknown company payment option.");
            s.PreOrders.Add(new PreOrder { DispoId = (int)s.NextId(), Customer = c, Order = r, Created = DateTime.UtcNow });
            return new CreatePreOrderResponse();
        });
        api.Auth("CustomerOrder/ListPreOrders", (ListPreOrdersRequest r, Customer c) =>
        {
            var list = s.PreOrders.Where(p => p.Customer == c).OrderBy(p => p.Order.PreOrderTime).ToList();
            var size = r.PageSize > 0 ? r.PageSize : 50;
            return new ListPreOrdersResponse
            {
                HasMoreItems = list.Count > (r.PageIndex + 1) * size,
                PreOrders = list.Skip(r.PageIndex * size).Take(size).Select(p => new PreOrderRide
                {
                    DispatcherTransactionId = p.DispoId, AddressFrom = p.Order.AddressFrom, AddressTo = p.Order.AddressTo, PreOrderTime = p.Order.PreOrderTime,
                    RideState = Store.State("Ordered"), CreationTime = p.Created, SelectedAbilityIds = p.Order.AbilityId, PaymentType = p.Order.PaymentMethod,
                    CostCenterName = p.Order.CostCenterName, AssetId = p.Order.AssetId, AssetType = p.Order.AssetType, BankCardId = p.Order.SimplePayRegistrationId, Comment = p.Order.Comment,
                }).ToList(),
            };
        });
        api.Auth("CustomerOrder/DeletePreOrder", (DeletePreOrderRequest r, Customer c) =>
            s.PreOrders.RemoveAll(p => p.Customer == c && p.DispoId == r.DispatcherTransactionId) > 0 ? new DeletePreOrderResponse() : throw new Refused("Unknown pre-order."));
    }

    static IEnumerable<FeeShare> Invitations(Store s, Customer c) => s.FeeShares.Where(f => f.PartnerPhone == c.UserName && f.Reaction == RideShareReaction.Pending);

    static void React(Store s, Customer c, long id, RideShareReaction reaction)
    {
        var f = Invitations(s, c).FirstOrDefault(x => x.Id == id) ?? throw new Refused("Unknown fare sharing.");
        f.Reaction = reaction;
        s.Push(f.Ride.Customer, reaction == RideShareReaction.Accepted ? "AcceptRideShare" : "DeclineRideShare", ("RideFeeSharingId", f.Id), ("RideId", f.Ride.Id),
            ("Title", "Fare sharing"), ("Message", $"{f.PartnerPhone} {(reaction == RideShareReaction.Accepted ? "accepted" : "declined")} to share the fare."));
    }

    static Ride FareChanged(Store s, Customer c, string serial) =>
        s.Rides.FirstOrDefault(x => x.Customer == c && x.Serial == serial && x.DriverFare != null) ?? throw new Refused("No fare change is pending for this ride.");

    static Unpaid UnpaidOf(Store s, Customer c, long id) => s.Unpaids.FirstOrDefault(u => u.Id == id && u.Ride.Customer == c) ?? throw new Refused("Unknown payment.");

    static UnpaidRide Unpaid(Unpaid u) => Pending(new UnpaidRide
    {
        RideFinancialTransactionId = u.Id, RideSerialNumber = u.Ride.Serial, Debit = u.Ride.Fare, BrandName = "Stand-in Taxi", BrandBankAccountNumber = "11111111-22222222-33333333",
        BankTransferDescriptionInfo = u.Ride.Serial, IsAnswerNeeded = u.AnswerNeeded,
    }, u.Ride);

    static T Pending<T>(T p, Ride r) where T : PendingRideBase
    {
        (p.RideId, p.RideAcceptTime, p.FromAddressArrivalTime, p.ToAddressArrivalTime) = (r.Id, r.Accepted, r.Arrived, r.Finished);
        (p.FromAddress, p.ToAddress, p.Currency) = (r.From, r.To, Store.Currency);
        return p;
    }
}
