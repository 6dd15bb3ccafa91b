/*
 * Code-behind for a MAUI resource dictionary whose XAML is compiled at build time.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace QuateRen.PelraNex.Mobile.Common.Resources.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Styles : ResourceDictionary
    {
        public Styles ()
        {
            // Loads the XAML-declared resources into this dictionary, which otherwise stays empty.
            InitializeComponent ();
        }
    }
}
