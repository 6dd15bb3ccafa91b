/*
 * Builds audit log identifiers from the ride id and customer id in the passenger preference cache,
 * which is resolved once when the provider is constructed.
 */
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Providers;
using QuateRen.PelraNex.Mobile.PassengerApp.Cache;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Providers;

public class AuditLogIdentifierProvider : IAuditLogIdentifierProvider
{
    private readonly PassengerAppPreferenceCache _preferences;
    public AuditLogIdentifierProvider()
    {
        _preferences = Common.IOC.Resolver.Resolve<PassengerAppPreferenceCache>(); 
    }

    public AuditLogIdentifiers GetIndentifiers()
    {
        // The third identifier is always null here.
        return new AuditLogIdentifiers(_preferences.RideId, _preferences.CustomerID, null);
    }
}
