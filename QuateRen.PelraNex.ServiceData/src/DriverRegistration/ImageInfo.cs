/*
 * Holds an image's bytes and MIME type with two nullable ids, a Guid and a stored long id.
 */
using System;
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverRegistration
{
    [Serializable]
    public class ImageInfo
    {
        public Guid? Id { get; set; }

        public string MimeType { get; set; }

        public byte[] ImageData { get; set; }
        public long? StoredId { get; set; }
    }
}
