// Stand-in for the dispatch back end's data: customers, rides, drivers, places and tariffs, held in memory.
using System.Globalization;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.SignalR;

namespace QuateRenPelraNex.Server;

sealed class Refused(string message) : Exception(message);

enum Stage { Searching, Assigned, Arrived, OnBoard, Finished, Declined, Refused, Cancelled }

sealed class Customer
{
    public long Id;
    public string UserName, PhoneId, PendingPhoneId, Code, FirstName, LastName, Email, InvitationCode, Culture = "hu";
    public bool Done, Deleted, Inactive, UnderConfirmation, NewsLetter, ProfileAllowed;
    public long AcceptedTermId;
    public byte[] Image;
    public int CardPolls = -1;
    public List<Card> Cards = [];
    public List<Voucher> Vouchers = [];
    public List<FavouriteLocationInfo> Favourites = [];
    public Dictionary<long, BillingInformation> Billing = [];
    public List<Address> LastFroms = [], LastTos = [];
    public HashSet<string> UsedCodes = [];
}

sealed class Card { public long Id; public string Masked, Name; public bool Primary; public DateTime Expiry; }

sealed class Voucher { public long Id; public string Name; public double Amount; public DateTime ValidTo; public DateTime? Used; }

sealed record Place(string Name, string Street, string Number, string Zip, double Lat, double Lon, PointOfInterestInfo[] Pois = null);

sealed class Driver
{
    public long Id;
    public string FirstName, LastName, Plate, Brand, Type, Phone;
    public double Lat, Lon, Rating;
    public long[] Abilities;
    public Ride Ride;
}

sealed class Ride
{
    public long Id;
    public string Serial, Comment;
    public Customer Customer;
    public Address From, To;
    public PaymentType Pay;
    public long? CardId, VoucherId, CarAbility;
    public List<long> Abilities = [];
    public double Estimate, Fare;
    public int Distance, EtaSec, PendingDelay;
    public Stage Stage;
    public Driver Driver;
    public double StartLat, StartLon;
    public DateTime Created, Accepted, Arrived, PickedUp, Finished;
    public bool Rated;
    public int? DriverRating, CarRating;
    public List<ChatMessageInfo> Chat = [];
    public BillingInformation Billing;
    public long? LostLuggageId;
    public bool LostLuggageOpen;
    public double? ComplainedFare, DriverFare;
}

sealed class Unpaid { public long Id; public Ride Ride; public bool AnswerNeeded = true; }

sealed class FeeShare
{
    public long Id;
    public Ride Ride;
    public string InviterPhone, InviterName, PartnerPhone;
    public int Amount;
    public RideShareReaction Reaction = RideShareReaction.Pending;
    public DateTime Started = DateTime.UtcNow;
}

sealed class PreOrder { public int DispoId; public Customer Customer; public CreatePreOrderRequest Order; public DateTime Created; }

sealed class Store
{
    public const string Currency = "HUF";
    public const int SmsCodeLength = 4, MinimumAirDistance = 200;
    public static readonly PhoneCountry[] PhoneCountries =
        [new() { CountryCode = "HU", PhoneNumberArea = "36" }, new() { CountryCode = "AT", PhoneNumberArea = "43" }, new() { CountryCode = "DE", PhoneNumberArea = "49" }];
    public static readonly AbilityInfo[] CarAbilities =
        [new() { Id = 1, Name = "Estate", DisplayName = "Estate car" }, new() { Id = 2, Name = "Premium", DisplayName = "Premium" }];
    public static readonly AbilityInfo[] ExtraAbilities =
        [new() { Id = 10, Name = "Pet", DisplayName = "Pet allowed" }, new() { Id = 11, Name = "ChildSeat", DisplayName = "Child seat" }];
    public static readonly string[] CostCenters = ["Sales", "Operations", "Management"];
    static readonly Dictionary<string, double> Promotions = new() { ["WELCOME"] = 1000, ["TAXI500"] = 500 };
    static readonly Place Centre = new("Deák Ferenc tér", "Deák Ferenc tér", "1", "1052", 47.4979, 19.0540);
    public static readonly Place[] Places =
    [
        Centre,
        new("Nyugati pályaudvar", "Teréz körút", "55", "1062", 47.5105, 19.0566),
        new("Keleti pályaudvar", "Kerepesi út", "2", "1087", 47.5003, 19.0840),
        new("Hősök tere", "Hősök tere", "1", "1146", 47.5150, 19.0778),
        new("Széll Kálmán tér", "Széll Kálmán tér", "1", "1024", 47.5076, 19.0252),
        new("Móricz Zsigmond körtér", "Móricz Zsigmond körtér", "1", "1117", 47.4776, 19.0470),
        new("Parlament", "Kossuth Lajos tér", "1", "1055", 47.5070, 19.0456),
        new("Repülőtér", "Ferihegy", "2", "1185", 47.4369, 19.2556,
            [new() { Id = 1, Name = "Terminal 2A", GPSLatitude = 47.4330, GPSLongitude = 19.2610 }, new() { Id = 2, Name = "Terminal 2B", GPSLatitude = 47.4350, GPSLongitude = 19.2580 }]),
    ];
    static readonly byte[] Photo = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==");

    public readonly List<Customer> Customers = [];
    public readonly List<Ride> Rides = [];
    public readonly List<Unpaid> Unpaids = [];
    public readonly List<FeeShare> FeeShares = [];
    public readonly List<PreOrder> PreOrders = [];
    public readonly HashSet<string> B2BPhones = [];
    public readonly List<Driver> Drivers =
    [
        new() { Id = 101, FirstName = "Béla", LastName = "Kovács", Plate = "ABC-101", Brand = "Skoda", Type = "Octavia", Phone = "+36205550101", Lat = 47.5010, Lon = 19.0560, Rating = 4.8, Abilities = [] },
        new() { Id = 102, FirstName = "Anna", LastName = "Nagy", Plate = "ABC-102", Brand = "Toyota", Type = "Corolla Touring", Phone = "+36205550102", Lat = 47.5090, Lon = 19.0500, Rating = 4.6, Abilities = [1, 11] },
        new() { Id = 103, FirstName = "Gábor", LastName = "Tóth", Plate = "ABC-103", Brand = "Mercedes", Type = "E 220", Phone = "+36205550103", Lat = 47.4900, Lon = 19.0700, Rating = 4.9, Abilities = [2, 10] },
        new() { Id = 104, FirstName = "Éva", LastName = "Szabó", Plate = "ABC-104", Brand = "Skoda", Type = "Superb Combi", Phone = "+36205550104", Lat = 47.5120, Lon = 19.0300, Rating = 4.7, Abilities = [1, 10, 11] },
    ];
    public readonly Dictionary<string, Customer> Tokens = [];
    public Rate Rate = NewRate(1100, 440, 110), LastRate;
    public (long Id, DateTime Activation) Term = (1, new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc));
    public int MinimumClientVersion;
    public bool CardsFail;
    public IHubContext<RideHub> Hub;
    public HttpContext Current;
    public string BaseUrl => Current == null ? "" : $"{Current.Request.Scheme}://{Current.Request.Host}";
    long _nextId = 1000;
    readonly Random _random = new();

    public long NextId() => ++_nextId;

    public static Rate NewRate(double fee, double km, double wait) => new()
    {
        FareBase = fee, LocalFee = fee, LocalKmFee = km, LocalWaitFee = wait, PeripherialFee = fee, PeripherialKmFee = Math.Round(km * 1.2),
        PeripherialWaitFee = wait, RejectionFee = 1000, CancellationFee = 1000, LateFee = 500, DriverCompensationAfterDecline = 500, Currency = Currency,
    };

    public Tariff Tariff => new() { LocalFee = Rate.LocalFee, LocalKmFee = Rate.LocalKmFee, LocalWaitFee = Rate.LocalWaitFee, Currency = Currency };

    public static void Print(string line) => Console.WriteLine("[server] " + line);

    public void Push(Customer c, string type, params (string Key, object Value)[] data)
    {
        var d = new Dictionary<string, string> { ["MessageType"] = type };
        foreach (var (k, v) in data) d[k] = Convert.ToString(v, CultureInfo.InvariantCulture);
        // A title (e.g. "Driver Arrived") makes the phone show the data message as a notification the user can open.
        d.TryAdd("Title", System.Text.RegularExpressions.Regex.Replace(type, "(?<=[a-z])(?=[A-Z])", " "));
        Print($"PUSH to customer {c?.Id}: {JsonSerializer.Serialize(d)}");
    }

    public Task Signal(Customer c, string method, params object[] args) =>
        c == null ? Task.CompletedTask : Hub.Clients.Group("c" + c.Id).SendCoreAsync(method, args);

    public Customer Add(Customer c)
    {
        c.Id = NextId();
        Customers.Add(c);
        return c;
    }

    public Customer ByUser(string userName) =>
        userName == null ? null : Customers.FirstOrDefault(c => c.UserName == userName && !c.Deleted);

    public Customer TokenOwner(HttpContext ctx)
    {
        var auth = ctx?.Request.Headers.Authorization.ToString() ?? "";
        return Tokens.GetValueOrDefault(auth.StartsWith("Bearer ") ? auth[7..] : auth);
    }

    public Customer FromToken(HttpContext ctx) => TokenOwner(ctx) is { Deleted: false } c ? c : null;

    public string Phone(string countryCode, string number)
    {
        var digits = new string((number ?? "").Where(char.IsDigit).ToArray());
        var area = PhoneCountries.FirstOrDefault(p => p.CountryCode.Equals(countryCode, StringComparison.OrdinalIgnoreCase) || p.PhoneNumberArea == countryCode)?.PhoneNumberArea;
        if (digits.Length < 6) throw new Refused("Invalid phone number.");
        return "+" + (area != null && !digits.StartsWith(area) ? area + digits : digits);
    }

    public void SendCode(Customer c)
    {
        c.Code = string.Concat(Enumerable.Range(0, SmsCodeLength).Select(_ => _random.Next(10)));
        Print($"SMS to {c.UserName}: your registration code is {c.Code}");
    }

    public TermAndConditionInfo TermInfo() => new()
    {
        Id = Term.Id, ActivationDate = Term.Activation,
        ContentUrl = $"{BaseUrl}/info/terms-{Term.Id}", DifferencesUrl = $"{BaseUrl}/info/terms-{Term.Id}-changes",
    };

    public static List<VoucherInfo> UsableVouchers(Customer c) => c.Vouchers.Where(v => v.Used == null && v.ValidTo > DateTime.UtcNow)
        .Select((v, i) => new VoucherInfo { Id = v.Id, Amount = v.Amount, Currency = Currency, IsPrimary = i == 0, ValidTo = v.ValidTo, Name = v.Name }).ToList();

    public static List<BankCardInfo> BankCards(Customer c) => c.Cards
        .Select(k => new BankCardInfo { Id = k.Id, IsPrimary = k.Primary, MaskedCardNumber = k.Masked, CardExpiryDate = k.Expiry, CardName = k.Name }).ToList();

    public List<Voucher> AddPromotion(Customer c, string code)
    {
        code = code?.Trim().ToUpperInvariant();
        if (string.IsNullOrEmpty(code)) throw new Refused("Enter a promotion code.");
        if (!c.UsedCodes.Add(code)) throw new Refused("This promotion code has already been used.");
        var inviter = Customers.FirstOrDefault(x => x.InvitationCode == code && x != c && !x.Deleted);
        if (!Promotions.TryGetValue(code, out var amount) && inviter == null)
        {
            c.UsedCodes.Remove(code);
            throw new Refused("Unknown promotion code.");
        }
        if (inviter != null) inviter.Vouchers.Add(NewVoucher("Invited a friend", 1000));
        var v = NewVoucher(inviter != null ? "Invitation" : code, inviter != null ? 1000 : amount);
        c.Vouchers.Add(v);
        return [v];
    }

    Voucher NewVoucher(string name, double amount) => new() { Id = NextId(), Name = name, Amount = amount, ValidTo = DateTime.UtcNow.AddDays(90) };

    // Places, geocoding and distances.
    static string Fold(string s) => new string((s ?? "").Normalize(NormalizationForm.FormD)
        .Where(ch => CharUnicodeInfo.GetUnicodeCategory(ch) != UnicodeCategory.NonSpacingMark).ToArray()).ToLowerInvariant().Trim();

    public static IEnumerable<Place> Search(string text, double? lat, double? lon)
    {
        var q = Fold(text);
        if (q.Length == 0) return [];
        return Places.Where(p => Fold(p.Name).Contains(q) || Fold(p.Street).Contains(q) || q.Contains(Fold(p.Street)) || q.Contains(Fold(p.Name)))
            .OrderBy(p => lat is double a && lon is double o ? Meters(a, o, p.Lat, p.Lon) : 0);
    }

    public static AddressServiceArea ToAddress(Place p, double? lat = null, double? lon = null, bool withPois = true) => new()
    {
        Country = "Magyarország", CountryCode = "HU", ZipCode = p.Zip, City = "Budapest", Street = p.Street, Number = p.Number, Name = p.Name,
        Coordinates = new GPSCoord { Latitude = lat ?? p.Lat, Longitude = lon ?? p.Lon },
        ServiceAreaId = InServiceArea(lat ?? p.Lat, lon ?? p.Lon) ? 1 : null,
        PointOfInterestInfos = withPois ? p.Pois?.ToList() : null,
    };

    public static AddressServiceArea Reverse(double lat, double lon, bool withPois)
    {
        var p = Places.MinBy(x => Meters(lat, lon, x.Lat, x.Lon));
        return ToAddress(p, lat, lon, withPois && Meters(lat, lon, p.Lat, p.Lon) < 2000);
    }

    public static bool InServiceArea(double lat, double lon) => Meters(lat, lon, Centre.Lat, Centre.Lon) < 30000;

    public static double Meters(double lat1, double lon1, double lat2, double lon2)
    {
        double r = Math.PI / 180, dLat = (lat2 - lat1) * r, dLon = (lon2 - lon1) * r;
        var h = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(lat1 * r) * Math.Cos(lat2 * r) * Math.Pow(Math.Sin(dLon / 2), 2);
        return 2 * 6371000 * Math.Asin(Math.Sqrt(h));
    }

    public static double Bearing(double lat1, double lon1, double lat2, double lon2) =>
        (Math.Atan2(lon2 - lon1, lat2 - lat1) * 180 / Math.PI + 360) % 360;

    public static GPSCoord Check(Address a, string what) =>
        a?.Coordinates is { } g && InServiceArea(g.Latitude, g.Longitude) ? g : throw new Refused($"The {what} address is missing or outside the service area.");

    // Offers: road distance = 1.3 x air distance at 30 km/h; ETA from the nearest free driver that has the abilities.
    public static int RoadMeters(GPSCoord a, GPSCoord b) => (int)(Meters(a.Latitude, a.Longitude, b.Latitude, b.Longitude) * 1.3);

    public static int Seconds(int meters) => Math.Max(60, meters * 120 / 1000);

    static double Multiplier(long? carAbility) => carAbility switch { 1 => 1.1, 2 => 1.4, _ => 1.0 };

    public static double Round10(double v) => Math.Round(v / 10) * 10;

    public double Price(int meters, double waitMinutes, long? carAbility) =>
        Round10((Rate.LocalFee + meters / 1000.0 * Rate.LocalKmFee + waitMinutes * Rate.LocalWaitFee) * Multiplier(carAbility));

    public Driver Nearest(GPSCoord at, IEnumerable<long> abilities) => Drivers
        .Where(d => d.Ride == null && abilities.All(d.Abilities.Contains))
        .MinBy(d => Meters(d.Lat, d.Lon, at.Latitude, at.Longitude));

    public int? Eta(GPSCoord at, IEnumerable<long> abilities) => Nearest(at, abilities) is { } d
        ? Seconds(RoadMeters(new GPSCoord { Latitude = d.Lat, Longitude = d.Lon }, at)) : null;

    public static IEnumerable<long?> OfferAbilities => new long?[] { null }.Concat(CarAbilities.Select(a => (long?)a.Id));

    public static IEnumerable<long> Needs(long? carAbility, IEnumerable<long> extras) =>
        (extras ?? []).Where(id => ExtraAbilities.Any(a => a.Id == id)).Concat(carAbility is long c ? [c] : []);

    // Rides.
    public Ride Active(Customer c) => Rides.FirstOrDefault(r => r.Customer == c && r.Stage < Stage.Finished);

    public Ride RideOf(Customer c, long id) => Rides.FirstOrDefault(r => r.Id == id && r.Customer == c) ?? throw new Refused("Unknown ride.");

    public Ride Finished(Customer c, long id) => RideOf(c, id) is { Stage: Stage.Finished } r ? r : throw new Refused("The ride has not finished.");

    public void Release(Ride r)
    {
        if (r.Driver == null) return;
        (r.Driver.Lat, r.Driver.Lon) = Position(r);
        r.Driver.Ride = null;
        if (r.Stage < Stage.Finished) r.Driver = null;
    }

    public (double Lat, double Lon) Position(Ride r)
    {
        var (from, to) = (r.From.Coordinates, r.To.Coordinates);
        return r.Stage switch
        {
            Stage.Assigned => Lerp(r.StartLat, r.StartLon, from.Latitude, from.Longitude, (DateTime.UtcNow - r.Accepted).TotalSeconds / r.EtaSec),
            Stage.OnBoard => Lerp(from.Latitude, from.Longitude, to.Latitude, to.Longitude, (DateTime.UtcNow - r.PickedUp).TotalSeconds / Seconds(r.Distance)),
            Stage.Finished => (to.Latitude, to.Longitude),
            _ => (from.Latitude, from.Longitude),
        };
    }

    static (double, double) Lerp(double lat1, double lon1, double lat2, double lon2, double t)
    {
        t = Math.Clamp(t, 0, 1);
        return (lat1 + (lat2 - lat1) * t, lon1 + (lon2 - lon1) * t);
    }

    public DateTime EstimatedArrival(Ride r) => r.Stage switch
    {
        Stage.Searching => r.Created.AddSeconds(r.EtaSec),
        Stage.Assigned or Stage.Arrived => r.Accepted.AddSeconds(r.EtaSec),
        _ => r.PickedUp.AddSeconds(Seconds(r.Distance)),
    };

    // The app reads two vocabularies of ride states: the tracker's (PollRide) and the start screen's (GetRideState).
    public static RideStateDTO State(string name) => Enum.Parse<RideStateDTO>(name);

    public static RideStateDTO TrackerState(Ride r) => State(r.Stage switch
    {
        Stage.Searching => "Unallocated", Stage.Assigned or Stage.Arrived => "Accepted", Stage.OnBoard => "PassengerOnBoard",
        Stage.Finished => "FinishedByDriver", Stage.Declined => "DeclinedByCustomer", Stage.Cancelled => "ServerCancelled", _ => "Rejected",
    });

    public static RideStateDTO StartState(Ride r) => State(r.Stage switch { Stage.Searching => "Ordering", Stage.Arrived => "OnSpot", _ => "OnWay" });

    public CustomerRideStateMinimal Minimal(Ride r, RideStateDTO state) => new()
    {
        RideState = state, Id = r.Id, CreatedDate = r.Created, EstimatedArriveDate = EstimatedArrival(r),
        AddressFrom = r.From, AddressTo = r.To, IsRated = r.Rated,
    };

    public QuateRen.PelraNex.ServiceData.DTOs.CustomerPollRide.DriverInfo DriverInfo(Ride r)
    {
        var d = r.Driver;
        var (lat, lon) = Position(r);
        var target = r.Stage == Stage.OnBoard ? r.To.Coordinates : r.From.Coordinates;
        return new()
        {
            RegistrationPlate = d.Plate, CarBrand = d.Brand, CarType = d.Type, FirstName = d.FirstName, ProfilPicture = Photo, BrandName = "Stand-in Taxi",
            DriverLatitude = lat, DriverLongitude = lon, DriverBearing = Bearing(lat, lon, target.Latitude, target.Longitude),
            DriverRating = d.Rating, DriverId = d.Id, DriverPhoneNumber = d.Phone,
        };
    }

    public static byte[] DriverPhoto(Ride r) => r.Driver == null ? null : Photo;

    public static DriverDetails Details(Ride r) => r.Driver is { } d
        ? new() { DriverId = d.Id, FirstName = d.FirstName, LastName = d.LastName, ProfileImage = Photo, CarType = $"{d.Brand} {d.Type}", PlateNumber = d.Plate }
        : null;

    public static List<TimeStampedGpsCoord> Path(Ride r) => Enumerable.Range(0, 5).Select(i => new TimeStampedGpsCoord
    {
        Latitude = r.From.Coordinates.Latitude + (r.To.Coordinates.Latitude - r.From.Coordinates.Latitude) * i / 4,
        Longitude = r.From.Coordinates.Longitude + (r.To.Coordinates.Longitude - r.From.Coordinates.Longitude) * i / 4,
        RecordTimeUtc = r.PickedUp + (r.Finished - r.PickedUp) * i / 4,
    }).ToList();

    public void Finish(Ride r)
    {
        r.Finished = DateTime.UtcNow;
        var wait = Math.Max(0, (r.PickedUp - r.Arrived).TotalMinutes - 2);
        r.Fare = Price(r.Distance, wait, r.CarAbility);
        if (r.Customer.Vouchers.FirstOrDefault(v => v.Id == r.VoucherId && v.Used == null) is { } v)
        {
            v.Used = r.Finished;
            r.Fare = Math.Max(0, r.Fare - v.Amount);
        }
        r.Stage = Stage.Finished;
        Release(r);
    }

    public List<ChatMessageInfo> ChatOf(Customer c, long rideId) => RideOf(c, rideId).Chat;

    public ChatMessageInfo AddChat(Ride r, bool fromDriver, string text)
    {
        var m = new ChatMessageInfo { MessageId = NextId(), MessageContent = text, IsDriverToCustomer = fromDriver, SentTime = DateTime.UtcNow, RideId = r.Id, CustomerId = r.Customer?.Id ?? 0, DriverId = r.Driver?.Id ?? 0 };
        r.Chat.Add(m);
        Print($"CHAT ride {r.Id} {(fromDriver ? "driver -> customer" : "customer -> driver")}: {text}");
        return m;
    }
}
