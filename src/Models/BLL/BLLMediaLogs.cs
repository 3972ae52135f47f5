/*
 * Records media files reported by desk clients in TR_MEDIA_LOGS and keeps the ids the database
 * gave them: _logs is mapped to decrypted rows, saved in one batch, and resultlist is filled only
 * after the save.
 */
using apiSmartLanvetia.Models.EF;
using System;
using System.Collections.Generic;
using System.Linq;

namespace apiSmartLanvetia.Models.BLL
{
    public class BLLMediaLogs
    {
        public List<BLLMediaLogs> _logs;
        /// <summary>The ids of the rows that insertBulkLogs wrote.</summary>
        public List<long> resultlist;

        #region Property
        public string CLIENT_PCNAME { get; set; }
        public string REF_QUEUE_ID { get; set; }
        public string FILE_NAME { get; set; }
        #endregion

        public string insertBulkLogs()
        {
            using (lanvetia_dbEntities context = new lanvetia_dbEntities())
            {
                // ToList keeps hold of the entity objects, so the ids that SaveChanges writes back
                // into them can be read afterwards.
                List<TR_MEDIA_LOGS> rows = _logs.Select(log => new TR_MEDIA_LOGS
                {
                    CLIENT_PCNAME = CommonClass.Decrypt(log.CLIENT_PCNAME),
                    REF_QUEUE_ID = CommonClass.Decrypt(log.REF_QUEUE_ID),
                    FILE_NAME = CommonClass.Decrypt(log.FILE_NAME),
                    CREATE_DATE = DateTime.Now
                }).ToList();
                context.TR_MEDIA_LOGS.AddRange(rows);
                int result = context.SaveChanges();
                // Read before the save, every ID would still be zero.
                resultlist = rows.Select(row => row.ID).ToList();
                return result.ToString();
            }
        }
    }
}
