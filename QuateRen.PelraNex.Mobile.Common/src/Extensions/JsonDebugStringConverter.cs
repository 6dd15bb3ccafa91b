/*
 * Turns an object into indented JSON for logging. It strips out every property whose name contains
 * "Password", ignoring case, unless the name is on a whitelist. The object is first serialized to
 * a JToken tree with the given settings. The root object is cleaned, and then the tree is walked
 * one depth level at a time, cleaning each JObject it meets.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;

namespace QuateRen.PelraNex.Mobile.Common.Extensions
{
	internal static class JsonDebugStringConverter
	{
		public static string ToDebugString(object obj)
		{
			return ToDebugString(obj, null);

		}

		public static string ToDebugString(object obj, JsonSerializerSettings serializerSettings)
		{
			if (obj == null)
				return "<null>";

			var serializer = JsonSerializer.CreateDefault(serializerSettings);
			var json = JToken.FromObject(obj, serializer);

			// The level-by-level loop starts from the root's children, so a root object has to be
			// cleaned here or its own properties would stay.
			if (json.Type == JTokenType.Object)
			{
				RemoveProperties((json as JObject));
			}

			var children = new List<JToken>(json.Children());
			while (children.Any())
			{
				var newChildren = new List<JToken>();

				foreach (var child in children)
				{
					// Arrays, properties and plain values are not JObjects and are skipped. A
					// JObject under a property is reached one level after that property.
					RemoveProperties(child as JObject);

					newChildren.AddRange(child.Children());
				}

				children = newChildren;
			}
			return json.ToString(Formatting.Indented);
		}

		private static void RemoveProperties(JObject json)
		{


			if (json == null)
				return;

			var propertiesToRemove = json.Properties()
				.Where(p => IsExcludedFromLogging(p.Name))
				.Select(p => p.Name)
				.ToArray();

			foreach (var propertyName in propertiesToRemove)
			{
				json.Remove(propertyName);
			}
		}

		private static bool IsExcludedFromLogging(string elementName)
		{

			// Properties with an empty or whitespace name are always removed.
			if (string.IsNullOrWhiteSpace(elementName))
				return true;

			var whitelist = new[]
			{
				"ForgottenPasswordUrl"
			};

			// The whitelist is checked before the exclusion list, so "ForgottenPasswordUrl"
			// survives even though it contains "Password".
			if (whitelist.Any(ip => ip.ToUpper() == elementName.ToUpper()))
				return false;

			var excludeArray = new[]
			{
				"Password"
			};

			// Matching is by substring, so "UserPassword" and "passwordHash" are both removed.
			return excludeArray.Any(ee => elementName.ToUpper().Contains(ee.ToUpper()));
		}
	}
}
