/*
 * Maps a queue record, received as strings, onto a TR_QUEUE_MASTER entity and saves it through the
 * lanvetia_dbEntities context. InsertQueueDetails parses the three time fields and REF_QUEUE_ID
 * and defaults QUEUE_DATE_FOLDER to an empty string. It then saves and returns the new
 * QUEUE_MASTER_INNER_ID as text. Errors are logged and rethrown, and the context is disposed on
 * every path.
 */
using System;
using System.Web;
using System.Data.SqlClient;
using apiSmartLanvetia.Models.EF;
using apiSmartLanvetia.Models.SP;

namespace apiSmartLanvetia.Models.BLL
{
    [Serializable]
    public class BLLQueuedetails
    {
        #region variables 
        private sPClientQueue _SPQueue;


        #endregion
     

        public string InsertQueueDetails()
        {
            string result = "";
            lanvetia_dbEntities _ctx = null;
            try
            {
                _ctx = new lanvetia_dbEntities();
                TR_QUEUE_MASTER _queue = new TR_QUEUE_MASTER();
                _queue.XMLRefrence=XMLRefrence;
                _queue.SECURITYCODE=SECURITYCODE;
                // DateTime.Parse uses the server's current culture; a null or unparsable
                // sTART_TIME, eND_TIME or cREATE_DATE throws before anything is added, so nothing
                // is saved.
                _queue.sTART_TIME = DateTime.Parse(sTART_TIME);
                _queue.eND_TIME = DateTime.Parse(eND_TIME);
                _queue.cLIENT_PCNAME = cLIENT_PCNAME;
                _queue.PC_LOGIN_NAME = PC_LOGIN_NAME;
                _queue.REF_CLIENT_AUTH_INNER_ID = REF_CLIENT_AUTH_INNER_ID;
                _queue.RESP_INNER_ID = RESP_INNER_ID;
                _queue.SR_STATUS = SR_STATUS;
                _queue.cREATE_DATE = DateTime.Parse(cREATE_DATE);
                _queue.sTATUS = sTATUS;
                _queue.CUST_ID = CUST_ID;
                _queue.CUST_NAME = CUST_NAME;
                _queue.CAPTURE_ERROR_LOG = CAPTURE_ERROR_LOG;
                // REF_QUEUE_ID arrives as text: "undefined", null or "" map to a null column, and
                // anything else must parse as a decimal, e.g. "42" gives 42m.
                if (REF_QUEUE_ID != "undefined" && !string.IsNullOrEmpty(REF_QUEUE_ID))
                {
                    _queue.REF_QUEUE_ID = decimal.Parse(REF_QUEUE_ID);
                }
                else
                { _queue.REF_QUEUE_ID=null; }
                _queue.QUEUE_DATE_FOLDER = (string.IsNullOrEmpty(QUEUE_DATE_FOLDER) ? "" : QUEUE_DATE_FOLDER);
                _ctx.TR_QUEUE_MASTER.Add(_queue);
                _ctx.SaveChanges();
                // Read after SaveChanges so any store-generated key value is present; the
                // controller tests this id string against zero.
                result = _queue.QUEUE_MASTER_INNER_ID.ToString();
                if (CAPTURE_NO == null)
                    CAPTURE_NO = 0;

            }
            catch (Exception ex)
            {
                CommonClass.CreateErrorLog(AppDomain.CurrentDomain.RelativeSearchPath.Substring(0, AppDomain.CurrentDomain.RelativeSearchPath.LastIndexOf("\\") + 1), ex.Message.ToString() + ",     Method:" + System.Reflection.MethodBase.GetCurrentMethod().Name, this.GetType().ToString());
                throw ex;
            }
            finally
            {
                _SPQueue = null;
                // _ctx is still null if the context constructor threw, which is why Dispose is
                // called through the null-conditional operator.
                _ctx?.Dispose();
            }

            return result;
        }
        #region Properties

        public string XMLRefrence { get; set; }
        public string SECURITYCODE { get; set; }

        public string sTART_TIME { get; set; }

        public string eND_TIME { get; set; }

        public string cLIENT_PCNAME { get; set; }

        public string PC_LOGIN_NAME { get; set; }

        public string REF_CLIENT_AUTH_INNER_ID { get; set; }

        public string RESP_INNER_ID { get; set; }

        public string SR_STATUS { get; set; }

        public string cREATE_DATE { get; set; }

        public string sTATUS { get; set; }

        public string REF_QUEUE_ID { get; set; }

        public string QUEUE_DATE_FOLDER { get; set; }
        public string CUST_ID { set; get; }

        public string CUST_NAME { set; get; }

        public int? CAPTURE_NO { set; get; }

        public string CAPTURE_ERROR_LOG { set; get; }

        #endregion
    }
}
