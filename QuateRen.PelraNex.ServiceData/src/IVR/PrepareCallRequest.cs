/*
 * Pairs a driver extension with an ANI string to prepare a call.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.IVR
{
    public class PrepareCallRequest
    {
        public string DriverExtension { get; set; }
        public string ANI { get; set; }
    }
}
