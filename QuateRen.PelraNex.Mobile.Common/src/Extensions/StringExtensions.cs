/*
 * Formats digit strings with spaces for display, and strips "+" and spaces to turn them back into
 * plain digits. Inputs shorter than each method's minimum length are returned unchanged, and null
 * input gives null. Every exception is logged and the current input is returned.
 */
using QuateRen.PelraNex.Mobile.Common.Logging;
using System;

namespace QuateRen.PelraNex.Mobile.Common.Extensions
{

	public static class StringExtensions
	{
		public static string ToFormattedHungarianPhoneNumberWithPlus(this string input)
		{
			try
			{
				if (input == null)
				{
					return null;
				}

				// At 11 characters or more, every insert position below lies inside the string.
				if (input.Length < 11)
				{
					return input;
				}


				// Each insert index counts the spaces already added. For example, "12345678901"
				// becomes "+12345678901", then "+12 345678901", then "+12 34 5678901", and finally
				// "+12 34 567 8901".
				input = "+" + input;
				input = input.Insert(3, " ");
				input = input.Insert(6, " ");
				input = input.Insert(10, " ");
				return input;
			}
			catch (Exception ex)
			{
				var logger = MobileLogger.Instance;
				logger.LogWarning($"StringExtensions at ToFormattedHungarianPhoneNumberWithPlus: Could not evaluate the ToFormattedHungarianPhoneNumberWithPlus value, because an exception occured. Exception: {ex.ToString()}");
				return input;
			}
		}


		public static string ToFormattedHungarianPhoneNumberEnd(this string input)
		{
			try
			{
                if (input == null)
                {
					return null;
                }

				// At 9 characters or more, both insert positions are in range.
				if (input.Length < 9)
                {
					return input;
                }

				// For example, "123456789" becomes "12 3456789" and then "12 345 6789".
				input = input.Insert(2, " ");
				input = input.Insert(6, " ");
				return input;
			}
			catch (Exception ex)
			{
				var logger = MobileLogger.Instance;
				logger.LogWarning($"StringExtensions at ToFormattedHungarianPhoneNumberWithPlus: Could not evaluate the ToFormattedHungarianPhoneNumberWithPlus value, because an exception occured. Exception: {ex.ToString()}");
				return input;
			}
		}

		/// <summary>
		/// unformat
		/// </summary>
		public static string UnFormattedPhoneNumberFromFormattedPhoneNumber(this string input)
		{
			// This reverses both formatters: "+12 34 567 8901" gives back "12345678901". A null
			// input throws inside the try, which logs it and returns null.
			try
			{
				input = input.Replace("+", "");
				input = input.Replace(" ", "");
				return input;
			}
			catch (Exception ex)
			{
				var logger = MobileLogger.Instance;
				logger.LogWarning($"StringExtensions at ToFormattedHungarianPhoneNumberWithPlus: Could not evaluate the  UnFormattedPhoneNumberFromFormattedPhoneNumber value, because an exception occured. Exception: {ex.ToString()}");
				return input;
			}
		}
	}
}
