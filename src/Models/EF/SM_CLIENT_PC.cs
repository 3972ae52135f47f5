/*
 * Maps a row of the client PC table, keyed by CLIENT_ID.
 */
namespace apiSmartLanvetia.Models.EF
{
    using System.ComponentModel.DataAnnotations;

    public partial class SM_CLIENT_PC
    {
        [Key]
        public long CLIENT_ID { get; set; }
        public string CLIENT_NAME { get; set; }
    }
}
