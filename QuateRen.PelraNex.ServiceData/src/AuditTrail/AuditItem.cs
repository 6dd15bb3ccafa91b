/*
 * Serializable record of one property change that stores both the old and the new value as
 * strings.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.AuditTrail
{
    [Serializable]
    public class AuditItem
    {
        public string PropertyName { get; set; }

        public string OriginalValue { get; set; }

        public string NewValue { get; set; }

        public AuditItem(string propertyName, object originalValue, object newValue)
        {
            PropertyName = propertyName;
            // Null stays null rather than becoming an empty string; any other value goes through
            // ToString, so 5 becomes "5", and culture-sensitive types such as dates follow the
            // current culture.
            OriginalValue = originalValue == null ? null : originalValue.ToString();
            NewValue = newValue == null ? null : newValue.ToString();
        }
    }
}
