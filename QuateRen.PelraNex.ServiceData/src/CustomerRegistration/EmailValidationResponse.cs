/*
 * Response with no members beyond those ResponseBase defines.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRegistration
{
    public class EmailValidationResponse : ResponseBase
    {
    }
}
