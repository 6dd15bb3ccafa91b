/*
 * One drive's label, names and space, with free and total sizes in whole gigabytes.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Dashboard
{
    public class DiskSpaceInfo
    {
        public string Label { get; set; }

        public string LogicalName { get; set; }

        public string Drive { get; set; }

        public int FreeSpaceInGB { get; set; }

        public int TotalSpaceInGB { get; set; }
    }
}
