/*
 * Carries one drive's details as encrypted strings, which AddClientPCUsage decrypts, converting
 * the three size fields to decimal.
 */
namespace apiSmartLanvetia.Models.BLL
{
    public class DiskInfo
    {
        public string AvailableFreeSpace { get; set; }
        public string DriveFormat { get; set; }
        public string DriveType { get; set; }
        public string Name { get; set; }
        public string RootDirectory { get; set; }
        public string TotalFreeSpace { get; set; }
        public string TotalSize { get; set; }
        public string VolumeLabel { get; set; }

    }
}
