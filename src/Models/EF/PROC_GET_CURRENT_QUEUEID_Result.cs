/*
 * Holds a single REF_QUEUE_ID string per result row; partial, so extendable.
 */
namespace apiSmartLanvetia.Models.EF
{
    public partial class PROC_GET_CURRENT_QUEUEID_Result
    {
        public string REF_QUEUE_ID { get; set; }
    }
}
