/*
 * Lists a driver's live states with fixed numeric values; Unknown and LoggedOut sit apart at 99
 * and 88.
 */
namespace QuateRen.PelraNex.Data.Common.DriverLiveState
{
    public enum DriverLiveState
    {
        Free = 1,
        ArrivingToPickup = 2,
        InRide = 3,
        Break = 4,
        PrivateRide = 5,
        Restricted = 6,
        AlmostFinish = 7,
        Unknown = 99,

        LoggedOut = 88
    }
}
