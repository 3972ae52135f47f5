/*
 * Maps one drive reported by a client PC, linked to it through FK_CLIENT_PC; the three space
 * figures are nullable decimals, and the usage route updates this row on a later report rather
 * than adding another.
 */
namespace apiSmartLanvetia.Models.EF
{
    using System;

    public partial class SM_DISKINFO
    {
        public long ID { get; set; }
        public long FK_CLIENT_PC { get; set; }
        public string NAME { get; set; }
        public string ROOTDIRECTORY { get; set; }
        public string VOLUMELABEL { get; set; }
        public string DRIVEFORMAT { get; set; }
        public string DRIVETYPE { get; set; }
        public Nullable<decimal> AVAILABLEFREESPACE { get; set; }
        public Nullable<decimal> TOTALFREESPACE { get; set; }
        public Nullable<decimal> TOTALSIZE { get; set; }
        public Nullable<System.DateTime> CREATE_DATE { get; set; }
        public Nullable<System.DateTime> UPDATED_DATE { get; set; }
    }
}
