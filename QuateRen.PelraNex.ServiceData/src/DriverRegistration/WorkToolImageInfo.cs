/*
 * Image info tagged with a WorkToolImageType; the parameterless constructor leaves that type at
 * its enum default value.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverRegistration
{
    [Serializable]
    public class WorkToolImageInfo : ImageInfo
    {
        public WorkToolImageType WorkToolImageType { get; set; }

        public WorkToolImageInfo()
        {
        }

        public WorkToolImageInfo(WorkToolImageType workToolImageType)
        {
            this.WorkToolImageType = workToolImageType;
        }
    }
}
