/*
 * Serves per-PC settings and FTP upload state under jawdahapi/settings. apicheck answers with a
 * plain 1 and no header check. The other three actions check headers with
 * CommonClass.ValidateHeader, call a BLLAppsettings or BLLFTPStatus method, and reply with JSON
 * {data, status}, where data is the JavaScriptSerializer output passed through
 * CommonClass.Encrypt. allsettings also converts the FTP password and blanks settings that have no
 * FTP location before encrypting them. Caught exceptions are logged through CreateErrorLog and
 * returned as an encrypted message with error_msg.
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
    [RoutePrefix("jawdahapi/settings")]
    public class APISettingsController : ApiController
    {
        #region Property and Variables
        /// <summary>
        /// Filled only by allsettings; isftpuploadready works on the bound model instead.
        /// </summary>
        BLLAppsettings _BLLAppsettings = new BLLAppsettings();
        JavaScriptSerializer serializer = new JavaScriptSerializer();
        #endregion


        #region METHODS
        /// <summary>
        /// Returns HTTP 200 with body 1, with no header check or encryption, so a client can use it
        /// to probe that the API is reachable.
        /// </summary>
        [Route("apicheck")]
        public IHttpActionResult getapicheck()
        {

            return Ok(1);
        }
        /// <summary>
        /// Loads settings for the decrypted clientpcname. Status is success_msg whenever headers
        /// pass and nothing throws, even when data is an encrypted null.
        /// </summary>
        [Route("allsettings")]
        public IHttpActionResult PostallSettings([FromBody]BLLAppsettings clientname)
        {
            try
            {
                if (CommonClass.ValidateHeader(Request.Headers))
                {
                    _BLLAppsettings.clientpcname = CommonClass.Decrypt(clientname.clientpcname);

                    var result = _BLLAppsettings.GetAllSettings();
                    if (result != null && !string.IsNullOrEmpty(result.FTP_PASSWORD))
                    {
                        try
                        {
                            // strSmartDecrypt takes the trimmed username as its second argument.
                            // Any failure is swallowed, including Trim throwing on a null
                            // FTP_USERNAME, and FTP_PASSWORD then keeps its stored value.
                            result.FTP_PASSWORD = CommonClass.strSmartDecrypt(result.FTP_PASSWORD.Trim(), result.FTP_USERNAME.Trim());
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // Settings with neither FTP_PATH nor FTP_SERVERNAME are dropped;
                    // JavaScriptSerializer then writes the text null, and that text is what gets
                    // encrypted.
                    if (result != null && string.IsNullOrEmpty(result.FTP_PATH) && string.IsNullOrEmpty(result.FTP_SERVERNAME))
                    {
                        result = null;
                    }
                    string json = serializer.Serialize(result);
                    json = CommonClass.Encrypt(json);
                    return Json(new { data = json, status = CommonClass.success_msg });
                }
                else
                {
                    string json = CommonClass.Encrypt("Inavalid header authentication");
                    return Json(new { data = json, status = CommonClass.error_msg });
                }
            }
            catch (Exception ex)
            {
                CommonClass.CreateErrorLog(AppDomain.CurrentDomain.RelativeSearchPath.Substring(0, AppDomain.CurrentDomain.RelativeSearchPath.LastIndexOf("\\") + 1), ex.Message.ToString() + ",     Method:" + System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString());

                string json = CommonClass.Encrypt(ex.Message.ToString());
                return Json(new { data = json, status = CommonClass.error_msg });
            }

        }
        /// <summary>
        /// Decrypts clientpcname on the bound object itself, and returns the int from
        /// isftpuploadready; any value above zero gives success_msg.
        /// </summary>
        [Route("isftpuploadready")]
        public IHttpActionResult Postisftpuploadready([FromBody]BLLAppsettings clientname)
        {
            try
            {
                if (CommonClass.ValidateHeader(Request.Headers))
                {
                    clientname.clientpcname = CommonClass.Decrypt(clientname.clientpcname);

                    int result = clientname.isftpuploadready();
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

                string json = CommonClass.Encrypt(ex.Message.ToString());
                return Json(new { data = json, status = CommonClass.error_msg });
            }


        }
        /// <summary>
        /// BLLFTPStatus is created before the header check and receives the whole list through
        /// _LIST; the int from sendftpstatus is both the data and the value tested against zero.
        /// </summary>
        [Route("sendftpstatus")]
        public IHttpActionResult Postsendftpstatus([FromBody]List<BLLFTPStatus> ftpstatuses)
        {
            try
            {
                BLLFTPStatus objftpstatus = new BLLFTPStatus();
                if (CommonClass.ValidateHeader(Request.Headers))
                {
                    objftpstatus._LIST = ftpstatuses;
                    int result = objftpstatus.sendftpstatus();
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

                string json = CommonClass.Encrypt(ex.Message.ToString());
                return Json(new { data = json, status = CommonClass.error_msg });
            }
        }

        
        #endregion
    }
}
