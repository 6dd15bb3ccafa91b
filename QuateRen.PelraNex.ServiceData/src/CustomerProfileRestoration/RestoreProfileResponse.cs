/*
 * Response adding nothing beyond the members ResponseBase already defines.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerProfileRestoration
{
    public class RestoreProfileResponse : ResponseBase
    {
    }
}
