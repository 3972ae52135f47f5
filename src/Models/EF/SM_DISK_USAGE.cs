/*
 * Maps one performance snapshot of a client PC, linked through FK_CLIENT_PC: RAM, CPU and disk
 * counters as nullable doubles, plus three nullable critical flags. The tests post two reports for
 * one PC and still find a single row, so the row holds the latest figures rather than a history.
 */
namespace apiSmartLanvetia.Models.EF
{
    using System;

    public partial class SM_DISK_USAGE
    {
        public long ID { get; set; }
        public long FK_CLIENT_PC { get; set; }
        public Nullable<double> AVAILABLE_RAM { get; set; }
        public Nullable<double> AVG_DISKREAD_PERSEC { get; set; }
        public Nullable<double> AVG_DISKWRITE_PERSEC { get; set; }
        public Nullable<double> CURRENT_CPU_USAGE { get; set; }
        public Nullable<double> DISKREAD_BYTESPERSEC { get; set; }
        public Nullable<double> DISKWRITE_BYTESPERSEC { get; set; }
        public Nullable<double> PERCENT_RAM_USED { get; set; }
        public Nullable<double> RAM_USED { get; set; }
        public Nullable<double> SYSTEMCALLS_BYCPU_PERSEC { get; set; }
        public Nullable<double> TOTAL_SYS_RAM_IN_BYTES { get; set; }
        public Nullable<double> TOTAL_SYS_RAM_IN_MB { get; set; }
        public Nullable<bool> CPU_PERFORMING_CRITICAL { get; set; }
        public Nullable<bool> RAM_PERFORMING_CRITICAL { get; set; }
        public Nullable<bool> SYSTEM_PERFORMING_CRITICAL { get; set; }
        public Nullable<System.DateTime> CREATE_DATE { get; set; }
        public Nullable<System.DateTime> UPDATED_DATE { get; set; }
    }
}
