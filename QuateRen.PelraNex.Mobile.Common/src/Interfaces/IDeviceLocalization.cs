/*
 * Platform abstraction that returns the device's language as a string.
 */
namespace QuateRen.PelraNex.Mobile.Common.Interfaces
{
    public interface IDeviceLocalization
    {
        string GetLanguage();
    }
}
