namespace apiSmartLanvetia.Models.EF
{
    using System;

    public partial class TR_FTP_STATUS
    {
        /// <summary>
        /// ID is left to the database; BLLFTPStatus sets only the other four columns.
        /// </summary>
        public long ID { get; set; }
        public string CLIENT_PCNAME { get; set; }
        public string FILE_NAME { get; set; }
        public string STATUS { get; set; }
        public Nullable<System.DateTime> CREATE_DATE { get; set; }
    }
}
