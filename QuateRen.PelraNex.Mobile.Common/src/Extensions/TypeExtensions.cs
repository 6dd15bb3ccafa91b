/*
 * Returns the Name from an AuditDescriptorAttribute declared directly on the type, since inherited
 * attributes are not considered. Without such an attribute it falls back to the type's own Name.
 * Any exception, including one caused by a null type, is logged and gives null.
 */
using QuateRen.PelraNex.Mobile.Common.Attributes;
using QuateRen.PelraNex.Mobile.Common.Logging;
using System;
using System.Reflection;

namespace QuateRen.PelraNex.Mobile.Common.Extensions
{
    public static class TypeExtensions
    {
		/// <summary>
		/// Get's the Audit descriptor name from the type.
		/// </summary>
		public static string GetAuditDescriptorName(this Type type)
		{
			try
			{
				if (type.GetCustomAttribute(typeof(AuditDescriptorAttribute), false) is AuditDescriptorAttribute auditDescAtt)
				{
					return auditDescAtt.Name;
				}

				return type.Name;
			}
			catch (Exception ex)
			{
				MobileLogger.Instance.LogException(ex, $"TypeExtensions at GetAuditDescriptorName: Exception occured, could not get audit descriptor name");
				return null;
			}
		}
	}
}
