/*
 * Stores upload status reports from desk clients in TR_FTP_STATUS: each item in _LIST becomes one
 * row with its three fields decrypted and the current local time as CREATE_DATE.
 */
using apiSmartLanvetia.Models.EF;
using System;
using System.Collections.Generic;
using System.Linq;

namespace apiSmartLanvetia.Models.BLL
{
    public class BLLFTPStatus
    {
        public List<BLLFTPStatus> _LIST;

        #region Property
        public string CLIENT_PCNAME { get; set; }
        public string FILE_NAME { get; set; }
        public string STATUS { get; set; }
        #endregion

        public int sendftpstatus()
        {
            using (lanvetia_dbEntities context = new lanvetia_dbEntities())
            {
                context.TR_FTP_STATUS.AddRange(_LIST.Select(status => new TR_FTP_STATUS
                {
                    CLIENT_PCNAME = CommonClass.Decrypt(status.CLIENT_PCNAME),
                    FILE_NAME = CommonClass.Decrypt(status.FILE_NAME),
                    STATUS = CommonClass.Decrypt(status.STATUS),
                    CREATE_DATE = DateTime.Now
                }));
                // Returns the row count as an int, for example 2 for a two-item list, since each
                // item adds one entity.
                return context.SaveChanges();
            }
        }
    }
}
