/*
 * Wraps a single MAUI map element in a settable holder; the empty constructor leaves it null.
 */
using Microsoft.Maui.Controls.Maps;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites
{
    public class DisplayableMapElement
    {
        public DisplayableMapElement()
        {
        }

        public MapElement MapElement { get; set; }

    }
}
