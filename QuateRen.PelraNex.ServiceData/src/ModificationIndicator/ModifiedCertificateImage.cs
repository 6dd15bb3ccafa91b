/*
 * Marks one changed certificate image by its certificate type and its image type; the class is
 * Serializable and has both an empty and a two-value constructor.
 */
using System;


namespace QuateRen.PelraNex.ServiceData.DTOs.ModificationIndicator
{
    [Serializable]
    public class ModifiedCertificateImage
    {
        public ModifiedCertificateImage()
        {
        }

        /// <summary>
        /// This constructor copies both values as given and performs no checks.
        /// </summary>
        public ModifiedCertificateImage(CertificateType certificateType, CertificateImageType imageType)
        {
            CertificateType = certificateType;
            ImageType = imageType;
        }

        public CertificateType CertificateType
        {
            get;
            set;
        }
        public CertificateImageType ImageType
        {
            get;
            set;
        }

    }
}
