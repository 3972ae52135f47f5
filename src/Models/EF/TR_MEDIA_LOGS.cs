namespace apiSmartLanvetia.Models.EF
{
    using System;

    public partial class TR_MEDIA_LOGS
    {
        /// <summary>
        /// BLLMediaLogs reads ID back after saving, so it has to stay database-generated.
        /// </summary>
        public long ID { get; set; }
        public string CLIENT_PCNAME { get; set; }
        public string REF_QUEUE_ID { get; set; }
        public string FILE_NAME { get; set; }
        public Nullable<System.DateTime> CREATE_DATE { get; set; }
    }
}
