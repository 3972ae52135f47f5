/*
 * Holds reception-desk fields and forwards a checksum update for one client PC to
 * SPReseptionDesck. UpdateChecksum is the class's single operation; it uses clientpcname, PARAM
 * and VALUE, and the other properties take no part in it.
 */
using apiSmartLanvetia.Models.EF;
using apiSmartLanvetia.Models.SP;
using System;
using System.Web;
using System.Data.SqlClient;

namespace apiSmartLanvetia.Models.BLL
{
    [Serializable]
    public class BLLReseptionDesck
    {
        #region variables 
        private SPReseptionDesck _SPReseptionDesk;
        #endregion

        #region Property

        public long resp_id { set; get; }
        public string PARAM { set; get; }
        public string VALUE { set; get; }
       
        public string clientpcname { get; set; }
        public string REF_INNER_ID { get; set; }

        public string RESP_LOGIN_ID { get; set; }

        public string RESP_LOGIN_NM { get; set; }

        public string RESP_LOGIN_PW { get; set; }

        public string LOGIN_BANCHMARK { get; set; }

        public double? LOGIN_AVG_TIME { get; set; }

        public string REF_AUTHORITY_INNER_ID { get; set; }

        public string REF_CLIENT_AUTHORITY_INNER_ID { get; set; }

        public DateTime? CREATE_DATE { get; set; }

        public DateTime? UPDATED_DATE { get; set; }

        public string LAST_UPDAT_BY { get; set; }
        #endregion

        /// <summary>
        /// Creates a new SPReseptionDesck per call, passes clientpcname, PARAM and VALUE to
        /// UpdateReseptionChecksum, and returns its string, which the controller parses as an int.
        /// Exceptions are logged and rethrown, and the SP field is cleared in finally either way.
        /// </summary>
        public string UpdateChecksum()
        {
            string result = "";
            try
            {
                _SPReseptionDesk = new SPReseptionDesck();
                _SPReseptionDesk.clientpcname = this.clientpcname;

                result = _SPReseptionDesk.UpdateReseptionChecksum(this.clientpcname, this.PARAM, this.VALUE);

            }
            catch (Exception ex)
            {
                result = "-1";
                CommonClass.CreateErrorLog(AppDomain.CurrentDomain.RelativeSearchPath.Substring(0, AppDomain.CurrentDomain.RelativeSearchPath.LastIndexOf("\\") + 1), ex.Message.ToString() + ",     Method:" + System.Reflection.MethodBase.GetCurrentMethod().Name, this.GetType().ToString());
                throw ex;
            }
            finally
            {
                _SPReseptionDesk = null;
            }
            return result;
        }
    }
}
