/*
 * Base for registration DTOs that track changed property names. The name list is marked
 * NonSerialized, and both the constructor and OnDeserialization create a fresh empty list, so
 * neither path leaves it null or carries old names over.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverRegistration
{
    [Serializable]
    public abstract class RegistrationInfoBase : IDeserializationCallback
    {
        [NonSerialized]
        private List<string> namesOfModifiedPropertyList;

        public List<string> NamesOfModifiedPropertyList { get => namesOfModifiedPropertyList; set => namesOfModifiedPropertyList = value; }

        protected RegistrationInfoBase()
        {
            NamesOfModifiedPropertyList = new List<string>();
        }

        public void OnDeserialization(object sender)
        {
            NamesOfModifiedPropertyList = new List<string>();
        }

    }
}
