/*
 * Scales ElementHeight by the current screen height over the design-time device height and returns
 * the result as an absolute GridLength. For example, 100 at design height 800 on a 600-high screen
 * becomes GridLength(75).
 */
using System;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui;



namespace QuateRen.PelraNex.Mobile.Common.Extensions.MarkupExtensions
{
	public class PercentageHeightGridLengthCalculatorMarkupExtension : PercentageCalculatorBase, IMarkupExtension
	{
		public double ElementHeight { get; set; }
		public double DesignTimeDeviceHeight { get; set; }

		public object ProvideValue(IServiceProvider serviceProvider)
		{
			double relativeDeviceHeight = (ScreenHeight / DesignTimeDeviceHeight);
			var elementHeight = ElementHeight * relativeDeviceHeight;
			return new GridLength(elementHeight);
		}
	}
}
