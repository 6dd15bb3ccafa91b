/*
 * Describes one stored file by storage path, download URL, MIME type and display name.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.TermsAndConditions
{
    public class TermAndConditionFileInfo
    {
        public string StoragePath { get; set; }
        public string DownloadUrl { get; set; }
        public string MimeType { get; set; }
        public string DisplayName { get; set; }
    }
}
