/*
 * Empty ResponseBase subclass, so the outcome travels only in inherited members.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Accounting
{
    public class ChangeRollingAmountResponse : ResponseBase
    {
    }
}
