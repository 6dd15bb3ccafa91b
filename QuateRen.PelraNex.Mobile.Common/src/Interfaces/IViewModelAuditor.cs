/*
 * Audit entry point for view models. Each call takes the view model Type, either a free-text
 * action or a general action type, a comment, and identifiers that default to null.
 */
using QuateRen.PelraNex.Mobile.Common.Entities;
using System;

namespace QuateRen.PelraNex.Mobile.Common.Interfaces
{
    /// <summary>
    /// Process audit létrehozására szolgáló ViewModel Auditor interfész
    /// </summary>
    public interface IViewModelAuditor
    {
        void LogAudit(Type viewModel, string action, string comment, AuditLogIdentifiers identifiers = null);

        void LogAudit(Type viewModel, CommonMobileEnumValues.AuditGeneralActionType commonActionType, string comment, AuditLogIdentifiers identifiers = null);
    }
}
