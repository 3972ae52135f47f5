/*
 * Exposes header-checked POST endpoints under jawdahapi/manage that hand client PC registrations,
 * usage records, checksums, queue records, media logs, violations and error logs to BLL methods.
 * Each action first checks the request headers with CommonClass.ValidateHeader. It then either
 * runs selected incoming string fields through CommonClass.Decrypt before calling the BLL, or
 * passes the bound model or list on unchanged. The BLL result is serialized with
 * JavaScriptSerializer, passed through CommonClass.Encrypt, and returned as JSON {data, status};
 * status is success_msg only when the result is a number above zero. Failed header checks and
 * caught exceptions return error_msg with an encrypted message in data.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using System.Web;
using apiSmartLanvetia.Models.BLL;
using System.Web.Script.Serialization;

namespace apiSmartLanvetia.Controllers
{
    [RoutePrefix("jawdahapi/manage")]
    public class APIInsertController : ApiController
    {
        #region Property and Variables
        /// <summary>
        /// AddClientPC copies the decrypted values into this instance before calling it; Web API
        /// creates a new controller per request, so nothing copied here carries over to another
        /// request.
        /// </summary>
        private BLLClientPc _BLLClientPc = new BLLClientPc();
        private BLLReseptionDesck _BLLReseptionDesck = new BLLReseptionDesck();
        private BLLQueuedetails _BLLQueuedetails = new BLLQueuedetails();
        private BLLMediaLogs _BLLMediaLogs = new BLLMediaLogs();
        /// <summary>
        /// Every action uses this to turn the BLL result into JSON before encryption: a string
        /// result "5" becomes "\"5\"" with quotes, while an int 5 becomes 5.
        /// </summary>
        JavaScriptSerializer serializer = new JavaScriptSerializer();
        #endregion 
        
        #region METHODS
        /// <summary>
        /// Registers a client PC: the incoming fields are decrypted, copied into _BLLClientPc, and
        /// its AddClientPC string result decides the status.
        /// </summary>
        [Route("AddClientPC")]
        public IHttpActionResult Postaddclientpc([FromBody]BLLClientPc clientpc)
        {
            try
            {
                if (CommonClass.ValidateHeader(Request.Headers))
                {
                    clientpc.clientpcname = CommonClass.Decrypt(clientpc.clientpcname);
                    clientpc.AUDIO_DEVICE = CommonClass.Decrypt(clientpc.AUDIO_DEVICE);
                    clientpc.VIDEO_DEVICE = CommonClass.Decrypt(clientpc.VIDEO_DEVICE);
                    clientpc.DB_STATUS = CommonClass.Decrypt(clientpc.DB_STATUS);
                    // WIDTH, HEIGHT and EXE_PATH are optional: null or empty skips Decrypt and
                    // stores "", e.g. WIDTH null reaches AddClientPC as "". The four fields above
                    // are always decrypted.
                    clientpc.WIDTH = string.IsNullOrEmpty(clientpc.WIDTH)?"":CommonClass.Decrypt(clientpc.WIDTH);
                    clientpc.HEIGHT = string.IsNullOrEmpty(clientpc.HEIGHT) ? "" : CommonClass.Decrypt(clientpc.HEIGHT);
                    clientpc.EXE_PATH = string.IsNullOrEmpty(clientpc.EXE_PATH) ? "" : CommonClass.Decrypt(clientpc.EXE_PATH);
                    // Only these seven properties reach AddClientPC; AddClientPC runs on the
                    // controller's own instance, not on the bound object.
                    _BLLClientPc.clientpcname = clientpc.clientpcname;
                    _BLLClientPc.DB_STATUS = clientpc.DB_STATUS;
                    _BLLClientPc.HEIGHT =clientpc.HEIGHT;
                    _BLLClientPc.WIDTH = clientpc.WIDTH;
                    _BLLClientPc.EXE_PATH = clientpc.EXE_PATH;
                    _BLLClientPc.AUDIO_DEVICE=clientpc.AUDIO_DEVICE;
                    _BLLClientPc.VIDEO_DEVICE = clientpc.VIDEO_DEVICE;
                    string result = _BLLClientPc.AddClientPC();
                    // Writes the raw result through CreateErrorLog on every call, success
                    // included. The folder is RelativeSearchPath cut just after its last
                    // backslash, e.g. C:\site\bin gives C:\site\; with no backslash LastIndexOf is
                    // -1 and the folder is "".
                    CommonClass.CreateErrorLog(AppDomain.CurrentDomain.RelativeSearchPath.Substring(0, AppDomain.CurrentDomain.RelativeSearchPath.LastIndexOf("\\") + 1), result, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString());
                    string json = serializer.Serialize(result);
                    json = CommonClass.Encrypt(json);
                    // Convert.ToInt32 throws on a non-numeric result, and the catch below turns
                    // that into an error_msg reply; 1 and above count as success, 0 and negatives
                    // as failure.
                    if (Convert.ToInt32(result) > 0)
                    {
                        return Json(new { data = json, status = CommonClass.success_msg });
                    }
                    else
                    {
                        return Json(new { data = json, status = CommonClass.error_msg });
                    }
                }
                else
                {
                    // Here the message is encrypted but not serialized; the header-failure replies
                    // of the later list and queue actions serialize the encrypted text and so
                    // carry JSON quotes, and clients see both forms.
                    string json = CommonClass.Encrypt("Inavalid header authentication");
                    return Json(new { data = json, status = CommonClass.error_msg });
                }
            }
            catch (Exception ex)
            {
               // Any exception from decryption, the BLL call or the number parse lands here; it is
               // logged with the method name and the encrypted exception message goes back as
               // data.
               CommonClass.CreateErrorLog(AppDomain.CurrentDomain.RelativeSearchPath.Substring(0, AppDomain.CurrentDomain.RelativeSearchPath.LastIndexOf("\\") + 1), ex.Message.ToString() + ",       Method:" + System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString());
                return Json(new { data = CommonClass.Encrypt(ex.Message.ToString()), status = CommonClass.error_msg });
            }
           
        }
       
        /// <summary>
        /// Records PC usage: the bound BLLPC_DETAILS goes to AddClientPCUsage without any field
        /// decryption, and its int result is serialized as a bare number before encryption.
        /// </summary>
        [Route("AddClientPCusage")]
        public IHttpActionResult PostaddclientpcUsage([FromBody]BLLPC_DETAILS pcdetails)
        {
            try
            {
                if (CommonClass.ValidateHeader(Request.Headers))
                {
                    int result = pcdetails.AddClientPCUsage();
                    string json = serializer.Serialize(result);
                    json = CommonClass.Encrypt(json);
                    if (result > 0)
                    {
                        return Json(new { data = json, status = CommonClass.success_msg });
                    }
                    else
                    {
                        return Json(new { data = json, status = CommonClass.error_msg });
                    }
                }
                else
                {
                    string json = CommonClass.Encrypt("Inavalid header authentication");
                    return Json(new { data = json, status = CommonClass.error_msg });
                }
            }
            catch (Exception ex)
            {

                CommonClass.CreateErrorLog(AppDomain.CurrentDomain.RelativeSearchPath.Substring(0, AppDomain.CurrentDomain.RelativeSearchPath.LastIndexOf("\\") + 1), ex.Message.ToString() + ",       Method:" + System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString());
                return Json(new { data = CommonClass.Encrypt(ex.Message.ToString()), status = CommonClass.error_msg });
            }

        }
        /// <summary>
        /// Only clientpcname is decrypted; PARAM and VALUE reach UpdateChecksum as received.
        /// Exceptions from UpdateChecksum or Convert.ToInt32 are not caught in this action, so they
        /// reach the Web API pipeline rather than producing the {data, status} reply.
        /// </summary>
        [Route("updatechecksum")]
        public IHttpActionResult PostUpdatereceptiondesckchecksum([FromBody]BLLReseptionDesck checksum)
        {
            if (CommonClass.ValidateHeader(Request.Headers))
            {
                checksum.clientpcname = CommonClass.Decrypt(checksum.clientpcname);
                string result = checksum.UpdateChecksum();
                string json = serializer.Serialize(result);
                json = CommonClass.Encrypt(json);
                if (Convert.ToInt32(result) > 0)
                {
                    return Json(new { data = json, status = CommonClass.success_msg });
                }
                else
                {
                    return Json(new { data = json, status = CommonClass.error_msg });
                }
            }
            else
            {
                string json = CommonClass.Encrypt("Inavalid header authentication");
                return Json(new { data = json, status = CommonClass.error_msg });
            }
        }
       
        /// <summary>
        /// Web API binds this complex type from the body by default. Ten string fields are
        /// decrypted; CUST_ID, CUST_NAME, RESP_INNER_ID, REF_CLIENT_AUTH_INNER_ID,
        /// QUEUE_DATE_FOLDER, CAPTURE_ERROR_LOG and CAPTURE_NO reach InsertQueueDetails as
        /// received.
        /// </summary>
        [Route("InsertQueueDetails")]
        public IHttpActionResult PostInsertQueueDetails(BLLQueuedetails queuedetails)
        {
            try
            {
                if (CommonClass.ValidateHeader(Request.Headers))
                {
                    queuedetails.SECURITYCODE = CommonClass.Decrypt(queuedetails.SECURITYCODE);
                    queuedetails.cLIENT_PCNAME = CommonClass.Decrypt(queuedetails.cLIENT_PCNAME);
                    queuedetails.cREATE_DATE = CommonClass.Decrypt(queuedetails.cREATE_DATE);
                    queuedetails.eND_TIME = CommonClass.Decrypt(queuedetails.eND_TIME);
                    queuedetails.PC_LOGIN_NAME = CommonClass.Decrypt(queuedetails.PC_LOGIN_NAME);
                    queuedetails.REF_QUEUE_ID = CommonClass.Decrypt(queuedetails.REF_QUEUE_ID);
                    queuedetails.sTART_TIME = CommonClass.Decrypt(queuedetails.sTART_TIME);
                    queuedetails.sTATUS = CommonClass.Decrypt(queuedetails.sTATUS);
                    queuedetails.SR_STATUS = CommonClass.Decrypt(queuedetails.SR_STATUS);
                    queuedetails.XMLRefrence = CommonClass.Decrypt(queuedetails.XMLRefrence);
                  // result is the new queue row's inner id as text, so success means an id above
                  // zero.
                  string result = queuedetails.InsertQueueDetails();
                    string json = serializer.Serialize(result);
                    json = CommonClass.Encrypt(json);
                    if (Convert.ToInt32(result) > 0)
                    {
                        return Json(new { data = json, status = CommonClass.success_msg });
                    }
                    else
                    {
                        return Json(new { data = json, status = CommonClass.error_msg });
                    }
                }
                else
                {
                    string json = serializer.Serialize(CommonClass.Encrypt("Inavalid header authentication"));
                    return Json(new { data = json, status = CommonClass.error_msg });
                }
            }
            catch (Exception ex)
            {
                // The action name is prefixed to the third log argument to mark this source in the
                // log.
                CommonClass.CreateErrorLog(AppDomain.CurrentDomain.RelativeSearchPath.Substring(0, AppDomain.CurrentDomain.RelativeSearchPath.LastIndexOf("\\") + 1), ex.Message.ToString() + ",       Method:" + System.Reflection.MethodBase.GetCurrentMethod().Name, "InsertQueueDetails :" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString());
                return Json(new { data = serializer.Serialize(CommonClass.Encrypt(ex.Message.ToString())), status = CommonClass.error_msg });
            }

           
        }
       
        /// <summary>
        /// Bulk media log insert: headers are checked first with an early return, then the whole
        /// list is attached to a fresh BLLMediaLogs through _logs.
        /// </summary>
        [Route("insertLogFiles")]
        public IHttpActionResult PostinsertLogFiles(List<BLLMediaLogs> listcaptlog)
        {
          try
          {
              if (!CommonClass.ValidateHeader(Request.Headers))
                {
                   
                    string json = serializer.Serialize(CommonClass.Encrypt("Inavalid header authentication"));
                    return Json(new { data = json, status = CommonClass.error_msg });
                }

                BLLMediaLogs objlog = new BLLMediaLogs();
                  string json1 ="";
                  objlog._logs = listcaptlog;
                  string result = objlog.insertBulkLogs();
                      // data carries objlog.resultlist as left by insertBulkLogs, not the result
                      // string; status still depends on result being above zero.
                      json1 = serializer.Serialize(objlog.resultlist);
                  json1 = CommonClass.Encrypt(json1);
                      if (Convert.ToInt32(result) > 0)
                  {
                      return Json(new { data = json1, status = CommonClass.success_msg });
                  }
                  else
                  {
                      return Json(new { data = json1, status = CommonClass.error_msg });
                  }
                  
            }
            catch (Exception ex)
            {
                CommonClass.CreateErrorLog(AppDomain.CurrentDomain.RelativeSearchPath.Substring(0, AppDomain.CurrentDomain.RelativeSearchPath.LastIndexOf("\\") + 1), ex.Message.ToString() + ",       Method:" + System.Reflection.MethodBase.GetCurrentMethod().Name, "insertLogFiles :" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString());
                return Json(new { data = serializer.Serialize(CommonClass.Encrypt(ex.Message.ToString())), status = CommonClass.error_msg });
            }

         
            
        }

        /// <summary>
        /// The whole list goes to one InsertViolation call, whose string result must parse as an
        /// int. Exceptions from that call or the parse are not caught here and reach the Web API
        /// pipeline.
        /// </summary>
        [Route("InsertTViolations")]
        public IHttpActionResult PostInsertTViolations(List<BLLViolation> objviolation)
        {
            BLLViolation bll = new BLLViolation();
            if (CommonClass.ValidateHeader(Request.Headers))
            {
               string result = bll.InsertViolation(objviolation);
               string json = serializer.Serialize(result);
               json = CommonClass.Encrypt(json);
               if (Convert.ToInt32(result) > 0)
               {
                   return Json(new { data = json, status = CommonClass.success_msg });
               }
               else
               {
                   return Json(new { data = json, status = CommonClass.error_msg });
               }
            }
            else
            {
                string json = serializer.Serialize(CommonClass.Encrypt("Inavalid header authentication"));
                return Json(new { data = json, status = CommonClass.error_msg });
            }

        }
         /// <summary>
         /// Entries are attached through _list and inserted by a single InsertErrorLog call; the
         /// reply and exception handling match InsertTViolations.
         /// </summary>
         [Route("InsertErrorLog")]
        public IHttpActionResult PostInsertErrorLog(List<BLLErrorLog> errorlogs)
        {
            BLLErrorLog bll = new BLLErrorLog();
            if (CommonClass.ValidateHeader(Request.Headers))
            {
                bll._list = errorlogs;
                string result = bll.InsertErrorLog();
                string json = serializer.Serialize(result);
                json = CommonClass.Encrypt(json);
                if (Convert.ToInt32(result) > 0)
                {
                    return Json(new { data = json, status = CommonClass.success_msg });
                }
                else
                {
                    return Json(new { data = json, status = CommonClass.error_msg });
                }
            }
            else
            {
                string json = serializer.Serialize(CommonClass.Encrypt("Inavalid header authentication"));
                return Json(new { data = json, status = CommonClass.error_msg });
            }

        }
        
        #endregion 
    }
}
