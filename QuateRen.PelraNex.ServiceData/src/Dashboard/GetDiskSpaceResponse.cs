/*
 * Response wrapping one DiskSpaceInfo, not a list of drives.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Dashboard
{
    public class GetDiskSpaceResponse : ResponseBase
    {
        public DiskSpaceInfo DiskSpaceInfo { get; set; }
    }
}
