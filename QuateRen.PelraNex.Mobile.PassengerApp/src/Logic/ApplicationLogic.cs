using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.PassengerApp.Cache;
using QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;
using QuateRen.PelraNex.Mobile.PassengerApp.Views;
using System;
using System.Threading.Tasks;
using QuateRen.PelraNex.Mobile.PassengerApp.Managers;
using QuateRen.PelraNex.Mobile.Common.Managers;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Logic
{
    /// <summary>
    /// Represents the logic for storing and modifing general data overall in the application
    /// </summary>
    public class ApplicationLogic
    {
        #region Public methods

        /// <summary>
        /// This method wipes all data from the phone
        /// </summary>
        public static async Task WipeDataFromPhone()
        {
            // Preferences are cleared before the database is erased; if erasing throws, the user
            // information is already gone from the preference cache.
            MobileLogger.Instance.LogInfo($"{nameof(ApplicationLogic)} at {nameof(WipeDataFromPhone)}: Deleting all stored information from the device");

            // Clear the user information from the preference cache
            Resolver.Resolve<PassengerAppPreferenceCache>().ClearUserInformation();

            // Clear the local database
            await PassengerLocalDatabaseManager.PassengerLocalDatabase.EraseValuesAsync();
        }
        
        /// <summary>
        /// This methods wipes all data from the phone and reloads the application
        /// </summary>
        public static async Task WipeDataAndRestartApp()
        {
            // Wipe all data from phone
            await WipeDataFromPhone();

            // Reload the application
            Microsoft.Maui.Controls.Application.Current.MainPage = ViewFactory.CreatePage<LoadingScreenViewModel, LoadingScreenView>(false, (vm, v) =>
            {
                // The page is swapped only after the wipe has completed, so the loading screen
                // starts with no cached user and no stored rows.
                vm.Initalize();
            });
        }

        #endregion
    }
}
