/*
 * A routing effect, resolved to a platform implementation by the name string passed to its base.
 */
namespace QuateRen.PelraNex.Mobile.Common.Effects
{
    public class SafeAreaPaddingEffect : Microsoft.Maui.Controls.RoutingEffect
    {
        public SafeAreaPaddingEffect() : base("QuateRen.PelraNex.Mobile.Common.Effects.SafeAreaPaddingEffect")
        {
        }
    }
}
