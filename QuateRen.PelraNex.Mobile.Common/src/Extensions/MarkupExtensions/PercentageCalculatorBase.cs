using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;

namespace QuateRen.PelraNex.Mobile.Common.Extensions.MarkupExtensions
{
    public class PercentageCalculatorBase
    {
        private static double _tallestScreenHeight;
        private static double _widestScreenWidth;

        /// <summary>
        /// Returns the actual height of the app.
        /// </summary>
        public static double ScreenHeight
        {
            get
            {
                // MainPage height is -1 before the first layout, and 0 when there is no
                // MainPage.
                double screenHeight = Application.Current.MainPage?.Height ?? 0;

                // The largest height seen so far is kept, so the value never shrinks after
                // rotation or when the keyboard opens.
                if (screenHeight > _tallestScreenHeight)
                {
                    _tallestScreenHeight = screenHeight;
                    return _tallestScreenHeight;
                }

				// Before layout, the physical display height is divided by density to give
				// device-independent units; for example, 2400 / 3 = 800.
				if (screenHeight <= 0)
					return DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density;

				return _tallestScreenHeight;
            }
        }


        /// <summary>
        /// Returns the actual width of the app.
        /// </summary>
        public static double ScreenWidth
        {
            get
            {

				double screenWidth = Application.Current.MainPage?.Width ?? 0;

				if (screenWidth > _widestScreenWidth)
                {
                    _widestScreenWidth = screenWidth;
                    return _widestScreenWidth;
                }

				if (screenWidth <= 0)
					return DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density;

				return _widestScreenWidth;
            }
        }
    }
}
