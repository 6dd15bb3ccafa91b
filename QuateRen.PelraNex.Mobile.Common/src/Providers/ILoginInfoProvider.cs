/*
 * Gives the logged-in user id as a nullable long, together with the application type.
 */
using QuateRen.PelraNex.Mobile.Common.Entities;

namespace QuateRen.PelraNex.Mobile.Common.Providers
{
    public interface ILoginInfoProvider
    {
        /// <summary>
        /// Bejelentkezett felhasználó azonosítója
        /// </summary>
        long? LoggedInUserId { get; }

        CommonMobileEnumValues.ApplicationType GetApplicationType();
    }
}
