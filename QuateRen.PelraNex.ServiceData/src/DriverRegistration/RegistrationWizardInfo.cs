/*
 * Holds the driver registration wizard state: basic, car, certificate, business-form and personal
 * details, assigned abilities and service areas, certificate images, and the wizard's mode, step
 * and platform. Three change-tracking lists are marked NonSerialized, so serializers that honour
 * that attribute drop them. The constructor and OnDeserialization both reset these lists to empty,
 * so after either path they are non-null and start with no recorded changes.
 */
using QuateRen.PelraNex.ServiceData.DTOs.ModificationIndicator;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverRegistration
{
    [Serializable]
    public class RegistrationWizardInfo : IDeserializationCallback
    {

        /// <summary>
        /// Change indicators for certificate images, which are not carried through serialization.
        /// </summary>
        [NonSerialized]
        private List<ModifiedCertificateImage> certificateImageModificationIndicators;

        [NonSerialized]
        private List<ModifiedDriverAbility> modifiedDriverAbilities;

        /// <summary>
        /// Ids of modified service area assignments, held as a plain long list.
        /// </summary>
        [NonSerialized]
        private List<long> idsOfModifiedServiceAreaAssignments;

        public BasicRegistrationDetailsInfo BasicRegistrationDetails { get; set; }

        public List<AssignedAbilityInfo> AssignedAbilities { get; set; }

        public List<AssignedServiceArea> AssignedServiceAreas { get; set; }

        public CarDetailsInfo CarDetails { get; set; }

        public CertificateDetailsInfo CertificateDetails { get; set; }

        public List<CertificateImageInfo> CertificateImages { get; set; }

        public long DriverId { get; set; }

        /// <summary>
        /// Declared as BusinessFormInfoBase, so any derived business form type can be stored here.
        /// </summary>
        public BusinessFormInfoBase BusinessFormDetails { get; set; }

        public PersonalDetailsInfo PersonalDetails { get; set; }

        public DriverRegistrationWizardMode WizardMode { get; set; }

        public DriverRegistrationWizardStep WizardStep { get; set; }

        public PlatformInfo PlatformInfo { get; set; }

        public List<ModifiedCertificateImage> CertificateImageModificationIndicators { get => certificateImageModificationIndicators; set => certificateImageModificationIndicators = value; }
        public List<ModifiedDriverAbility> ModifiedDriverAbilities { get => modifiedDriverAbilities; set => modifiedDriverAbilities = value; }
        public List<long> IdsOfModifiedServiceAreaAssignments { get => idsOfModifiedServiceAreaAssignments; set => idsOfModifiedServiceAreaAssignments = value; }

        /// <summary>
        /// The constructor fills the serialized lists as well as the tracking lists;
        /// OnDeserialization resets only the three tracking lists and leaves the rest as the
        /// serializer restored them.
        /// </summary>
        public RegistrationWizardInfo()
        {
            AssignedAbilities = new List<AssignedAbilityInfo>();
            AssignedServiceAreas = new List<AssignedServiceArea>();
            CertificateImages = new List<CertificateImageInfo>();
            CertificateImageModificationIndicators = new List<ModifiedCertificateImage>();
            ModifiedDriverAbilities = new List<ModifiedDriverAbility>();
            IdsOfModifiedServiceAreaAssignments = new List<long>();
        }

        /// <summary>
        /// Virtual, so derived types can reset their own transient state; an override that skips
        /// this base call leaves the three tracking lists null after deserialization.
        /// </summary>
        public virtual void OnDeserialization(object sender)
        {
            CertificateImageModificationIndicators = new List<ModifiedCertificateImage>();
            ModifiedDriverAbilities = new List<ModifiedDriverAbility>();
            IdsOfModifiedServiceAreaAssignments = new List<long>();
        }


    }
}
