using Microsoft.Maui.Controls;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.ServiceData.DTOs.ProcessAudit;

namespace QuateRen.PelraNex.Mobile.Common.Interfaces
{
    /// <summary>
    /// ProcessAudit rekordok létrehozását megvalósító interface.
    /// </summary>
    public interface IAuditLogger
    {
        /// <summary>
        /// Process audit rekord létrehozása
        /// </summary>
        /// <param name="action">A lefuttatott folyamat azonosítója</param>
        /// <param name="comment">Kommentár.</param>
        void Log(ProcessAuditActionEnum action, string comment);

        /// <summary>
        /// Process audit rekord összetett exception esetén történő létrehozására szolgál
        /// </summary>
        /// <param name="commonActionType">A végrehajtott műveletek tényét leíró típus.</param>
        /// <param name="location">Hol történt a bejegyzés</param>
        /// <param name="comment">Kommentár.</param>
        void LogAudit(CommonMobileEnumValues.AuditGeneralActionType commonActionType, string location, string comment, AuditLogIdentifiers identifiers = null);

        /// <summary>
        /// Process audit létrehozására szolgáló overload, biztosítja a hívó paraméterek fogadását
        /// </summary>
        /// <param name="className">Hívó osztály neve</param>
        /// <param name="details">Kommentár</param>
        void LogAudit(CommonMobileEnumValues.AuditGeneralActionType commonActionType, string className, string action, string details, string request = null, string response = null, AuditLogIdentifiers identifiers = null);

        /// <summary>
        /// Process audit létrehozására szolgáló overload, biztosítja a hívó paraméterek fogadását
        /// </summary>
        void LogAudit(string action, string location, string comment = null, AuditLogIdentifiers identifiers = null);
    }
}
