/*
 * Holds the encrypted metrics one client sends in a single report. BLLPC_DETAILS inherits these
 * properties and reads them while saving.
 */
using System.Collections.Generic;

namespace apiSmartLanvetia.Models.BLL
{
    public class PerformanceTracker
    {
		/// <summary>
		/// Each entry becomes or updates one SM_DISKINFO row. A null list makes AddClientPCUsage
		/// throw and return -999.
		/// </summary>
		public List<DiskInfo> Ready_Drive_Info { get; set; }
        public DiskInfo Individual_Drive_Info { get; set; }
        public List<string> Percent_DiskSpace_Available { get; set; }
        public List<string> Total_DiskSpace { get; set; }
        // Disk Performance
        public string DiskWrite_BytesPerSec { get; set; }
        public string DiskRead_BytesPerSec { get; set; }
        public string Avg_DiskWrite_PerSec { get; set; }
        public string Avg_DiskRead_PerSec { get; set; }
        public string SystemCalls_ByCPU_PerSec { get; set; }
        /// <summary>
        /// The three critical flags are parsed as booleans after decryption, and the remaining
        /// counters are parsed as doubles.
        /// </summary>
        public string RAM_Performing_Critical { get; set; }
        public string CPU_Performing_Critical { get; set; }
        public string System_Performing_Critical { get; set; }
        // RAM Performance
        public string Percent_RAM_Used { get; set; }
        public string RAM_Used { get; set; }
        public string Total_SYS_RAM_In_Bytes { get; set; }
        public string Total_SYS_RAM_In_MB { get; set; }
        public string Available_RAM { get; set; }
        // CPU Performance
        public string Current_CPU_Usage { get; set; }
        /// <summary>
        /// Set in encrypted form. AddClientPCUsage replaces it with the decrypted name.
        /// </summary>
        public string client_pc_name { get; set; }
    }
}
