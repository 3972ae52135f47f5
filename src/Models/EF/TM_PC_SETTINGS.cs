/*
 * Maps a settings row, identified by ID, tied to a PC name.
 */
namespace apiSmartLanvetia.Models.EF
{
    public partial class TM_PC_SETTINGS
    {
        public long ID { get; set; }
        public string CLIENT_PCNAME { get; set; }
    }
}
