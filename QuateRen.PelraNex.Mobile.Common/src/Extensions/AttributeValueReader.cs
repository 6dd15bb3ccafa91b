/*
 * Reads a value from the first TAttribute found on the method behind a delegate, with inherited
 * attributes included. When no such attribute is found, it returns default(TValue) and the
 * selector is not called.
 */
using System;
using System.Linq;

namespace QuateRen.PelraNex.Mobile.Common.Extensions
{
    public static class AttributeValueReader
    {
        public static TValue GetMethodAttributeValue<TAttribute, TValue>(Action action, Func<TAttribute, TValue> valueSelector) where TAttribute : Attribute
        {
            var att = action.Method.GetCustomAttributes(typeof(TAttribute), true).FirstOrDefault() as TAttribute;
            if (att != null)
                return valueSelector(att);

            return default(TValue);
        }
    }
}
