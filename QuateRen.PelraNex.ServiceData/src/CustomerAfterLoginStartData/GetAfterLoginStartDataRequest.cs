using QuateRen.PelraNex.Common.CommunicationBase;


namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerAfterLoginStartData {

    /// <summary>
    /// Request for all data which need to be checked with every CustomerApplicationStart
    /// SessionManagementID is checked in the OperationContextHeader. Based on this ID we
    /// are able to find out about the customer and do all the necessary checks
    /// </summary>
    public class GetAfterLoginStartDataRequest : RequestBase {

        /// <summary>
        /// Takes no parameters; the customer comes from the common request data.
        /// </summary>
        public GetAfterLoginStartDataRequest() {
        }
    }
}
