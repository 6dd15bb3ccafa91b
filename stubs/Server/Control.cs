// Stand-in for the drivers and the dispatcher: /control/... routes (GET or POST, query parameters) that move rides on,
// raise the SignalR events and print the push messages (FCM data) the app expects. Without ?ride= they act on the latest ride.
namespace QuateRenPelraNex.Server;

static class Control
{
    public static void Map(WebApplication app, Store s)
    {
        void On(string name, Func<HttpRequest, object> act) => app.MapMethods("/control/" + name, ["GET", "POST"], (HttpContext ctx) =>
        {
            lock (s)
            {
                s.Current = ctx;
                try { return Results.Ok(act(ctx.Request)); }
                catch (Refused e) { return Results.BadRequest(e.Message); }
            }
        });
        Ride RideOf(HttpRequest q, bool active = true) =>
            (long.TryParse(q.Query["ride"], out var id) ? s.Rides.FirstOrDefault(r => r.Id == id) : s.Rides.LastOrDefault(r => !active || r.Stage < Stage.Finished))
            ?? throw new Refused("No such ride.");
        Ride At(HttpRequest q, Stage stage) => RideOf(q) is var r && r.Stage == stage ? r : throw new Refused($"Ride {r.Id} is {r.Stage}, not {stage}.");
        Customer CustomerOf(HttpRequest q) => (q.Query.ContainsKey("customer") || q.Query.ContainsKey("phone")
            ? s.Customers.FirstOrDefault(c => c.Id.ToString() == q.Query["customer"] || c.UserName != null && c.UserName == q.Query["phone"])
            : s.Customers.LastOrDefault(c => c.Done && !c.Deleted && c.UserName != null)) ?? throw new Refused("No such customer.");
        Ride PastRide(Customer c, PaymentType pay)
        {
            var (from, to) = (Store.ToAddress(Store.Places[1]), Store.ToAddress(Store.Places[3]));
            var ride = new Ride { Id = s.NextId(), Customer = c, From = from, To = to, Pay = pay, Stage = Stage.Finished, Distance = Store.RoadMeters(from.Coordinates, to.Coordinates), Driver = s.Drivers[0] };
            (ride.Created, ride.Accepted, ride.Arrived, ride.PickedUp, ride.Finished) = (DateTime.UtcNow.AddMinutes(-35), DateTime.UtcNow.AddMinutes(-30), DateTime.UtcNow.AddMinutes(-25), DateTime.UtcNow.AddMinutes(-24), DateTime.UtcNow.AddMinutes(-10));
            ride.Serial = $"R{ride.Finished:yyyyMMdd}-{ride.Id}";
            ride.Fare = s.Price(ride.Distance, 0, null);
            return ride;
        }
        object Show(Ride r) => new { Ride = r.Id, r.Serial, Customer = r.Customer.Id, Stage = r.Stage.ToString(), Driver = r.Driver?.Id, r.Fare };

        On("rides", q => s.Rides.Select(Show));
        On("assign", q =>
        {
            var r = At(q, Stage.Searching);
            var needs = Store.Needs(r.CarAbility, r.Abilities);
            var d = long.TryParse(q.Query["driver"], out var id) ? s.Drivers.FirstOrDefault(x => x.Id == id && x.Ride == null) : s.Nearest(r.From.Coordinates, needs);
            r.Driver = d ?? throw new Refused("No free driver.");
            (d.Ride, r.Stage, r.Accepted, r.StartLat, r.StartLon) = (r, Stage.Assigned, DateTime.UtcNow, d.Lat, d.Lon);
            r.EtaSec = Store.Seconds(Store.RoadMeters(new GPSCoord { Latitude = d.Lat, Longitude = d.Lon }, r.From.Coordinates));
            s.Push(r.Customer, "RideAccepted", ("RideId", r.Id), ("DriverId", d.Id), ("PlateNumber", d.Plate));
            return Show(r);
        });
        On("arrive", q =>
        {
            var r = At(q, Stage.Assigned);
            (r.Stage, r.Arrived) = (Stage.Arrived, DateTime.UtcNow);
            var text = q.Query["text"].ToString();
            var m = string.IsNullOrWhiteSpace(text) ? null : s.AddChat(r, true, text);
            _ = s.Signal(r.Customer, "DriverArrived", r.Id, r.Driver.Id, r.Driver.Plate, m?.MessageId, m?.MessageContent);
            s.Push(r.Customer, "DriverArrived", ("RideId", r.Id), ("DriverId", r.Driver.Id), ("PlateNumber", r.Driver.Plate));
            return Show(r);
        });
        On("pickup", q =>
        {
            var r = At(q, Stage.Arrived);
            (r.Stage, r.PickedUp) = (Stage.OnBoard, DateTime.UtcNow);
            return Show(r);
        });
        On("finish", q =>
        {
            var r = At(q, Stage.OnBoard);
            s.Finish(r);
            Store.Print($"RIDE {r.Id} finished: {r.Fare} {Store.Currency}");
            s.Push(r.Customer, "RideRatingRequired", ("RideId", r.Id));
            return Show(r);
        });
        On("decline", q =>
        {
            var r = RideOf(q);
            if (r.Stage > Stage.Assigned) throw new Refused($"Ride {r.Id} is {r.Stage}.");
            var had = r.Driver != null;
            s.Release(r);
            r.Stage = had ? Stage.Searching : Stage.Refused;
            s.Push(r.Customer, "RideDeclined", ("RideId", r.Id));
            return Show(r);
        });
        On("chat", q =>
        {
            var r = RideOf(q, false);
            var m = s.AddChat(r, true, q.Query["text"].ToString() is { Length: > 0 } t ? t : throw new Refused("text= is required."));
            _ = s.Signal(r.Customer, "TextMessageFromDriver", m.DriverId, r.Id, m.MessageId, m.MessageContent);
            s.Push(r.Customer, "TextMessage", ("RideId", r.Id), ("DriverId", m.DriverId), ("TextMessageId", m.MessageId), ("Message", m.MessageContent));
            return m;
        });
        On("delay", q =>
        {
            var r = At(q, Stage.Assigned);
            r.PendingDelay = int.TryParse(q.Query["minutes"], out var min) && min > 0 ? min : 5;
            _ = s.Signal(r.Customer, "RideDelayed", r.Id, r.PendingDelay, null, null);
            s.Push(r.Customer, "DriverIsLate", ("RideId", r.Id), ("DriverId", r.Driver.Id), ("DelayInMinutes", r.PendingDelay));
            return Show(r);
        });
        On("refuse-payment", q =>
        {
            var r = RideOf(q, false) is { Stage: Stage.Finished } f ? f : throw new Refused("The ride has not finished.");
            var u = s.Unpaids.FirstOrDefault(x => x.Ride == r) ?? new Unpaid { Id = s.NextId(), Ride = r };
            if (!s.Unpaids.Contains(u)) s.Unpaids.Add(u);
            _ = s.Signal(r.Customer, "PaymentRefused", u.Id);
            s.Push(r.Customer, "PaymentRefused", ("RideId", r.Id), ("Title", "Payment failed"), ("Message", $"The card payment of your ride ({r.Fare} {Store.Currency}) failed."));
            return new { Ride = r.Id, RideFinancialTransactionId = u.Id, r.Fare };
        });
        On("fare-change", q =>
        {
            var r = RideOf(q, false) is { Stage: Stage.Finished } f ? f : throw new Refused("The ride has not finished.");
            r.DriverFare = double.TryParse(q.Query["fare"], System.Globalization.CultureInfo.InvariantCulture, out var fare) && fare >= 0 ? fare : Store.Round10(r.Fare * 1.2);
            return Show(r);
        });
        On("rates", q =>
        {
            double Get(string key, double old) => double.TryParse(q.Query[key], System.Globalization.CultureInfo.InvariantCulture, out var v) ? v : old;
            (s.LastRate, s.Rate) = (s.Rate, Store.NewRate(Get("base", s.Rate.LocalFee), Get("km", Math.Round(s.Rate.LocalKmFee * 1.1)), Get("wait", s.Rate.LocalWaitFee)));
            var changeId = s.NextId().ToString();
            var message = $"New fares: {s.Rate.LocalFee} {Store.Currency} + {s.Rate.LocalKmFee} {Store.Currency}/km.";
            // Orders not yet on board end with the old fares: the app leaves the tracker on this notice.
            foreach (var r in s.Rides.Where(x => x.Stage < Stage.OnBoard))
            {
                s.Release(r);
                r.Stage = Stage.Cancelled;
                _ = s.Signal(r.Customer, "RateSetChangedNotificationToCustomer", r.Id, changeId, message);
                s.Push(r.Customer, "RateSetChanged", ("RideId", r.Id), ("RateSetChangeId", changeId), ("Message", message));
            }
            return s.Rate;
        });
        On("fee-share", q =>
        {
            var c = CustomerOf(q);
            var ride = PastRide(null, PaymentType.BankCard);
            var share = new FeeShare { Id = s.NextId(), Ride = ride, InviterPhone = "+36305550199", InviterName = "Test Inviter", PartnerPhone = c.UserName, Amount = (int)(ride.Fare / 2) };
            s.FeeShares.Add(share);
            s.Push(c, "StartRideShare", ("RideFeeSharingId", share.Id), ("Title", "Fare sharing"), ("Message", $"{share.InviterName} would share a taxi fare with you."));
            return new { RideFeeSharingId = share.Id, Customer = c.Id, share.Amount };
        });
        On("past-ride", q =>
        {
            var r = PastRide(CustomerOf(q), q.Query["pay"].ToString() switch { "cash" => PaymentType.Cash, "voucher" => PaymentType.DigiVoucher, _ => PaymentType.BankCard });
            s.Rides.Add(r);
            return Show(r);
        });
        On("minimum-client-version", q => s.MinimumClientVersion = int.TryParse(q.Query["value"], out var v) ? v : throw new Refused("value= is required."));
        On("confirm-login", q =>
        {
            var c = CustomerOf(q);
            (c.UnderConfirmation, c.PhoneId) = (false, c.PendingPhoneId ?? c.PhoneId);
            return new { Customer = c.Id, c.UserName };
        });
        On("inactive", q =>
        {
            var c = CustomerOf(q);
            c.Inactive = q.Query["value"] != "false";
            return new { Customer = c.Id, c.Inactive };
        });
        On("terms", q =>
        {
            s.Term = (s.Term.Id + 1, DateTime.UtcNow);
            return s.TermInfo();
        });
        On("card-fails", q => s.CardsFail = q.Query["value"] != "false");
        On("b2b", q => s.B2BPhones.Add(CustomerOf(q).UserName));
    }
}
