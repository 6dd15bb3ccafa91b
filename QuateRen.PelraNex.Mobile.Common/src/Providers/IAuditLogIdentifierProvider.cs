/*
 * Supplies AuditLogIdentifiers through its GetIndentifiers method.
 */
using QuateRen.PelraNex.Mobile.Common.Entities;

namespace QuateRen.PelraNex.Mobile.Common.Providers
{
    public interface IAuditLogIdentifierProvider
    {
        AuditLogIdentifiers GetIndentifiers();
    }
}
