/*
 * An ImageInfo tagged with the certificate type and the certificate image type it shows.
 */
using System;
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverRegistration
{
    [Serializable]
    public class CertificateImageInfo : ImageInfo
    {
        public CertificateType CertificateType { get; set; }

        public CertificateImageType CertificateImageType { get; set; }

        /// <summary>
        /// Kept explicit because declaring the two-argument constructor removes the implicit
        /// parameterless one.
        /// </summary>
        public CertificateImageInfo()
        { }

        public CertificateImageInfo(CertificateType certificateType, CertificateImageType certificateImageType)
        {
            CertificateType = certificateType;
            CertificateImageType = certificateImageType;
        }
    }
}
