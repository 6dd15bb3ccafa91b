using QuateRen.PelraNex.Common.CommunicationBase;


namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerApplicationStartValidation {

    /// <summary>
    /// For checking Customer EntityState
    /// </summary>
    public class GetCustomerStateRequest : RequestBase {
    }
}
