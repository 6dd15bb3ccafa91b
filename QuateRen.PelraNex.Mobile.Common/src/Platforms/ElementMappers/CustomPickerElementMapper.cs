using QuateRen.PelraNex.Mobile.Common.UserControls;

namespace QuateRen.PelraNex.Mobile.Common.Platforms.ElementMappers
{
    /// <summary>
    /// A phone draws the border on the native picker; what is platform-neutral is the fixed height.
    /// </summary>
    public static class CustomPickerElementMapper
    {
        public static void Map(IElementHandler handler, IElement view)
        {
            if (view is CustomPicker picker && picker.CustomHeight > 0)
            {
                picker.HeightRequest = picker.CustomHeight;
            }
        }
    }
}
