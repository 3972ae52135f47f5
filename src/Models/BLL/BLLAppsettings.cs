/*
 * Reads one PC's settings row through the PROC_SM_GET_ALL_SETTINGS database function, keyed by
 * clientpcname, which must be set before either method is called; isftpuploadready reduces that
 * row to its IS_FTP value, or 0 when no row comes back.
 */
using apiSmartLanvetia.Models.EF;
using System.Linq;

namespace apiSmartLanvetia.Models.BLL
{
    public class BLLAppsettings
    {
        #region Property
        public string clientpcname { get; set; }
        #endregion

        /// <summary>That PC's settings, or null when it has none.</summary>
        public PROC_SM_GET_ALL_SETTINGS_Result GetAllSettings()
        {
            using (lanvetia_dbEntities context = new lanvetia_dbEntities())
            {
                return context.Database.SqlQuery<PROC_SM_GET_ALL_SETTINGS_Result>("SELECT * FROM dbo.\"PROC_SM_GET_ALL_SETTINGS\"(@p0)", clientpcname).FirstOrDefault();
            }
        }

        public int isftpuploadready()
        {
            return GetAllSettings()?.IS_FTP ?? 0;
        }
    }
}
