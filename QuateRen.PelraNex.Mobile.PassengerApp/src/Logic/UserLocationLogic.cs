/*
 * Poll function that resolves LocationManager from the IOC container and wraps its last known
 * location in a PollLocationResult; the input parameters are not read.
 */
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using System;
using System.Threading.Tasks;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Logic
{
    public class UserLocationLogic
    {

        #region Poll Functions

        public static async Task<IPollFactoryResult> PollUserLocationLogic(params object[] inputParameters)
        {
            MobileLogger.Instance.LogInfo($"{nameof(UserLocationLogic)} at {nameof(PollUserLocationLogic)} Polling user location");
            var locationmanager = Resolver.Resolve<LocationManager>();

            // A null resolve throws InvalidOperationException, which reaches the caller because
            // nothing here catches it.
            if (locationmanager == null)
            {
                throw new InvalidOperationException($"{nameof(UserLocationLogic)} at {nameof(PollUserLocationLogic)}: Cannot resolve {nameof(LocationManager)} from IOC container");
            }

            // Whatever GetLastKnownLocation returns is passed through unchanged, with no fresh
            // location request made here.
            var userLocation = await locationmanager.GetLastKnownLocation();


            return new PollLocationResult()
            {
                Location = userLocation
            };
        }

        #endregion
    }
}
