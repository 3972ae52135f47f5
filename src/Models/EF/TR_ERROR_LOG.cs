namespace apiSmartLanvetia.Models.EF
{
    using System;

    public partial class TR_ERROR_LOG
    {
        /// <summary>
        /// BLLErrorLog fills every column but ID, which EF treats as database-generated by its key
        /// convention.
        /// </summary>
        public long ID { get; set; }
        public string CLIENT_PCNAME { get; set; }
        public string ERROR_MSG { get; set; }
        public string METHOD_NAME { get; set; }
        public Nullable<System.DateTime> CREATE_DATE { get; set; }
    }
}
