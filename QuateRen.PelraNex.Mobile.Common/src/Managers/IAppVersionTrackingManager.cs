using System;
using System.Threading.Tasks;

namespace QuateRen.PelraNex.Mobile.Common.Managers
{
    public interface IAppVersionTrackingManager
    {
        /// <summary>
        /// Mobilalkalmazás aktuális kódja
        /// </summary>
        string CurrentVersionCode { get; }

        void Initalize();

        /// <summary>
        /// Mobil alkalmazás frissítés során végrehajtandó tevékenységek összehangolása
        /// </summary>
        void PerformUpdateSeedIfApplicationUpdated(Action<string, string> applicationUpdatedAction);

        /// <summary>
        /// Ellenőrzés végrehajtása
        /// </summary>
        /// <param name="minimumVersion">Minimális elvárt vezsiókód</param>
        /// <returns>Végrehajtás</returns>
        Task<bool> CheckVersionIsHigherThanMinimumAsync(int minimumVersion);

        /// <summary>
        /// Ellenőrzés végrehajtása
        /// </summary>
        /// <param name="minimumVersion">Minimális elvárt vezsiókód</param>
        /// <param name="appDownloadUrl">Itt található a Google Play Store-ban a letöltésre elhelyezett mobilalkalmazás</param>
        /// <returns>Végrehajtás</returns>
        Task<bool> CheckVersionIsHigherThanMinimumAsync(int minimumVersion, string appDownloadUrl);
    }
}
