// Stand-in for the back end's Technical, Customer and Payment controllers: registration, login, profile, terms, billing, cards, vouchers, favourites, B2B.
namespace QuateRenPelraNex.Server;

static class CustomerRoutes
{
    public static void Map(Api api, Store s)
    {
        api.Anon("Technical/GetServiceAreaServer", (GetServiceAreaServerRequest r) =>
            new GetServiceAreaServerResponse { Name = "Stand-in service area", ServiceAreaServerUrl = s.BaseUrl, SignalRNETCoreServerUrl = s.BaseUrl });
        api.Anon("Technical/StoreClientLogs", (StoreClientLogsRequest r) =>
        {
            Store.Print($"LOGS from device {r.DeviceUniqueIdentifier}: {r.LogRecords?.Length ?? 0} records");
            return new StoreClientLogsResponse();
        });
        api.Anon("Technical/InsertAudit", (InsertAuditRequest r) =>
        {
            Store.Print($"AUDIT: {r.Logs?.Length ?? 0} records [{string.Join(",", r.Logs?.Select(l => l.ActionEnum).Distinct() ?? [])}]");
            return new InsertAuditResponse();
        });
        api.Auth("Technical/GetRideChatHistory", (GetRideChatHistoryRequest r, Customer c) => new GetRideChatHistoryResponse { ChatMessages = s.ChatOf(c, r.RideId) });
        api.Auth("Technical/GetLostLuggageChatHistory", (GetRideChatHistoryRequest r, Customer c) => new GetRideChatHistoryResponse { ChatMessages = s.ChatOf(c, r.RideId) });

        // Registration and login. The user name is the phone number; the device id is the password.
        api.Anon("Customer/GetPreStartData", (CustomerPreStartDataRequest r) => new CustomerPreStartDataResponse
        {
            SMSCodeLength = Store.SmsCodeLength, SMSRegistrationCodeResendIntervalInSeconds = 30, PhoneCountries = [.. Store.PhoneCountries],
            TOSUrl = s.BaseUrl + "/info/terms", PrivacyPolicyUrl = s.BaseUrl + "/info/privacy", FaresInfomationUrl = s.BaseUrl + "/info/fares",
            InfoForCompaniesUrl = s.BaseUrl + "/info/companies", LegalInfomationUrl = s.BaseUrl + "/info/legal", JobsInfomationUrl = s.BaseUrl + "/info/jobs",
            SimplePayLiveUpdateSuccessMagicString = "card-registration-done", SimplePayLiveUpdateFailedMagicString = "card-registration-timeout",
            MinimumClientVersion = s.MinimumClientVersion, UILogStorageTimeInMinutes = 60 * 24,
            IosAppDownloadUrl = s.BaseUrl + "/info/download", AndroidAppDownloadUrl = s.BaseUrl + "/info/download",
        });
        api.Anon("Customer/RegisterCustomer", (RegistrationRequest r) =>
        {
            var phone = s.Phone(r.PhoneNumberCountryCode, r.PhoneNumber);
            var c = s.ByUser(phone) ?? s.Add(new Customer { UserName = phone });
            if (c.Done) c.PendingPhoneId = r.PhoneIdentity;
            else c.PhoneId = r.PhoneIdentity;
            s.SendCode(c);
            return new RegistrationResponse { CustomerId = c.Id };
        });
        api.Anon("Customer/ResendRegistrationCode", (ResendRegistrationCodeRequest r) =>
        {
            s.SendCode(s.Customers.FirstOrDefault(c => c.Id == r.CustomerId && c.Code != null) ?? throw new Refused("No registration in progress."));
            return new ResendRegistrationCodeResponse();
        });
        api.Anon("Customer/ValidateRegistrationCode", (ValidateRegistrationCodeRequest r) =>
        {
            var c = s.Customers.FirstOrDefault(x => x.Id == r.CustomerId && x.Code != null && x.Code == r.Code?.Trim()) ?? throw new Refused("The registration code is wrong.");
            c.Code = null;
            // An existing profile moves to a new device only after the owner confirms it (/control/confirm-login).
            c.UnderConfirmation = c.Done && c.PhoneId != r.PhoneIdentity;
            var email = c.Email ?? "";
            var at = email.IndexOf('@');
            return new ValidateRegistrationCodeResponse
            {
                IsExistingCustomer = c.Done, UserName = c.UserName,
                MaskedEmailAddress = c.Done && at > 0 ? email[0] + new string('*', at - 1) + email[at..] : null,
            };
        });
        api.Anon("Customer/PollLoginState", (PollLoginStateRequest r) =>
            new PollLoginStateResponse { IsUnderConfirmation = s.ByUser(r.UserName) is { Done: true } c ? c.UnderConfirmation : null });
        api.Anon("Customer/DeniedRegistration", (DeniedRegistrationRequest r) =>
        {
            var phone = s.Phone(r.PhoneNumberCountryCode, r.PhoneNumber);
            var old = s.ByUser(phone);
            if (old is { Done: true, UnderConfirmation: false })
                return new DeniedRegistrationResponse { IsLoginAlreadyConfirmed = true, Message = "The profile has already been confirmed." };
            if (old != null) old.UserName = null;
            return new DeniedRegistrationResponse { NewCustomerId = s.Add(new Customer { UserName = phone, PhoneId = r.PhoneIdentity }).Id };
        });
        api.Anon("Customer/CustomerRegistrationDone", (CustomerRegistrationDoneRequest r) =>
        {
            var d = r.CustomerData ?? throw new Refused("Missing customer data.");
            var c = s.Customers.FirstOrDefault(x => x.Id == d.CustomerId) ?? throw new Refused("Unknown customer.");
            if (c.Deleted || c.UserName == null)
                return new CustomerRegistrationDoneResponse { Message = "The profile has been deleted.", RegistrationBlockingErrorCode = RegistrationBlockingErrorCode.ProfileDeleted };
            if (c.Done)
                return new CustomerRegistrationDoneResponse { Message = "The profile is already active.", RegistrationBlockingErrorCode = RegistrationBlockingErrorCode.ProfileAlreadyActivated };
            if (string.IsNullOrWhiteSpace(d.FirstName) || string.IsNullOrWhiteSpace(d.LastName) || string.IsNullOrWhiteSpace(d.Email))
                throw new Refused("Name and e-mail address are required.");
            if (d.ActiveTermAndConditionId != s.Term.Id) throw new Refused("Accept the current terms and conditions.");
            (c.FirstName, c.LastName, c.Email, c.NewsLetter, c.ProfileAllowed) = (d.FirstName.Trim(), d.LastName.Trim(), d.Email.Trim(), d.IsNewsLetterAllowed, d.IsProfileCreateAllowed);
            (c.Done, c.AcceptedTermId, c.InvitationCode) = (true, d.ActiveTermAndConditionId, $"FRIEND{c.Id}");
            Store.Print($"Customer {c.Id} ({c.UserName}) registered");
            return new CustomerRegistrationDoneResponse();
        });
        api.Anon("Customer/LoginCustomer", (LoginCustomerRequest r) =>
        {
            var c = s.ByUser(r.UserName);
            if (c is not { Done: true } || c.PhoneId != r.Password) throw new Refused("Unknown user or device.");
            if (c.Inactive) return new LoginCustomerResponse { Message = "The account is inactive.", IsCustomerInactive = true };
            var token = Guid.NewGuid().ToString("N");
            s.Tokens[token] = c;
            return new LoginCustomerResponse { AccessToken = token, RefreshToken = Guid.NewGuid().ToString("N") };
        });
        api.Anon("Customer/RequestProfileRestoration", (RequestProfileRestorationRequest r) =>
        {
            if (s.TokenOwner(s.Current) is not { Deleted: false } c) return new RequestProfileRestorationResponse { Message = "The profile no longer exists.", IsProfileDeleted = true };
            Store.Print($"Profile restoration requested for customer {c.Id} ({c.UserName})");
            return new RequestProfileRestorationResponse();
        });

        // Terms and conditions.
        api.Anon("Customer/GetTermAndConditionForRegistration", (GetTermAndConditionForRegistrationRequest r) =>
            new GetTermAndConditionForRegistrationResponse { Active = s.TermInfo() });
        api.Auth("Customer/GetUnacceptedTermAndCondition", (GetUnacceptedTermAndConditionRequest r, Customer c) =>
            new GetUnacceptedTermAndConditionResponse { Active = c.AcceptedTermId == s.Term.Id ? null : s.TermInfo() });
        api.Auth("Customer/AcceptTermAndCondition", (AcceptTermAndConditionRequest r, Customer c) =>
        {
            c.AcceptedTermId = r.TermAndConditionId == s.Term.Id ? r.TermAndConditionId : throw new Refused("Unknown terms and conditions.");
            return new AcceptTermAndConditionResponse();
        });
        api.Auth("Customer/RefuseTermAndCondition", (RefuseTermAndConditionRequest r, Customer c) =>
        {
            Store.Print($"Customer {c.Id} refused terms {r.TermAndConditionId}");
            return new RefuseTermAndConditionResponse();
        });

        // Profile.
        api.Auth("Customer/GetAfterLoginStartDataV2", (GetAfterLoginStartDataRequest r, Customer c) => new GetAfterLoginStartDataResponse
        {
            MinimumOrderAirDistanceMeter = Store.MinimumAirDistance, OrderClientMapInactivityRefreshThresoldMinute = 5, OrderClientRideStatePollThresoldSec = 2,
            OrderClientDefaultMapCenterCoordinates = new GPSCoord { Latitude = Store.Places[0].Lat, Longitude = Store.Places[0].Lon },
            ExtraAbilities = [.. Store.ExtraAbilities], CarAbilities = [.. Store.CarAbilities], BankCards = Store.BankCards(c), Vouchers = Store.UsableVouchers(c),
            LastAddressFroms = c.LastFroms, LastAddressTos = c.LastTos, DistanceToReusePickupPoints = 100, FavouriteLocationInfos = c.Favourites,
            Tariff = s.Tariff, InvitationCode = c.InvitationCode, DispatcherPhoneNumber = "+3615550100", LightWeightOfferRefreshTimeInSec = 5,
            IsPrimaryBankCardExpired = c.Cards.Any(k => k.Primary && k.Expiry < DateTime.UtcNow), HasExpiredBankCard = c.Cards.Any(k => k.Expiry < DateTime.UtcNow),
        });
        api.Auth("Customer/GetCustomerData", (GetCustomerDataRequest r, Customer c) => new GetCustomerDataResponse
        {
            CustomerData = new() { FirstName = c.FirstName, LastName = c.LastName, Email = c.Email, IsNewsLetterAllowed = c.NewsLetter, IsProfileCreateAllowed = c.ProfileAllowed },
        });
        api.Auth("Customer/UpdateCustomerData", (UpdateCustomerDataRequest r, Customer c) =>
        {
            var d = r.CustomerData;
            if (string.IsNullOrWhiteSpace(d?.FirstName) || string.IsNullOrWhiteSpace(d.LastName) || string.IsNullOrWhiteSpace(d.Email))
                throw new Refused("Name and e-mail address are required.");
            (c.FirstName, c.LastName, c.Email, c.NewsLetter, c.ProfileAllowed) = (d.FirstName.Trim(), d.LastName.Trim(), d.Email.Trim(), d.IsNewsLetterAllowed, d.IsProfileCreateAllowed);
            return new UpdateCustomerDataResponse();
        });
        api.Auth("Customer/DeleteCustomer", (DeleteCustomerRequest r, Customer c) =>
        {
            if (s.Active(c) != null) throw new Refused("The profile cannot be deleted during a ride.");
            c.Deleted = true;
            Store.Print($"Customer {c.Id} deleted");
            return new DeleteCustomerResponse();
        });
        api.App.MapMethods("/api/Customer/GetCustomerImage", ["GET", "POST"], (HttpContext ctx) =>
        {
            lock (s) return s.FromToken(ctx) is { Image: { } image } ? Results.Bytes(image, "image/jpeg") : Results.NotFound();
        });
        api.App.MapPost("/api/Customer/PostCustomerImage", async (HttpContext ctx) =>
        {
            var body = new MemoryStream();
            if (ctx.Request.ContentType?.StartsWith("multipart/") == true) await (await ctx.Request.ReadFormAsync()).Files[0].CopyToAsync(body);
            else await ctx.Request.Body.CopyToAsync(body);
            lock (s)
            {
                if (s.FromToken(ctx) is not { } c) return Results.Unauthorized();
                c.Image = body.Length > 0 ? body.ToArray() : null;
                Store.Print($"Customer {c.Id} profile image: {body.Length} bytes");
                return Results.Ok(new UploadCustomerImageResponse { Success = c.Image != null, Message = c.Image == null ? "Empty image." : null });
            }
        });
        api.Auth("Customer/ChangePreferredLanguage", (ChangePreferredLanguageRequest r, Customer c) =>
        {
            c.Culture = r.PreferredLanguage ?? r.CultureName ?? c.Culture;
            Store.Print($"Customer {c.Id} prefers {c.Culture}");
            return new ChangePreferredLanguageResponse();
        });
        api.Auth("Customer/GetCustomerInvitedMessage", (GetCustomerInvitedMessageRequest r, Customer c) => new GetCustomerInvitedMessageResponse
        {
            InviteMessage = $"Order your taxi with the app and enter my code {c.InvitationCode}: we both get a 1000 {Store.Currency} voucher.",
        });
        api.Auth("Customer/GetCurrentAndLastRates", (GetCurrentAndLastRatesForCustomerRequest r, Customer c) =>
            new GetCurrentAndLastRatesForCustomerResponse { Current = s.Rate, Last = s.LastRate ?? s.Rate });

        // Billing data: key 0 is the cash payment mode, other keys are card ids.
        api.Auth("Customer/GetCashBillingInformation", (GetBillingInformationRequest r, Customer c) =>
            new GetBillingInformationResponse { BillingInformation = c.Billing.GetValueOrDefault(0) ?? new() });
        api.Auth("Customer/GetCardBillingInformation", (GetCardBillingInformationRequest r, Customer c) =>
            new GetCardBillingInformationResponse { BillingInformation = c.Billing.GetValueOrDefault(r.SimplePayRegistrationId) ?? new(), CardName = CardOf(c, r.SimplePayRegistrationId).Name });
        api.Auth("Customer/CreateBillingInformation", (CreateBillingInformationRequest r, Customer c) =>
        {
            var key = r.IsBankCard ? CardOf(c, r.SimplepayRegistrationId ?? 0).Id : 0;
            c.Billing[key] = Valid(r.BillingInformation);
            c.Billing[key].Id = s.NextId();
            return new CreateBillingInformationResponse();
        });
        api.Auth("Customer/UpdateBillingInformation", (UpdateBillingInformationRequest r, Customer c) =>
        {
            var key = r.SimplePayRegistrationId is long id ? CardOf(c, id).Id : 0;
            var info = Valid(r.BillingInformation);
            info.Id = c.Billing.TryGetValue(key, out var old) ? old.Id : s.NextId();
            c.Billing[key] = info;
            return new UpdateBillingInformationResponse();
        });
        api.Auth("Customer/DeleteBillingInformation", (DeleteBillingInformationRequest r, Customer c) =>
        {
            var key = c.Billing.FirstOrDefault(b => b.Value.Id == r.BillingInformationId);
            if (key.Value == null) throw new Refused("Unknown billing data.");
            c.Billing.Remove(key.Key);
            return new DeleteBillingInformationResponse();
        });
        api.Auth("Customer/GetBillingAddressByTaxNumber", (GetBillingAddressByTaxNumberRequest r, Customer c) =>
            new string((r.TaxNumber ?? "").Where(char.IsDigit).ToArray()).StartsWith("12345678")
                ? new GetBillingAddressByTaxNumberResponse { CompanyName = "Example Trading Ltd.", Address = new() { CountryCode = "HU", ZipCode = "1052", City = "Budapest", Street = "Deák Ferenc tér 1" } }
                : throw new Refused("No company is registered with this tax number."));
        api.Auth("Customer/UpdatePaymentmodeName", (UpdatePaymentmodeNameRequest r, Customer c) =>
        {
            CardOf(c, r.SimplePayRegistrationId).Name = string.IsNullOrWhiteSpace(r.NewName) ? throw new Refused("Enter a name.") : r.NewName.Trim();
            return new UpdatePaymentmodeNameResponse();
        });

        // Bank cards: the form's link carries the success magic string; the second progress poll completes the registration.
        api.Auth("Customer/RegisterBankCard", (RegisterBankCardRequest r, Customer c) =>
        {
            c.CardPolls = 0;
            return new RegisterBankCardResponse
            {
                SimplePayRegistrationFormHTMLContent = $"<html><body><h3>Card registration (stand-in)</h3><a href=\"{s.BaseUrl}/info/card-registration-done\">Register test card</a> "
                    + $"<a href=\"{s.BaseUrl}/info/card-registration-timeout\">Cancel</a></body></html>",
            };
        });
        api.Auth("Customer/PollCardRegistrationProgress", (PollCardRegistrationProgressRequest r, Customer c) =>
        {
            if (c.CardPolls < 0) throw new Refused("No card registration in progress.");
            if (++c.CardPolls < 2) return new PollCardRegistrationProgressResponse { IsWaitingForSP = true };
            c.CardPolls = -1;
            var reference = $"SP{s.NextId()}";
            if (s.CardsFail) return new PollCardRegistrationProgressResponse { CardRegistrationFinished = true, SimplePayPaymentReferenceNumber = reference };
            var id = s.NextId();
            c.Cards.Add(new Card { Id = id, Masked = $"**** **** **** {id % 10000:0000}", Name = $"Card {c.Cards.Count + 1}", Primary = c.Cards.Count == 0, Expiry = DateTime.UtcNow.AddYears(3) });
            return new PollCardRegistrationProgressResponse { CardRegistrationFinished = true, CardRegistrationSuccessed = true, SimplePayPaymentReferenceNumber = reference };
        });
        api.Auth("Payment/UpdateSimplePayRegistrationPrimary", (UpdateSimplePayRegistrationPrimaryRequest r, Customer c) =>
        {
            var card = CardOf(c, r.SimplePayRegistrationId);
            c.Cards.ForEach(k => k.Primary = k == card);
            return new UpdateSimplePayRegistrationPrimaryResponse();
        });
        api.Auth("Payment/CancleSimplePayRegistration", (CancleSimplePayRegistrationRequest r, Customer c) =>
        {
            var card = CardOf(c, r.SimplePayregistrationId);
            c.Cards.Remove(card);
            c.Billing.Remove(card.Id);
            if (card.Primary && c.Cards.Count > 0) c.Cards[0].Primary = true;
            return new CancleSimplePayRegistrationResponse();
        });

        // Vouchers and promotion codes.
        api.Auth("Customer/AddPromotionCode", (GenerateVoucherRequest r, Customer c) => new GenerateVoucherResponse
        {
            Vouchers = s.AddPromotion(c, r.PromotionCode).Select(v => new QuateRen.PelraNex.ServiceData.DTOs.CustomerVoucher.Voucher { Name = v.Name, Amount = v.Amount, ValidTo = v.ValidTo }).ToList(),
        });
        api.Auth("Customer/GetVouchers", (GetVouchersRequest r, Customer c) => new GetVouchersResponse
        {
            VoucherList = c.Vouchers.Select(v => new FullVoucherInfo
            {
                Name = v.Name, Value = v.Amount, Currency = Store.Currency, UseDate = v.Used, ExpDate = v.ValidTo,
            }).ToList(),
        });

        // Favourite places.
        api.Auth("Customer/GetFavouriteLocations", (GetFavouriteLocationsRequest r, Customer c) => new GetFavouriteLocationsResponse { FavouriteLocationsInfos = c.Favourites });
        api.Auth("Customer/CreateFavouriteLocation", (CreateFavouriteLocationRequest r, Customer c) =>
        {
            var f = ValidFavourite(r.FavouriteLocationsInfo, c);
            f.Id = s.NextId();
            c.Favourites.Add(f);
            return new CreateFavouriteLocationResponse { NewFavouriteLocationId = f.Id.Value };
        });
        api.Auth("Customer/UpdateFavouriteLocation", (UpdateFavouriteLocationRequest r, Customer c) =>
        {
            var f = ValidFavourite(r.FavouriteLocationsInfo, c);
            var i = c.Favourites.FindIndex(x => x.Id == f.Id);
            c.Favourites[i < 0 ? throw new Refused("Unknown favourite place.") : i] = f;
            return new UpdateFavouriteLocationResponse();
        });
        api.Auth("Customer/DeleteFavouriteLocation", (DeleteFavouriteLocationRequest r, Customer c) =>
            c.Favourites.RemoveAll(f => f.Id == r.FavouriteLocationId) > 0 ? new DeleteFavouriteLocationResponse() : throw new Refused("Unknown favourite place."));

        // B2B payment: phone numbers given a company card by /control/b2b, and one company code.
        api.Auth("Payment/GetTaxipayByPhoneNumber", (GetTaxipayByPhoneNumberRequest r, Customer c) => new GetTaxipayByPhoneNumberResponse
        {
            CustomerAssets = s.B2BPhones.Contains(c.UserName)
                ? [new CustomerTaxipay { AssetId = CompanyCard, PartnerName = "Example Partner Ltd.", AssetType = CustomerAssetType.Card }] : [],
        });
        api.Auth("Payment/GetCostCenters", (GetCostCentersBirdieRequest r, Customer c) => KnownAsset(s, c, r.AssetId)
            ? new GetCostCentersBirdieResponse { CostCenters = [.. Store.CostCenters], IsCustom = true }
            : throw new Refused("Unknown company payment option."));
        api.Auth("Payment/CheckPaymentAvailability", (CheckPaymentAvailabilityBirdieRequest r, Customer c) =>
        {
            var result = !KnownAsset(s, c, r.PaymentAssetId) ? ValidationResult.AssetIDNotExists
                : string.IsNullOrWhiteSpace(r.CostCenterName) ? ValidationResult.NoCostcenter
                : r.Amount > 50000 ? ValidationResult.QuotaCardError : ValidationResult.Ok;
            return new CheckPaymentAvailabilityBirdieResponse { IsAvailable = result == ValidationResult.Ok, ValidationResult = result,
                Message = result == ValidationResult.Ok ? null : $"The company payment is not available for this ride ({result})." };
        });
    }

    public const string CompanyCard = "B2B-CARD-1001", CompanyCode = "COMPANY-42";

    public static bool KnownAsset(Store s, Customer c, string assetId) =>
        assetId == CompanyCode || assetId == CompanyCard && s.B2BPhones.Contains(c.UserName);

    public static Card CardOf(Customer c, long id) => c.Cards.FirstOrDefault(k => k.Id == id) ?? throw new Refused("Unknown bank card.");

    static BillingInformation Valid(BillingInformation b) =>
        string.IsNullOrWhiteSpace(b?.BillingName) || string.IsNullOrWhiteSpace(b.AddressCity) ? throw new Refused("Billing name and address are required.") : b;

    static FavouriteLocationInfo ValidFavourite(FavouriteLocationInfo f, Customer c)
    {
        if (f?.Address?.Coordinates == null || string.IsNullOrWhiteSpace(f.CustomName)) throw new Refused("A favourite place needs a name and an address.");
        f.CustomerId = c.Id;
        return f;
    }
}
