/*
 * Models one phone number entry in a shared payment list at position Index, and derives its UIMode
 * from the editing flag, the number and the selected country.
 */
using System;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.Mobile.PassengerApp.Managers;
using QuateRen.PelraNex.ServiceData.DTOs;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using static QuateRen.PelraNex.Mobile.PassengerApp.Entites.PassengerAppEnumValues;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites
{
    public class SharedPaymentPartner : ObservableObject
    {
        private string _phoneNumber;
        public string PhoneNumber { 
            get => _phoneNumber;
            set { 
                if(SetProperty(ref _phoneNumber, value))
                {
                    // Raised only when SetProperty reports a change, because UIMode depends on
                    // PhoneNumber.
                    NotifyPropertyChanged(() => this.UIMode);
                }
            }
        }

        /// <summary>
        /// Changing the country raises its own change notification but not one for UIMode, even
        /// though UIMode reads this property.
        /// </summary>
        public PhoneCountry SelectedPhoneCountry { get; set => SetProperty(ref field, value); } = null;

        public int Index { get; set; } = 0;

        public SharedPaymentPartner(int index)
        {
            Index = index;
        }

        private bool _isEditing;
        public bool IsEditing
        {
            get => _isEditing;
            set { 
                if(SetProperty(ref _isEditing, value))
                {
                    NotifyPropertyChanged(() => this.UIMode);
                }
            }
        }

        /// <summary>
        /// Editing takes priority over everything. Otherwise a blank or whitespace number, or a
        /// missing country, gives Empty, and anything else gives Added; for example, IsEditing
        /// false, number "123" and country null give Empty.
        /// </summary>
        public SharedPaymentPhoneInputUIMode UIMode
        {
            get
            {
                if(IsEditing)
                {
                    return SharedPaymentPhoneInputUIMode.Editing;
                }

                if(string.IsNullOrWhiteSpace(PhoneNumber) || SelectedPhoneCountry == null)
                {
                    return SharedPaymentPhoneInputUIMode.Empty;
                }

                return SharedPaymentPhoneInputUIMode.Added;
            }
        }
    }
}
