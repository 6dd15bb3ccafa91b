/*
 * Implements IViewModelAuditor for view models. Both LogAudit overloads have empty bodies, one
 * taking a free-text action and the other a general action type, so calls return without recording
 * anything.
 */
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.Attributes;
using System;

namespace QuateRen.PelraNex.Mobile.Common.Auditor
{
    public sealed class ViewModelAuditor : IViewModelAuditor
    {
        public void LogAudit(Type viewModel, string action, string comment, AuditLogIdentifiers identifiers = null)
        {
        }

        public void LogAudit(Type viewModel, CommonMobileEnumValues.AuditGeneralActionType commonActionType, string comment, AuditLogIdentifiers identifiers = null)
        {
        }
    }
}
