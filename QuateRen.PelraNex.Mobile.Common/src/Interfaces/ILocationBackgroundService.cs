using System;

namespace QuateRen.PelraNex.Mobile.Common.Interfaces
{
    public interface ILocationBackgroundService
    {
        bool StartLocationBackgroundService();

        bool StopLocationBackgroundService();

        /// <summary>
        /// Képernyő háttérbe tételekor teszi suspended módba az alkalmazás logikáját.
        /// </summary>
        bool GoBackground(Action forceLogoutCallback);
    }
}
