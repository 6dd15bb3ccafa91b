using System;
using System.Linq;

namespace QuateRen.PelraNex.Mobile.Common.Attributes
{
    /// <summary>
    /// Auditnál is használt
    /// ViewModel osztály attribútuma
    /// </summary>
    /// <param name="name">ViewModel név</param>
    [AttributeUsage(AttributeTargets.All,
        AllowMultiple = false,
        Inherited = false)]
    public class AuditDescriptorAttribute : Attribute
    {
        /// <summary>
        /// Only one per target, and subclasses do not inherit it.
        /// </summary>
        public AuditDescriptorAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
    }
}
