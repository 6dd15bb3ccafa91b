/*
 * A XAML markup extension that scales a design-time element size by the current screen height over
 * the design-time device height. For example, size 50, design height 800 and screen 600 give 37.5.
 */
using System;
using Microsoft.Maui.Controls.Xaml;



namespace QuateRen.PelraNex.Mobile.Common.Extensions.MarkupExtensions
{
    public class PercentageHeightCalculatorMarkupExtension : PercentageCalculatorBase , IMarkupExtension
    {
        public double DesignTimeElementSize { get; set; }
        public double DesignTimeDeviceHeight { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            double relativeDeviceHeight = (ScreenHeight / DesignTimeDeviceHeight);
            return DesignTimeElementSize * relativeDeviceHeight;
        }
    }
}
