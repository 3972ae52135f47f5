/*
 * Carries a client PC's name, status, device and window fields and forwards them to SPClientPc, or
 * checks the TM_PC_SETTINGS table through the lanvetia_dbEntities context. AddClientPC and
 * GetClientAccessKey each create a fresh SPClientPc. They log any exception through
 * CommonClass.CreateErrorLog and rethrow it, then clear the field in finally. IsPCNameExists
 * answers with the strings "1" or "-1".
 */
using apiSmartLanvetia.Models.EF;
using apiSmartLanvetia.Models.SP;
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Data.SqlClient;

namespace apiSmartLanvetia.Models.BLL
{
    [Serializable]
    public class BLLClientPc
    {
        #region variables
        private SPClientPc _SPClientPc;
        #endregion

        /// <summary>
        /// Passes all seven properties, in this order, to SPClientPc.AddClientPc and returns its
        /// string. After logging, the exception is rethrown, so callers get the exception and no
        /// return value.
        /// </summary>
        public string AddClientPC()
        {
            string result = "";
            try
            {
                _SPClientPc = new SPClientPc();
                _SPClientPc.clientpcname = this.clientpcname;
                result = _SPClientPc.AddClientPc(this.clientpcname, this.DB_STATUS,this.WIDTH,this.HEIGHT,this.EXE_PATH,this.AUDIO_DEVICE,this.VIDEO_DEVICE);

            }
            catch (Exception ex)
            {
                result = "-1";
                CommonClass.CreateErrorLog(AppDomain.CurrentDomain.RelativeSearchPath.Substring(0, AppDomain.CurrentDomain.RelativeSearchPath.LastIndexOf("\\") + 1), ex.Message.ToString() + ",     Method:" + System.Reflection.MethodBase.GetCurrentMethod().Name, this.GetType().ToString());
                throw ex;
            }
            finally
            {
                _SPClientPc = null;
            }
            return result;
        }
        /// <summary>
        /// Returns the DataSet from SPClientPc for the given name; the SP object also receives the
        /// name through its clientpcname property before the call.
        /// </summary>
        public DataSet GetClientAccessKey(string ClientPcName)
        {

            DataSet ds;
            try
            {
                _SPClientPc = new SPClientPc();
                _SPClientPc.clientpcname = ClientPcName;
                ds = _SPClientPc.GetClientAccessKey(ClientPcName);
            }
                catch (Exception ex)
            {
               
                CommonClass.CreateErrorLog(AppDomain.CurrentDomain.RelativeSearchPath.Substring(0, AppDomain.CurrentDomain.RelativeSearchPath.LastIndexOf("\\") + 1), ex.Message.ToString() + ",     Method:" + System.Reflection.MethodBase.GetCurrentMethod().Name, this.GetType().ToString());
                throw ex;
            }

            finally
            {
                _SPClientPc = null;
            }
            return ds;

               
        }

        /// <summary>
        /// Take(1) limits the query to at most one row. Any() then tells whether a TM_PC_SETTINGS
        /// row with this CLIENT_PCNAME exists, giving "1"; otherwise the result is "-1".
        /// </summary>
        public string IsPCNameExists(string ClientPcName)
        {
                 var db=new lanvetia_dbEntities();
                 var _UserCount = (from p in db.TM_PC_SETTINGS
                                   where p.CLIENT_PCNAME== ClientPcName
                                   select p.CLIENT_PCNAME).Take(1);
                 if (_UserCount.Any())
                     return "1";
                 else
                     return "-1";

        }
        #region Property

        public string clientpcname { get; set; }
        public string DB_STATUS { set ; get ; }

        public string AUDIO_DEVICE { set; get; }

        public string VIDEO_DEVICE { set; get; }

        public string EXE_PATH { set; get; }

        public string WIDTH { set; get; }

        public string HEIGHT { set; get; }
        #endregion
    }
}
