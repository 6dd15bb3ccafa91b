/*
 * Keeps the passenger app's local SQLite copies of favourite places, bank cards, vouchers,
 * abilities, ratings and B2B payment options, all through one async connection. Initalize must run
 * before the other methods so that the six tables exist, and EraseValues drops and recreates them.
 * Server-fed lists are replaced whole inside a transaction: every row is deleted and then the new
 * array is inserted, so a null array leaves the table empty. B2B options differ: only
 * server-allocated rows are replaced, while custom rows survive and customer-code rows can be
 * inserted, edited and removed one at a time. Ratings are stored locally and stamped once they
 * have been sent.
 */
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Entities.LocalDatabase;
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase;
using SQLite;
using static QuateRen.PelraNex.Mobile.Common.Entities.CommonMobileEnumValues;
using QuateRen.PelraNex.Mobile.PassengerApp.Constans;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Models;

public class PassengerDatabase
{
    #region PassengerDatabase - Field(s)
    /// <summary>
    /// The single connection that every method reads and writes through.
    /// </summary>
    private readonly SQLiteAsyncConnection database;
    #endregion

    #region PassengerDatabase - Constructor(s)
    public PassengerDatabase(string dbPath)
    {
        // With storeDateTimeAsTicks, DateTime columns hold tick counts, so the Created comparison
        // in GetRatingsForSendAsync compares plain numbers.
        database = new SQLiteAsyncConnection(dbPath, storeDateTimeAsTicks: true);
    }
    #endregion

    #region PassengerDatabase - Method(s)
    #region PassengerDatabase - Public Instance Method(s)
    /// <summary>
    /// Blocks the calling thread on each CreateTableAsync in turn. Each call creates the table if
    /// it is missing and adds any new entity columns to an existing table.
    /// </summary>
    public void Initalize()
    {
        database.CreateTableAsync<FavouritePlaceLite>().Wait();
        database.CreateTableAsync<QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase.BankCardLite>().Wait();
        database.CreateTableAsync<VoucherLite>().Wait();
        database.CreateTableAsync<AbilityLite>().Wait();
        database.CreateTableAsync<RatingLite>().Wait();
        database.CreateTableAsync<QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase.B2BPaymentOptionLite>().Wait();
    }

    public void EraseValues()
    {
        // Synchronous wrapper that blocks until EraseValuesAsync has finished.
        this.EraseValuesAsync().Wait();
    }

    public async System.Threading.Tasks.Task EraseValuesAsync()
    {
        // Dropping the tables, rather than deleting their rows, also rebuilds each schema from the
        // current entity classes when they are created again below.
        await database.DropTableAsync<FavouritePlaceLite>();
        await database.DropTableAsync<QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase.BankCardLite>();
        await database.DropTableAsync<VoucherLite>();
        await database.DropTableAsync<AbilityLite>();
        await database.DropTableAsync<RatingLite>();
        await database.DropTableAsync<QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase.B2BPaymentOptionLite>();

        // The tables are recreated so that later reads and writes find empty tables instead of
        // failing on missing ones.
        await database.CreateTableAsync<FavouritePlaceLite>();
        await database.CreateTableAsync<QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase.BankCardLite>();
        await database.CreateTableAsync<VoucherLite>();
        await database.CreateTableAsync<AbilityLite>();
        await database.CreateTableAsync<RatingLite>();
        await database.CreateTableAsync<QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase.B2BPaymentOptionLite>();
    }

    public async System.Threading.Tasks.Task ReplaceAvailableBankCardsAsync(QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase.BankCardLite[] bankCards)
    {
        MobileLogger.Instance.LogInfo($"Replacing available bank cards in the local PassengerDatabase with: {bankCards?.ToDebugString()}");

        if (bankCards is not null)
        {
            MobileLogger.Instance.LogInfo("PassengerDatabase at ReplaceAvailableBankCardsAsync: Replacing card mask characters!");

            // Edits the caller's objects in place before they are inserted, so the caller also
            // sees the changed names and masks.
            foreach (var bankCard in bankCards)
            {
                if (string.IsNullOrWhiteSpace(bankCard.CardName))
                {
                    // A blank or whitespace-only name is replaced by the translated default card
                    // name for the current culture.
                    bankCard.CardName = TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture(
                                                    "DefaultCardName");
                }

                // For example, "1234-xxxx-xxxx-5678" becomes "1234 •••• •••• 5678". A null mask
                // stays null.
                bankCard.MaskedCardNumber = bankCard.MaskedCardNumber?.Replace("-", " ")?.Replace("x", "•");
            }
        }

        // Delete and insert share one transaction, so a failed insert rolls back the delete. With
        // a null array the table ends up empty.
        await database.RunInTransactionAsync((connection) =>
        {
            connection.Table<QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase.BankCardLite>().Delete(z => true);

            if (bankCards is not null)
            {
                connection.InsertAll(bankCards);
            }
        });
    }

    public async System.Threading.Tasks.Task ReplaceFavouritePlacesAsync(FavouritePlaceLite[]? favouritePlaces)
    {
        MobileLogger.Instance.LogInfo($"PassengerDatabase at {nameof(this.ReplaceFavouritePlacesAsync)}: Replacing the existing favourite places with new places: {favouritePlaces?.ToDebugString()}. Beginning SQLLite transaction.");

        // Same replace-all pattern as the bank cards, but the rows are stored exactly as given,
        // with no changes.
        await this.database.RunInTransactionAsync((dbConnection) =>
        {
            dbConnection.Table<FavouritePlaceLite>().Delete(z => true);

            if (favouritePlaces is not null)
            {
                dbConnection.InsertAll(favouritePlaces, true);
            }
        });

        MobileLogger.Instance.LogInfo($"PassengerDatabase at {nameof(this.ReplaceFavouritePlacesAsync)}: Replacing the existing favourite places sucessed.");
    }

    public async System.Threading.Tasks.Task ReplaceServerAllocatedB2BPaymentOptions(QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase.B2BPaymentOptionLite[]? serverPaymentOptions)
    {
        MobileLogger.Instance.LogInfo($"PassengerDatabase at {nameof(this.ReplaceServerAllocatedB2BPaymentOptions)}: Replacing the existing server allocated b2b payment options with: {serverPaymentOptions?.ToDebugString()}. Beginning SQLLite transaction.");

        await this.database.RunInTransactionAsync((dbConnection) =>
        {
            // Snapshot of every row, custom rows included, taken before the delete so that
            // user-set values on server rows can be carried over.
            var existingB2BOptions = dbConnection.Table<QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase.B2BPaymentOptionLite>().ToList();

            #region Remove b2b payment options
            // Only server-allocated rows are removed, and custom rows stay in the table.
            dbConnection.Table<QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase.B2BPaymentOptionLite>().Delete(z => z.IsCustom == false);
            #endregion

            #region Insert new payment options
            // A null or empty array leaves only the custom rows in the table.
            if ((serverPaymentOptions is not null) && serverPaymentOptions.Any())
            {
                if (serverPaymentOptions.Any(z => z.IsCustom))
                {
                    // Throwing inside RunInTransactionAsync rolls back the earlier delete, so the
                    // table keeps its previous contents.
                    throw new ArgumentException("The serverPaymentOptions could not contain custom b2b payment option.");
                }

                if ((existingB2BOptions is not null) && existingB2BOptions.Any())
                {
                    foreach (var serverOption in serverPaymentOptions)
                    {
                        // A server option matches a stored row with the same Type and AssetId. For
                        // example, a server option of type 2 with asset "A1" takes on the
                        // CustomName, LastUsed and IsPrimary values of a stored type 2 "A1" row,
                        // so the user's settings outlive the refresh.
                        var matchingLocalOption = existingB2BOptions.FirstOrDefault(x => x.Type == serverOption.Type && x.AssetId.Equals(serverOption.AssetId));
                        if (matchingLocalOption is not null)
                        {
                            serverOption.CustomName = matchingLocalOption.CustomName;
                            serverOption.LastUsed = matchingLocalOption.LastUsed;
                            serverOption.IsPrimary = matchingLocalOption.IsPrimary;
                        }
                    }
                }

                dbConnection.InsertAll(serverPaymentOptions, true);
            }
            #endregion
        });

        MobileLogger.Instance.LogInfo($"PassengerDatabase at {nameof(this.ReplaceServerAllocatedB2BPaymentOptions)}: Replacing the existing B2B payment options sucessed.");
    }

    /// <summary>
    /// Chooses between insert and update by LocalID. Only CustomerCode options may be inserted
    /// here, and an update changes only a few user-editable fields.
    /// </summary>
    public async System.Threading.Tasks.Task UpsertB2BPaymentOption(QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase.B2BPaymentOptionLite customerCodePaymentOption)
    {
        MobileLogger.Instance.LogInfo($"PassengerDatabase at {nameof(this.UpsertB2BPaymentOption)}: Upserting B2B payment option: {customerCodePaymentOption?.ToDebugString()}.");

        if (customerCodePaymentOption is null)
        {
            throw new ArgumentNullException(nameof(customerCodePaymentOption));
        }

        // A LocalID of 0 means the option has not been stored yet.
        if (customerCodePaymentOption.LocalID == 0)
        {
            //INSERT
            if ((B2BPaymentOptionType)customerCodePaymentOption.Type != B2BPaymentOptionType.CustomerCode)
            {
                throw new ArgumentException("Only CustomerCode type allowed to insert. To insert another type, user the ReplaceServerAllocatedB2BPaymentOptions method instead");
            }

            await database.InsertAsync(customerCodePaymentOption);
        }
        else
        {
            //UPDATE
            var locallyExisting = await database.Table<QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase.B2BPaymentOptionLite>().FirstOrDefaultAsync(z => z.LocalID == customerCodePaymentOption.LocalID);
            // An update needs an existing row with that LocalID; otherwise it throws before
            // anything is written.
            if (locallyExisting is null)
            {
                throw new Exception($"Could not find {nameof(QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase.B2BPaymentOptionLite)} by id: {customerCodePaymentOption.LocalID}");
            }

            //We are only changing custom name, IsPrimary and, for customer codes, the asset id; other values must be updated by the ReplaceServerAllocatedB2BPaymentOptions method
            locallyExisting.CustomName = customerCodePaymentOption.CustomName;
            locallyExisting.IsPrimary = customerCodePaymentOption.IsPrimary;
            // The asset id is changed only on CustomerCode rows. Other types keep their server
            // asset id even if the caller passes a different one.
            if (((B2BPaymentOptionType)locallyExisting.Type == B2BPaymentOptionType.CustomerCode) && (locallyExisting.AssetId != customerCodePaymentOption.AssetId))
            {
                locallyExisting.AssetId = customerCodePaymentOption.AssetId;
            }
            // The stored row is written back, not the caller's object, so fields that were not
            // copied, such as Type, LastUsed and IsCustom, keep their stored values.
            await database.UpdateAsync(locallyExisting);
        }

        MobileLogger.Instance.LogInfo($"PassengerDatabase at {nameof(this.UpsertB2BPaymentOption)}: Upserting CustomerCode B2B payment option sucessed.");
    }

    /// <summary>
    /// Deletes one CustomerCode option by LocalID. Any other type throws, since those rows are
    /// changed only through ReplaceServerAllocatedB2BPaymentOptions.
    /// </summary>
    public async System.Threading.Tasks.Task RemoveCustomerCodeB2BPaymentOption(int id)
    {
        // Throws if no row has this LocalID.
        var locallyExisting = await database.Table<QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase.B2BPaymentOptionLite>().FirstOrDefaultAsync(z => z.LocalID == id);
        if (locallyExisting is null)
        {
            throw new Exception($"Could not find {nameof(QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase.B2BPaymentOptionLite)} by id: {id}");
        }
        if ((B2BPaymentOptionType)locallyExisting.Type != B2BPaymentOptionType.CustomerCode)
        {
            throw new Exception($"{nameof(QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase.B2BPaymentOptionLite)} marked for delete is not {B2BPaymentOptionType.CustomerCode}: {locallyExisting?.ToDebugString()}");
        }

        await database.DeleteAsync(locallyExisting);
    }

    public async System.Threading.Tasks.Task<QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase.B2BPaymentOptionLite[]> GetB2BPaymentOptionsAsync()
    {
        return await database.Table<QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase.B2BPaymentOptionLite>().ToArrayAsync();
    }

    public async System.Threading.Tasks.Task<FavouritePlaceLite[]> GetFavouritePlacesAsync()
    {
        return await database.Table<FavouritePlaceLite>().ToArrayAsync();
    }

    public async System.Threading.Tasks.Task<QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase.BankCardLite[]> GetBankCardsAsync()
    {
        return await database.Table<QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase.BankCardLite>().ToArrayAsync();
    }

    public async System.Threading.Tasks.Task<QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase.BankCardLite?> GetBankCardByIdAsync(int? id)
    {
        // Returns null when no card has a LocalID equal to id.
        return await database.Table<QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase.BankCardLite>().FirstOrDefaultAsync(z => z.LocalID == id);
    }

    public System.Threading.Tasks.Task<QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase.B2BPaymentOptionLite?> GetB2bOptionByAssetIdAsync(string assetId)
    {
        // Returns the task without awaiting it. Gives the first row with this asset id, or null if
        // there is none.
        return database.Table<QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase.B2BPaymentOptionLite>().FirstOrDefaultAsync(z => z.AssetId == assetId);
    }

    public async System.Threading.Tasks.Task<int> UpdateBankCardAsync(QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase.BankCardLite bankCard)
    {
        // Returns the number of rows updated, which is 0 when no stored card has the same primary
        // key.
        return await database.UpdateAsync(bankCard);
    }

    public System.Threading.Tasks.Task<int> DeleteBankCardAsync(QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase.BankCardLite bankCard)
    {
        return database.DeleteAsync(bankCard);
    }

    public async System.Threading.Tasks.Task<int> DeleteBankCardAsync(int id)
    {
        // Deletes by primary key and returns the number of rows removed.
        return await database.DeleteAsync<QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase.BankCardLite>(id);
    }

    public async System.Threading.Tasks.Task ReplaceAvailableVouchersAsync(VoucherLite[]? vouchers)
    {
        MobileLogger.Instance.LogInfo($"Replacing available vouchers in the local PassengerDatabase with: {vouchers?.ToDebugString()}");

        // Same transactional replace-all as for bank cards. A null array clears the vouchers.
        await database.RunInTransactionAsync((connection) =>
        {
            connection.Table<VoucherLite>().Delete(z => true);

            if (vouchers is not null)
            {
                connection.InsertAll(vouchers);
            }
        });
    }

    public async System.Threading.Tasks.Task<VoucherLite[]> GetVouchersAsync()
    {
        return await database.Table<VoucherLite>().ToArrayAsync();
    }

    public async System.Threading.Tasks.Task ReplaceAvailableAbilitiesAsync(AbilityLite[]? abilities)
    {
        MobileLogger.Instance.LogInfo($"Replacing available abilities in the local PassengerDatabase with: {abilities?.ToDebugString()}");

        // Same transactional replace-all. A null array clears the abilities.
        await database.RunInTransactionAsync((connection) =>
        {
            connection.Table<AbilityLite>().Delete(z => true);

            if (abilities is not null)
            {
                connection.InsertAll(abilities);
            }
        });
    }

    public async System.Threading.Tasks.Task<AbilityLite[]> GetAbilitiesAsync(PassengerAppEnumValues.AbilityType type)
    {
        // The enum is cast to int because AbilityType is compared as an int column.
        return await database.Table<AbilityLite>().Where(z => z.AbilityType == (int)type).ToArrayAsync();
    }

    /// <summary>
    /// Save rating ride to local storage
    /// </summary>
    public async System.Threading.Tasks.Task SaveRating(long rideId, int? driverRating, int? carRating, IEnumerable<long>? selectedPredefinedTextIds, string commentary)
    {
        // Created is set from local time, and GetRatingsForSendAsync measures its window in local
        // time as well.
        var createdRating = new RatingLite(rideId: rideId,
            driverRating: driverRating,
            carRating: carRating,
            predefinedTextIds: selectedPredefinedTextIds,
            commentary: commentary,
            created: DateTime.Now);

        await database.InsertAsync(createdRating);
    }

    /// <summary>
    /// Gets the ratings of the last 31 days not yet synced with the server from local storage
    /// </summary>
    public async System.Threading.Tasks.Task<RatingLite[]> GetRatingsForSendAsync()
    {
        // Start of the sending window: the current time minus the configured number of days. Older
        // unsent ratings stay stored but are never returned.
        var minDateTime = DateTime.Now.AddDays(-PassengerAppConstans.RatingSendIntervalInDays);

        // A null SyncedWithServer marks a rating that has not been sent yet.
        return await database.Table<RatingLite>().Where(r => r.Created > minDateTime && r.SyncedWithServer == null).ToArrayAsync();
    }

    /// <summary>
    /// Wipe all ratings from local database
    /// </summary>
    public async System.Threading.Tasks.Task DeleteAllRatings()
    {
        // The always-true predicate removes every rating row.
        await this.database.Table<RatingLite>().DeleteAsync(z => true);
    }

    /// <summary>
    /// Set synced time on rating for record in local storage for later work
    /// </summary>
    /// <param name="id">Record rating id</param>
    public async System.Threading.Tasks.Task SetSyncedTimeOnRatingAsync(int id)
    {
        // An id with no matching rows returns without doing anything.
        var ratingsOnId = await database.Table<RatingLite>().Where(r => r.ID == id).ToListAsync();
        if (ratingsOnId is null || ratingsOnId.Count == 0)
        {
            return;
        }
        foreach (var rating in ratingsOnId)
        {
            rating.SyncedWithServer = DateTime.Now;
            // Writes the row back with its new sync time, so GetRatingsForSendAsync no longer
            // returns it.
            await database.InsertOrReplaceAsync(rating);
        }
    }
    #endregion

    #region PassengerDatabase - Internal Instance Method(s)
    #endregion

    #region PassengerDatabase - Private Instance Method(s)
    #endregion

    #region PassengerDatabase - Event(s) Action(s)
    #endregion
    #endregion
}
