/*
 * Holds a customer's first and last name, email and two consent flags in app form, built from the
 * service DTO of the same name and turned back into a new DTO by MapToDTO. The constructor assigns
 * through the trimming setters, so a DTO with FirstName " Ann " comes back from MapToDTO as "Ann".
 * A round trip through this class is therefore not always identical to the DTO it started from.
 * Equals lets two instances be compared by value.
 */
using QuateRen.PelraNex.ServiceData.DTOs.CustomerData;
using System;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites
{
    public class CustomerData
    {
        private string? _firstName;
        private string? _lastName;
        private string? _email;
      



        public string? FirstName
        {
            get { return _firstName; }
            // Names and email are trimmed on every set. Null stays null.
            set { _firstName = value?.Trim(); }
        }

        public string? LastName
        {
            get { return _lastName; }
            set { _lastName = value?.Trim(); }
        }

        public string? Email
        {
            get { return _email; }
            set { _email = value?.Trim(); }
        }
        public bool IsProfileCreateAllowed { get; set; }

        public bool IsNewsLetterAllowed { get; set; }

        /// <summary>
        /// A null dto throws ArgumentNullException before any field is read. The names and email go
        /// through the properties rather than the private fields, so they arrive already trimmed.
        /// </summary>
        public CustomerData(ServiceData.DTOs.CustomerData.CustomerData dto)
        {
            if (dto == null)
            {
                throw new ArgumentNullException(nameof(dto));
            }

            FirstName = dto.FirstName;
            LastName = dto.LastName;
            Email = dto.Email;
            IsProfileCreateAllowed = dto.IsProfileCreateAllowed;
            // IsNewsLetterAllowed is filled from the DTO's IsNewsLetterAllowed here.
            IsNewsLetterAllowed = dto.IsNewsLetterAllowed;
        }

        /// <summary>
        /// A new DTO is built on every call. Values are copied as stored, so names and email are
        /// already trimmed and null ones stay null.
        /// </summary>
        public ServiceData.DTOs.CustomerData.CustomerData MapToDTO()
        {
            return new ServiceData.DTOs.CustomerData.CustomerData()
            {
                FirstName = this.FirstName,
                LastName = this.LastName,
                Email = this.Email,
                IsProfileCreateAllowed = this.IsProfileCreateAllowed,
                IsNewsLetterAllowed = this.IsNewsLetterAllowed
            };

        }

        /// <summary>
        /// Equality compares every mapped field. GetHashCode is not overridden alongside it.
        /// </summary>
        public override bool Equals(object obj)
        {
            // An exact type match is required, so subclasses never compare equal.
            if (obj == null || obj.GetType() != GetType())
            {
                return false;
            }

            var item = (CustomerData)obj;

            // The string checks use ordinal, case-sensitive equality. For example, "ann@x" and
            // "Ann@x" differ, and a null name equals only another null name.
            return item.IsProfileCreateAllowed == IsProfileCreateAllowed
                && item.IsNewsLetterAllowed == IsNewsLetterAllowed
                && item.FirstName == FirstName
                && item.LastName == LastName
                && item.Email == Email;
        }
    }
}
