/*
 * Supports the from-address marker on the map. One pair of methods picks which side of the pin the
 * bubble anchors to, based on where the from address lies relative to the destination.
 * CreateImageSourceAsync renders the bubble control into a PNG in the cache directory and returns
 * it as an image source. Rendering needs the current main page to be a MainScreenView whose detail
 * is MainScreenViewContent, or an OrderProcessTrackerView, because the bubble control is taken
 * from there. Any failure falls back to a bundled dot image.
 */
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using static QuateRen.PelraNex.Mobile.PassengerApp.Entites.PassengerAppEnumValues;
using QuateRen.PelraNex.Mobile.PassengerApp.UserControls;
using QuateRen.PelraNex.Mobile.PassengerApp.Views;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;
using System;
using System.IO;
using System.Threading.Tasks;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Helpers
{
    public static class FromAddressBubbleHelper
    {
        public static PassengerAppMapPinAnchor GetBubblePinAnchorPoint(UIAddress fromAddress, UIAddress toAddress)
        {
            // Unwraps both UI addresses; a null argument throws here.
            return GetBubblePinAnchorPoint(fromAddress.Address, toAddress.Address);
        }

        public static PassengerAppMapPinAnchor GetBubblePinAnchorPoint(ServiceData.DTOs.Common.Address fromAddress, ServiceData.DTOs.Common.Address toAddress)
        {
            // relX is the longitude difference (from minus to) and relY the latitude difference.
            // The first branch matches any relX <= 0 whatever relY is: from longitude 19.0 and to
            // longitude 19.1 give relX -0.1 and LeftCenter. Any relX > 0 gives RightCenter, so
            // Center is reached only when either difference is NaN.
            double relX = fromAddress.Coordinates.Longitude - toAddress.Coordinates.Longitude;
            double relY = fromAddress.Coordinates.Latitude - toAddress.Coordinates.Latitude;

            if (relX <= 0 && relY <= 0 || relX <= 0 && relY >= 0)
            {
                return PassengerAppEnumValues.PassengerAppMapPinAnchor.LeftCenter;
            }
            else if (relX >= 0 && relY >= 0 || relX >= 0 && relY <= 0)
            {
                return PassengerAppEnumValues.PassengerAppMapPinAnchor.RightCenter;
            }
            else
            {
                return PassengerAppEnumValues.PassengerAppMapPinAnchor.Center;
            }
        }

        /// <summary>
        /// Creates a dynamic image source for the from address marker
        /// </summary>
        /// <returns>A ImageSource value which can be assigned to a pin</returns>
        public static async Task<ImageSource> CreateImageSourceAsync(string offeredTimeInMinutes, string addressString)
        {

            try
            {
                // A fresh GUID without dashes names each PNG, so every call writes its own cache
                // file instead of overwriting a shared one.
                var fileName = Path.Combine(FileSystem.CacheDirectory, Guid.NewGuid().ToString()?.Replace("-", "")+".png");
                var mainScreenView = Application.Current?.MainPage as MainScreenView;
                var orderTracker = Application.Current?.MainPage as OrderProcessTrackerView;

                FromAddressBubble? bubble = null;

                // At most one of the two page casts can succeed, and that page supplies the bubble
                // control.
                if (mainScreenView != null)
                {
                    if (mainScreenView.Detail is MainScreenViewContent content)
                    {
                        bubble = content.GetFromAddressBubble();
                    }
                }
                if (orderTracker != null)
                {
                    bubble = orderTracker?.GetFromAddressBubble();
                }

                // Reached when neither page matched or the detail was not MainScreenViewContent;
                // the throw sends control to the fallback dot in the catch.
                if (bubble == null)
                {
                    throw new Exception("Could not genereate From address pin image, probably not on MainScreen or OderTracker");
                }

                IScreenshotResult? scrResult = null;

                // SetTexts changes UI control text and returns a screenshot, so it runs on the
                // page's dispatcher. Awaiting DispatchAsync waits for the inner async lambda
                // before scrResult is read. A null time string is shown as "-".
                await Application.Current.MainPage.Dispatcher.DispatchAsync(async () =>
                {
                    scrResult = await bubble.SetTexts(offeredTimeInMinutes ?? "-", addressString);

                });

                // File.OpenWrite creates the file, and the using block closes it before the path
                // is handed to ImageSource.FromFile.
                using (var stream = File.OpenWrite(fileName))
                {
                    await scrResult.CopyToAsync(stream);
                }


                return ImageSource.FromFile(fileName);
            }
            catch (Exception ex)
            {
                // After logging, the bundled dot image is returned; if that also fails, the error
                // is logged and null is returned, so callers can receive a null image source.
                MobileLogger.Instance.LogException(ex,"Could not generate from address bubble, exception occured!");

                try
                {
                    return ImageSource.FromFile("fromaddress_dot.png");

                }
                catch (Exception ex2)
                {
                    MobileLogger.Instance.LogException(ex2,"Could not return the fallback from address dot, exception occured!");
                    return null;
                }
            }
      
        }

        /// <summary>
        /// Shortens the text in the middle: it keeps the start and the end with "..." between them,
        /// and an odd leftover character goes to the end. For example, 20 characters with maxLength
        /// 10 keep 3 leading and 4 trailing characters, 10 in total. Text must be non-null, and
        /// maxLength must be at least 3 for longer text, or Substring throws.
        /// </summary>
        private static string TruncateText(string text, int maxLength)
        {
            if(text.Length <= maxLength)
            {
                    return text;
            }


            int charsTakenFromMid = maxLength - 3;
            int frontLength = charsTakenFromMid / 2;
            int backLength = charsTakenFromMid - frontLength;

            return text.Substring(0, frontLength) + "..." + text.Substring(text.Length - backLength);
        }
    }
}
