/*
 * Bulk-writes error reports from desk clients to TR_ERROR_LOG: each item in _list has its three
 * fields decrypted with CommonClass.Decrypt, and every row is stamped with the server's local
 * time.
 */
using apiSmartLanvetia.Models.EF;
using System;
using System.Collections.Generic;
using System.Linq;

namespace apiSmartLanvetia.Models.BLL
{
    public class BLLErrorLog
    {
        public List<BLLErrorLog> _list;

        #region Property
        public string CLIENT_PCNAME { get; set; }
        public string ERROR_MSG { get; set; }
        public string METHOD_NAME { get; set; }
        #endregion

        public string InsertErrorLog()
        {
            using (lanvetia_dbEntities context = new lanvetia_dbEntities())
            {
                context.TR_ERROR_LOG.AddRange(_list.Select(error => new TR_ERROR_LOG
                {
                    CLIENT_PCNAME = CommonClass.Decrypt(error.CLIENT_PCNAME),
                    ERROR_MSG = CommonClass.Decrypt(error.ERROR_MSG),
                    METHOD_NAME = CommonClass.Decrypt(error.METHOD_NAME),
                    CREATE_DATE = DateTime.Now
                }));
                // All rows go in one SaveChanges call, and the number written comes back as text,
                // such as "1" for a one-item list; a null _list throws from Select before anything
                // is saved.
                return context.SaveChanges().ToString();
            }
        }
    }
}
