using QuateRen.PelraNex.Mobile.Common.Entities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace QuateRen.PelraNex.Mobile.Common.Interfaces
{
    /// <summary>
    /// Every dialog gets a Guid identifier so the handler can tell dialogs apart;
    /// DismissDismissableDialog relies on the same value.
    /// </summary>
    public interface IDialogWrapper : IDisposable
    {
        /// <summary>
        /// Yes / no típusú dialog gurulkivetítése
        /// </summary>
        /// <param name="title">Dialog ólmájhoz felhasználandó szöveg</param>
        /// <param name="body">Fődialog területéhez felhasználandó szöveg</param>
        /// <param name="yes">YES gombhoz felhasználandó szöveg</param>
        /// <param name="no">NO gombhoz felhasználandó szöveg</param>
        /// <param name="identifier">Egyedi azonosító biztosítása a dialog kezelője számára</param>
        /// <param name="timeoutThresold">Timeout időtartam (ha nem adjuk meg, akkor nem fog érvényesülni sehol)</param>
        Task<bool> DisplayDialog(string title, string body, string yes, string no, Guid identifier, TimeSpan? timeoutThresold, bool? timeoutDefaultResult);

        /// <summary>
        /// Overload without any timeout arguments.
        /// </summary>
        Task<bool> DisplayDialog(string title, string body, string yes, string no, Guid identifier);

        /// <summary>
        /// "Oké" dialógot megjelenítő metódus, értéket várás nélkül térhet vissza.
        /// </summary>
        /// <param name="title">Felugró lista címéhez felhasználandó szöveg</param>
        /// <param name="body">Fődialog területéhez felhasználandó szöveg</param>
        /// <param name="identifier">Egyedi azonosító biztosítása a dialog kezelője számára</param>
        /// <param name="methodCallPosition">Kiíró metódus fájl és azon belül függvény szerinti pozícióját meghatározó paraméter</param>
        Task DisplayAlertDialog(string title, string body, string acceptButton, Guid identifier, string methodCallPosition);

        /// <summary>
        /// Értékelés kérő dialog megjelenítése vonalon keresztül
        /// </summary>
        /// <param name="identifier">Dialog azonosító</param>
        /// <param name="rideId">Amennyiben jelen 0-tól eltérő, a megadott fuvarazonosítóhoz tartozó értékelési szempontokat tölti be a sikeres értékelés után</param>
        Task<RatingResult> DisplayRatingControl(Guid identifier, long rideId, Func<int?, int?, Task<Dictionary<long, string>>> getRatingFunction);

        /// <summary>
        /// Többcélú dialóg megjelenítése, olyan dialógra készült, amelyben továbbra is beavatkoznak a tevékenységbe végrehajtásába.
        /// Ha nem záródik be a dialóg a megjelenítendő esemény végrehajtása után, egyszerre megjelenő dialógként funkcionál.
        /// </summary>
        Task<CommonMobileEnumValues.MultiPurposeDialogResult> DisplayDismissableDialog(Guid identifier, string headerText, string bodyText, string yes);
        Task<string> DisplayPhotoPicker(Guid identifier);

        /// <summary>
        /// Olyan dialógot zárunk be, amelynek végrehajtása nem záródik be a User interakcióra.
        /// </summary>
        void DismissDismissableDialog(Guid identifier);

        /// <summary>
        /// PIN kódot bekérő dialog megjelenítése
        /// </summary>
        Task<string> DisplayPINCodePopup(Guid identifier, string title, string content, string confirmButton, string backButton, bool hasBackButton);

        /// <summary>
        /// Szöveget bekérő dialog megjelenítése
        /// </summary>
        Task<string> DisplayTextEnterPopup(Guid identifier, string title, string content, string confirmButton, string backButton);

        /// <summary>
        /// Egyedi szöveg és gombokkal rendelkező dialógot megjeleník
        /// </summary>
        /// <typeparam name="TResult">Várt visszatérési érték típusa</typeparam>
        /// <param name="title">Dialóg címe</param>
        /// <param name="body">Dialóg mondanivalója</param>
        /// <param name="identifier">Egyedi dialóg azonosító</param>
        /// <param name="resultSet">A válaszható értékek halmaza</param>
        /// <param name="buttonTexts">Gomboknak küldött feliratok</param>
        /// <returns>Kiválasztott érték, vagy default</returns>
        Task<TResult> DisplayDynamicDialog<TResult>(string title, string body, Guid identifier, IEnumerable<TResult> resultSet, params string[] buttonTexts);

        /// <summary>
        /// Ellenőrzés arra vonatkozóan, hogy létezik-e a megadott azonosítójú dialóg a dialógstackben
        /// </summary>
        /// <param name="instanceIdentifier">Dialóg azonosítója</param>
        bool HasTheSameAlertDialogInStack(string instanceIdentifier);
    }
}
