/*
 * A XAML markup extension that scales a design-time font size by the ratio of the current screen
 * height to the design-time device height, then multiplies by a fixed 4.2. For example, font 10,
 * design height 800 and screen 600 give 10 × 0.75 × 4.2 = 31.5.
 */
using Microsoft.Maui.Controls.Xaml;
using System;

namespace QuateRen.PelraNex.Mobile.Common.Extensions.MarkupExtensions
{
    public class PercentageFontSizeCalculator : PercentageCalculatorBase, IMarkupExtension
    {
        public PercentageFontSizeCalculator()
        {
        }

        public double DesignTimeFontSize { get; set; }
        public double DesignTimeDeviceHeight { get; set; }


        public object ProvideValue(IServiceProvider serviceProvider)
        {

            double relativeDeviceHeight = (ScreenHeight / DesignTimeDeviceHeight);

            return DesignTimeFontSize * relativeDeviceHeight * 4.2;
        }
    }
}
