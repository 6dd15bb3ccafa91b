/*
 * Batch of client log records sent with the device identifier and the client application type.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Common
{
    public class StoreClientLogsRequest : RequestBase
    {
        public string DeviceUniqueIdentifier { get; set; }

        public ClientApplicationType ClientApplicationType { get; set; }

        public LogRecord[] LogRecords { get; set; }
    }
}
