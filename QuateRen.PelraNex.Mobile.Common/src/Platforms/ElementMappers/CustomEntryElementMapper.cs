using QuateRen.PelraNex.Mobile.Common.UserControls;

namespace QuateRen.PelraNex.Mobile.Common.Platforms.ElementMappers
{
    /// <summary>
    /// A phone draws the border on the native text field; what is platform-neutral is the fixed height.
    /// </summary>
    public static class CustomEntryElementMapper
    {
        public static void Map(IElementHandler handler, IElement view)
        {
            if (view is CustomEntry entry && entry.CustomHeight > 0)
            {
                entry.HeightRequest = entry.CustomHeight;
            }
        }
    }
}
