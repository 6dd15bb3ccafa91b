/*
 * Offers two object helpers. ToDebugString gives a JSON debug dump with password-like properties
 * removed and never throws. ThrowIfNull raises ArgumentNullException with the name of the argument
 * expression.
 */
using QuateRen.PelraNex.Mobile.Common.Logging;
using Newtonsoft.Json;
using System;

namespace QuateRen.PelraNex.Mobile.Common.Extensions
{
    public static class ObjectExtensions
    {

		private const int MaxLengthForValue = 20;
		private const int MaxItemCountForArray = 10;

		public static string ToDebugString(this object obj)
        {
			try
			{
				if (obj == null)
					return "<null>";


				// Ignoring reference loops keeps cyclic object graphs from throwing during
				// serialization. Including nulls and default values makes every member show up in
				// the dump.
				var serializerSettings = new JsonSerializerSettings()
				{
					DefaultValueHandling = DefaultValueHandling.Include,
					NullValueHandling = NullValueHandling.Include,
					ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
					Formatting = Formatting.Indented
				};


				return JsonDebugStringConverter.ToDebugString(obj, serializerSettings);
			}
			catch (Exception ex)
			{
				var logger = MobileLogger.Instance;
				logger.LogWarning($"ObjectExtensions at ToDebugString: Could not evaluate the  ToDebugString value, because an exception occured. Obj: {obj?.ToString()} Exception: {ex.ToString()}");
				// A serialization failure is logged with the object's ToString and the exception,
				// and this fixed marker string is returned instead.
				return "<Error in ToDebugString>";

			}
        }

		/// <summary>
		/// Throw's exception if the object is null.
		/// </summary>
		/// <param name="obj">Object to be check.</param>
		/// <param name="objectName">Object variable name to be used in the exception message.</param>
		public static void ThrowIfNull(this object obj, [CallerArgumentExpression(nameof(obj))] string objectName = null)
		{
			// objectName is filled in by the compiler from the caller's argument text, so
			// user.ThrowIfNull() reports "user".
			if(obj == null)
			{
				throw new ArgumentNullException(objectName, $"ObjectExtensions at ThrowIfNull: {objectName} was null!");
			}
		}
    }

 
}
