/*
 * Maps one queued session row keyed by QUEUE_MASTER_INNER_ID, the id that the InsertQueueDetails
 * route answers. Each property name is used as a quoted, case-sensitive column name, so renaming a
 * property renames its column; the tests query "eND_TIME" and "cLIENT_PCNAME" exactly so.
 * REF_QUEUE_ID is a nullable decimal and reads back as 42.00 for a posted 42.
 */
namespace apiSmartLanvetia.Models.EF
{
    using System;
    using System.ComponentModel.DataAnnotations;

    public partial class TR_QUEUE_MASTER
    {
        [Key]
        public long QUEUE_MASTER_INNER_ID { get; set; }
        public string XMLRefrence { get; set; }
        public string SECURITYCODE { get; set; }
        public Nullable<System.DateTime> sTART_TIME { get; set; }
        public Nullable<System.DateTime> eND_TIME { get; set; }
        public string cLIENT_PCNAME { get; set; }
        public string PC_LOGIN_NAME { get; set; }
        public string REF_CLIENT_AUTH_INNER_ID { get; set; }
        public string RESP_INNER_ID { get; set; }
        public string SR_STATUS { get; set; }
        public Nullable<System.DateTime> cREATE_DATE { get; set; }
        public string sTATUS { get; set; }
        public string CUST_ID { get; set; }
        public string CUST_NAME { get; set; }
        public string CAPTURE_ERROR_LOG { get; set; }
        public Nullable<decimal> REF_QUEUE_ID { get; set; }
        public string QUEUE_DATE_FOLDER { get; set; }
    }
}
