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
        private BLLClientPc _BLLClientPc = new BLLClientPc();
        private BLLReseptionDesck _BLLReseptionDesck = new BLLReseptionDesck();
        private BLLQueuedetails _BLLQueuedetails = new BLLQueuedetails();
        private BLLMediaLogs _BLLCaptureLog = new BLLMediaLogs();
        System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
        #endregion 
        
        #region METHODS
        [Route("AddClientPC")]
        public IHttpActionResult Postaddclientpc([FromBody]BLLClientPc clientname)
        {
            try
            {
                if (CommonClass.ValidateHeader(Request.Headers))
                {
                    clientname.clientpcname = CommonClass.Decrypt(clientname.clientpcname);
                    clientname.AUDIO_DEVICE = CommonClass.Decrypt(clientname.AUDIO_DEVICE);
                    clientname.VIDEO_DEVICE = CommonClass.Decrypt(clientname.VIDEO_DEVICE);
                    clientname.DB_STATUS = CommonClass.Decrypt(clientname.DB_STATUS);
                    clientname.WIDTH = string.IsNullOrEmpty(clientname.WIDTH)?"":CommonClass.Decrypt(clientname.WIDTH);
                    clientname.HEIGHT = string.IsNullOrEmpty(clientname.HEIGHT) ? "" : CommonClass.Decrypt(clientname.HEIGHT);
                    clientname.EXE_PATH = string.IsNullOrEmpty(clientname.EXE_PATH) ? "" : CommonClass.Decrypt(clientname.EXE_PATH);
                    _BLLClientPc.clientpcname = clientname.clientpcname;
                    _BLLClientPc.DB_STATUS = clientname.DB_STATUS;
                    _BLLClientPc.HEIGHT =clientname.HEIGHT;
                    _BLLClientPc.WIDTH = clientname.WIDTH;
                    _BLLClientPc.EXE_PATH = clientname.EXE_PATH;
                    _BLLClientPc.AUDIO_DEVICE=clientname.AUDIO_DEVICE;
                    _BLLClientPc.VIDEO_DEVICE = clientname.VIDEO_DEVICE;
                    string result = _BLLClientPc.AddClientPC();
                    CommonClass.CreateErrorLog(AppDomain.CurrentDomain.RelativeSearchPath.Substring(0, AppDomain.CurrentDomain.RelativeSearchPath.LastIndexOf("\\") + 1), (result).ToString(), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString());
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
            catch (Exception ex)
            {
               CommonClass.CreateErrorLog(AppDomain.CurrentDomain.RelativeSearchPath.Substring(0, AppDomain.CurrentDomain.RelativeSearchPath.LastIndexOf("\\") + 1), ex.Message.ToString() + ",       Method:" + System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString());
                return Json(new { data = CommonClass.Encrypt(ex.Message.ToString()), status = CommonClass.error_msg });
            }
           
        }
       
        [Route("AddClientPCusage")]
        public IHttpActionResult PostaddclientpcUsage([FromBody]BLLPC_DETAILS clientname)
        {
            try
            {
                if (CommonClass.ValidateHeader(Request.Headers))
                {
                    int result = clientname.AddClientPCUsage();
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
            catch (Exception ex)
            {

                CommonClass.CreateErrorLog(AppDomain.CurrentDomain.RelativeSearchPath.Substring(0, AppDomain.CurrentDomain.RelativeSearchPath.LastIndexOf("\\") + 1), ex.Message.ToString() + ",       Method:" + System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString());
                return Json(new { data = CommonClass.Encrypt(ex.Message.ToString()), status = CommonClass.error_msg });
            }

        }
        [Route("updatechecksum")]
        public IHttpActionResult PostUpdatereceptiondesckchecksum([FromBody]BLLReseptionDesck clientname)
        {
            if (CommonClass.ValidateHeader(Request.Headers))
            {
                clientname.clientpcname = CommonClass.Decrypt(clientname.clientpcname);
                string result = clientname.UpdateChecksum();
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
       
        [Route("InsertQueueDetails")]
        public IHttpActionResult PostInsertQueueDetails(BLLQueuedetails _BLLQueuedetails)
        {
            try
            {
                if (CommonClass.ValidateHeader(Request.Headers))
                {
                    _BLLQueuedetails.SECURITYCODE = CommonClass.Decrypt(_BLLQueuedetails.SECURITYCODE);
                    _BLLQueuedetails.cLIENT_PCNAME = CommonClass.Decrypt(_BLLQueuedetails.cLIENT_PCNAME);
                    _BLLQueuedetails.cREATE_DATE = CommonClass.Decrypt(_BLLQueuedetails.cREATE_DATE);
                    _BLLQueuedetails.eND_TIME = CommonClass.Decrypt(_BLLQueuedetails.eND_TIME);
                    _BLLQueuedetails.PC_LOGIN_NAME = CommonClass.Decrypt(_BLLQueuedetails.PC_LOGIN_NAME);
                    _BLLQueuedetails.REF_QUEUE_ID = CommonClass.Decrypt(_BLLQueuedetails.REF_QUEUE_ID);
                    _BLLQueuedetails.sTART_TIME = CommonClass.Decrypt(_BLLQueuedetails.sTART_TIME);
                    _BLLQueuedetails.sTATUS = CommonClass.Decrypt(_BLLQueuedetails.sTATUS);
                    _BLLQueuedetails.SR_STATUS = CommonClass.Decrypt(_BLLQueuedetails.SR_STATUS);
                    _BLLQueuedetails.XMLRefrence = CommonClass.Decrypt(_BLLQueuedetails.XMLRefrence);
                  string result = _BLLQueuedetails.InsertQueueDetails();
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
                CommonClass.CreateErrorLog(AppDomain.CurrentDomain.RelativeSearchPath.Substring(0, AppDomain.CurrentDomain.RelativeSearchPath.LastIndexOf("\\") + 1), ex.Message.ToString() + ",       Method:" + System.Reflection.MethodBase.GetCurrentMethod().Name, "InsertQueueDetails :" + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString());
                return Json(new { data = serializer.Serialize(CommonClass.Encrypt(ex.Message.ToString())), status = CommonClass.error_msg });
            }

           
        }
       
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
         [Route("InsertErrorLog")]
        public IHttpActionResult PostInsertErrorLog(List<BLLErrorLog> objviolation)
        {
            BLLErrorLog bll = new BLLErrorLog();
            if (CommonClass.ValidateHeader(Request.Headers))
            {
                bll._list = objviolation;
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
