/*
 * Local notification contract with Initialize and a missing-locale notice keyed by culture name;
 * the interface is marked obsolete.
 */
using System;

namespace QuateRen.PelraNex.Mobile.Common.Interfaces
{
    [Obsolete("Ideiglenes megoldás amíg az egyedi pushnoti kezelés fejlesztés élesbe nem áll.")]
    public interface ILocalNotificationDisplayer
    {
        void Initialize();
        void DisplayMissingLocaleNotification(string cultureName);
    }
}
