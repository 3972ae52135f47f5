/*
 * Saves violation reports for queued sessions into TR_VIOLATION, one decrypted row per list item,
 * all stamped with the server's local time.
 */
using apiSmartLanvetia.Models.EF;
using System;
using System.Collections.Generic;
using System.Linq;

namespace apiSmartLanvetia.Models.BLL
{
    public class BLLViolation
    {
        #region Property
        public string CLIENT_PCNAME { get; set; }
        public string REF_QUEUE_ID { get; set; }
        public string VIOLATION { get; set; }
        #endregion

        /// <summary>
        /// Works only on the argument list, not on this instance's own properties, and returns the
        /// saved row count as text, such as "1".
        /// </summary>
        public string InsertViolation(List<BLLViolation> violations)
        {
            using (lanvetia_dbEntities context = new lanvetia_dbEntities())
            {
                context.TR_VIOLATION.AddRange(violations.Select(violation => new TR_VIOLATION
                {
                    CLIENT_PCNAME = CommonClass.Decrypt(violation.CLIENT_PCNAME),
                    REF_QUEUE_ID = CommonClass.Decrypt(violation.REF_QUEUE_ID),
                    VIOLATION = CommonClass.Decrypt(violation.VIOLATION),
                    CREATE_DATE = DateTime.Now
                }));
                return context.SaveChanges().ToString();
            }
        }
    }
}
