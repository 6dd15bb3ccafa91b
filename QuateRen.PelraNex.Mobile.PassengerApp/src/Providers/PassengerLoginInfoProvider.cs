/*
 * Reports the logged-in passenger's id from the preference cache and always names the application
 * type PassengerApp.
 */
using QuateRen.PelraNex.Mobile.Common.Cache;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Providers;
using QuateRen.PelraNex.Mobile.PassengerApp.Cache;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Providers;

public sealed class PassengerLoginInfoProvider : ILoginInfoProvider
{
    /// <summary>
    /// The cache is resolved again on each read, so the value reflects the CustomerID stored at
    /// that moment.
    /// </summary>
    public long? LoggedInUserId => Common.IOC.Resolver.Resolve<PassengerAppPreferenceCache>().CustomerID;

    public CommonMobileEnumValues.ApplicationType GetApplicationType()
    {
        return CommonMobileEnumValues.ApplicationType.PassengerApp;
    }
}
