/*
 * Static helpers for the Web API: a daily text error log, a request-header credential check, two
 * pairs of string encryption routines, and two ways of storing a Base64 image. The header check,
 * the image savers and FTPHelper.Upload all write their failures to the error log, using the
 * parent of the AppDomain's RelativeSearchPath as the base folder. Both image savers stamp the
 * file name with the current time and place it under a day folder and then a SECURITYCODE folder.
 * They return that relative path with backslashes. SaveImageToFTP uploads through FTPHelper using
 * settings loaded by BLLAppsettings. SaveImage writes under a configured local folder after
 * checking that the path stays inside it.
 */
using apiSmartLanvetia.Models.BLL;
using System;
using System.Data;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security;
using System.Text;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Configuration;
using System.Drawing;
using apiSmartLanvetia.Helper;
using apiSmartLanvetia.Models.EF;

namespace apiSmartLanvetia
{
    public class CommonClass
    {
        public static string error_msg = "error";
        public static string success_msg = "success";
        public static string warning_msg = "warning";
        public CommonClass()
        { }
        /// <summary>
        /// Appends one timestamped line to &lt;strPath&gt;\Log\yyyyMMdd.log, so each day gets its
        /// own file. A null or blank strPath writes nothing. The Log folder is not created here,
        /// and any write failure, including a missing folder, is swallowed. strMethodName must not
        /// be null, because it is trimmed.
        /// </summary>
        public static void CreateErrorLog(string strPath, string strErrMsg, string strMethodName)
        {
            if (strPath != null && strPath.Trim().Length > 0)
            {
                strPath = strPath + @"\Log";

                if (!strPath.EndsWith(@"\"))
                    strPath = strPath + @"\";
                StringBuilder strErrMesg = new StringBuilder();
                // Line layout: [dd/MM/yyyy - HH:mm:ss], tab, ---, tab, the message, then
                // optionally tab, ---, tab, In Method: name, and finally a newline.
                strErrMesg.Append("[");
                strErrMesg.Append(string.Format("{0:dd/MM/yyyy}", DateTime.Now));
                strErrMesg.Append(" - ");
                strErrMesg.Append(string.Format("{0:HH:mm:ss}", DateTime.Now));
                strErrMesg.Append("] ");
                strErrMesg.Append('\t');
                strErrMesg.Append(" --- ");
                strErrMesg.Append('\t');
                strErrMesg.Append(strErrMsg);

                // A blank method name leaves out the trailing In Method part.
                if (strMethodName.Trim().Length > 0)
                {
                    strErrMesg.Append('\t');
                    strErrMesg.Append(" --- ");
                    strErrMesg.Append('\t');
                    strErrMesg.Append("In Method: ");
                    strErrMesg.Append(strMethodName);
                }
                strErrMesg.Append(Environment.NewLine);

                try
                {
                    File.AppendAllText(strPath + DateTime.Now.ToString("yyyyMMdd") + ".log", strErrMesg.ToString());
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Returns true only when the username and password headers match the fixed expected pair,
        /// taking the first value of each header. When both headers are non-empty they are
        /// decrypted in place with Decrypt(ref) before the comparison; a decryption failure is
        /// logged and returns false. If either header is missing or empty, neither value is
        /// decrypted and the raw strings are compared as they are.
        /// </summary>
        public static bool ValidateHeader(HttpRequestHeaders headers)
        {
            string str_password = "";
            string str_username = "";
            if (headers.Contains("username"))
            {
                str_username = headers.GetValues("username").First();
            }
            if (headers.Contains("password"))
            {
                str_password = headers.GetValues("password").First();
            }
            
            if (!string.IsNullOrEmpty(str_username) && !string.IsNullOrEmpty(str_password))
            {
                try
                {
                    Decrypt(ref str_username);
                    Decrypt(ref str_password);
                }
                catch (Exception ex)
                {
                    // The base folder is RelativeSearchPath cut just after its last backslash,
                    // i.e. its parent: C:\site\bin gives C:\site\. The declaring type's name is
                    // passed as strMethodName.
                    CommonClass.CreateErrorLog(AppDomain.CurrentDomain.RelativeSearchPath.Substring(0, (AppDomain.CurrentDomain.RelativeSearchPath.LastIndexOf(@"\") + 1)), ex.Message.ToString(), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString());
                    return false;
                }
            }
            
            if (str_username == "API_USERNAME_PLACEHOLDER" && str_password == "API_PASSWORD_PLACEHOLDER")
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Encrypts through CryptLib with a key built by CryptLib.getHashSha256 from a fixed string
        /// and 128, plus a fixed IV. Both Decrypt overloads build the same key and IV, so all three
        /// share one setting.
        /// </summary>
        public static string Encrypt(string value)
        {

            CryptLib _crypto = new CryptLib();
            string key = CryptLib.getHashSha256("ENCRYPTION_KEY_PLACEHOLDER", 128);
            string iv = @"ENCRYPTION_IV_PLACEHOLDER";
            string encryptedText = _crypto.encrypt(value, key, iv);

            return encryptedText;

        }

        /// <summary>
        /// In-place variant used by ValidateHeader: it replaces the caller's string with the
        /// result. Exceptions from CryptLib are not caught here and reach the caller.
        /// </summary>
        public static void Decrypt(ref string value)
        {
            CryptLib _crypto = new CryptLib();
            string key = CryptLib.getHashSha256("ENCRYPTION_KEY_PLACEHOLDER", 128);
            string iv = @"ENCRYPTION_IV_PLACEHOLDER";
            value = _crypto.decrypt(value, key, iv);
        }

        /// <summary>
        /// Returning variant with the same key and IV; reassigning the parameter is local only, so
        /// the caller's variable is unchanged.
        /// </summary>
        public static string Decrypt(string value)
        {
            CryptLib _crypto = new CryptLib();
            string key = CryptLib.getHashSha256("ENCRYPTION_KEY_PLACEHOLDER", 128);
            string iv = @"ENCRYPTION_IV_PLACEHOLDER";
            value = _crypto.decrypt(value, key, iv);
            return value;
        }

        /// <summary>
        /// Encrypts strPlainTxt with AES-256 in CBC mode and returns Base64. The 32-byte key comes
        /// from PBKDF2 (Rfc2898DeriveBytes) over strPass with the fixed salt and 3 iterations. With
        /// the fixed IV, the same plaintext and password always give the same ciphertext.
        /// strSmartDecrypt must use the same IV, salt, iteration count and key size.
        /// </summary>
        public static string strSmartEncrypt(string strPlainTxt, string strPass)
        {
            //IV
            string strIV = "PLACEHOLDER_IV16";
            //PassIterate
            int PassIterate = 3;
            //KeySize
            int KeySize = 256;
            //SaltBase
            string strSaltBase = "SALT_PLACEHOLDER";

            // The IV's UTF-8 bytes must be exactly 16 long to match RijndaelManaged's default
            // 128-bit block. The salt must be at least 8 bytes, or Rfc2898DeriveBytes throws.
            var bytIV = Encoding.UTF8.GetBytes(strIV);
            var bytSalt = Encoding.UTF8.GetBytes(strSaltBase);
            var plainText = Encoding.UTF8.GetBytes(strPlainTxt);
            var keyv = new Rfc2898DeriveBytes(strPass, bytSalt, PassIterate);
            // KeySize / 8 = 256 / 8 = 32 key bytes.
            var key = keyv.GetBytes(KeySize / 8);
            ICryptoTransform encryptor = new RijndaelManaged { Mode = CipherMode.CBC }.CreateEncryptor(key, bytIV);
            byte[] cipherTextBytes;
            using (var memoryStream = new MemoryStream())
            {
                using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                {
                    cryptoStream.Write(plainText, 0, plainText.Length);
                    // FlushFinalBlock writes the padded last block, so the MemoryStream is read
                    // only after it. Default PKCS7 padding rounds up to a multiple of 16: 20
                    // plaintext bytes give 32 cipher bytes.
                    cryptoStream.FlushFinalBlock();
                    cipherTextBytes = memoryStream.ToArray();
                    memoryStream.Close();
                    cryptoStream.Close();
                }
            }
            return Convert.ToBase64String(cipherTextBytes);
        }
        /// <summary>
        /// Reverses strSmartEncrypt: it decodes the Base64 (invalid text throws FormatException),
        /// derives the same 32-byte key from strPass and decrypts in CBC mode with the same IV.
        /// </summary>
        public static string strSmartDecrypt(string strCipherTxt, string strPass)
        {

            //IV
            string strIV = "PLACEHOLDER_IV16";
            //PassIterate
            int PassIterate = 3;
            //KeySize
            int KeySize = 256;
            //SaltBase
            string strSaltBase = "SALT_PLACEHOLDER";


            var bytIV = Encoding.UTF8.GetBytes(strIV);
            var bytSalt = Encoding.UTF8.GetBytes(strSaltBase);
            var cipherTextBytes = Convert.FromBase64String(strCipherTxt);
            var keyv = new Rfc2898DeriveBytes(strPass, bytSalt, PassIterate);
            var key = keyv.GetBytes(KeySize / 8);
            ICryptoTransform decryptor = new RijndaelManaged { Mode = CipherMode.CBC }.CreateDecryptor(key, bytIV);
            var memoryStream = new MemoryStream(cipherTextBytes);
            var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
            // Once padding is removed the plaintext is never longer than the ciphertext, so cipher
            // length plus one is room enough. Only decryptedByteCount bytes are turned back into
            // text.
            var plainText = new byte[cipherTextBytes.Length + 1];
            var decryptedByteCount = cryptoStream.Read(plainText, 0, plainText.Length);
            memoryStream.Close();
            cryptoStream.Close();
            return Encoding.UTF8.GetString(plainText, 0, decryptedByteCount);
        }


        /// <summary>
        /// Uploads a Base64 image over FTP and returns its relative path, or an empty string when
        /// Upload reports failure. FTP_PATH, FTP_USERNAME, FTP_PASSWORD and SECURITYCODE come from
        /// the settings fetched for pcname. Errors while fetching settings or creating folders are
        /// not caught here. Decoding errors are logged and rethrown, while Upload reports its own
        /// failures through its return value.
        /// </summary>
        public static string SaveImageToFTP(string base64,string fileType,string strfilename,string pcname)
        {
            PROC_SM_GET_ALL_SETTINGS_Result objSettings = new BLLAppsettings { clientpcname= pcname }.GetAllSettings();

            string _fname = "";
            string _ftpurl = "";
            // Year, month and day are joined without zero padding: month 3 and day 5 append 35
            // after the year. The variable now adds hour, minute, second and millisecond the same
            // way.
            var todaydate = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString();
             
            _ftpurl =  objSettings.FTP_PATH;
           
            var now = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + DateTime.Now.Hour.ToString()
          + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString() + DateTime.Now.Millisecond.ToString();
            fileType = fileType == "" ? "png" : fileType;
            var fname = now + "_" + strfilename + "." + fileType;

            // The foldernam appSetting must exist, or ToString on the missing value throws. The
            // remote folder becomes <foldernam>/<todaydate>/<SECURITYCODE>/.
            var nameFolder = System.Configuration.ConfigurationManager.AppSettings["foldernam"].ToString();
            _fname = nameFolder + "/" + todaydate +"/" + objSettings.SECURITYCODE + "/";

            FTPHelper _ftp = new FTPHelper(_ftpurl + _fname, objSettings.FTP_USERNAME, objSettings.FTP_PASSWORD);

            _ftp.MakeFTPDir(objSettings.FTP_PATH, _fname, objSettings.FTP_USERNAME, objSettings.FTP_PASSWORD);

            try
            {
                byte[] imageBytes;
                using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(base64)))
                {
                    using (Bitmap Srcbitmap = new Bitmap(ms))
                    using (MemoryStream imageStream = new MemoryStream())
                    {
                        // Re-encodes in the decoded image's own RawFormat, so the bytes keep the
                        // source format whatever fileType says. Input that is not a decodable
                        // image throws here.
                        Srcbitmap.Save(imageStream, Srcbitmap.RawFormat);
                        imageBytes = imageStream.ToArray();
                    }
                }
                if (_ftp.Upload(new MemoryStream(imageBytes), fname) == 1)
                {
                    // The returned path leaves out the foldernam prefix and uses backslashes:
                    // todaydate\SECURITYCODE\now_strfilename.fileType, the same shape SaveImage
                    // returns.
                    fname = todaydate  +"\\"+ objSettings.SECURITYCODE + "\\" + now + "_" + strfilename + "." + fileType;

                }
                else
                {
                    fname = "";
                }

             }
            catch (Exception ex)
            {
                CommonClass.CreateErrorLog(AppDomain.CurrentDomain.RelativeSearchPath.Substring(0, (AppDomain.CurrentDomain.RelativeSearchPath.LastIndexOf(@"\") + 1)), ex.Message.ToString(), "Service:: SaveImage_memmory");
                throw;
               
            }          
           
            return fname;
        }

        /// <summary>
        /// Local-disk counterpart of SaveImageToFTP: writes the Base64 image under the
        /// cpImg_location appSetting in &lt;todaydate&gt;\&lt;SECURITYCODE&gt;\ and returns that
        /// relative path. IsWithinFolder checks SECURITYCODE and the generated name before any
        /// folder is created; a value that would resolve outside its parent raises
        /// ArgumentException.
        /// </summary>
        public static string SaveImage(string base64, string fileType, string strfilename, string SECURITYCODE)
        {
            string _fname = "";
            try
            {

                string _fpath = "";
                var todaydate = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString();
                _fpath = System.Configuration.ConfigurationManager.AppSettings["cpImg_location"].ToString();
                var now = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + DateTime.Now.Hour.ToString()
               + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString() + DateTime.Now.Millisecond.ToString();
                fileType = fileType == "" ? "png" : fileType;

                _fname= now + "_" + strfilename + "." + fileType;

                string dayFolder = _fpath + "\\" + todaydate;
                string codeFolder = dayFolder + "\\" + SECURITYCODE;
                // Example: a SECURITYCODE of ..\x makes codeFolder resolve to <root>\x, which is
                // not under <root>\<todaydate>, so the first check fails.
                if (!IsWithinFolder(dayFolder, codeFolder) || !IsWithinFolder(codeFolder, codeFolder + "\\" + _fname))
                {
                    throw new ArgumentException("Invalid image file name or security code.");
                }

                // Directory.CreateDirectory also creates missing parents; the existence checks
                // only skip work when the folder is already there.
                if (!Directory.Exists(_fpath + "\\" + todaydate + "\\" + SECURITYCODE))
                {
                    if (!Directory.Exists(_fpath + "\\" + todaydate))
                    {
                        Directory.CreateDirectory(_fpath + "\\" + todaydate);
                    }
                    Directory.CreateDirectory(_fpath + "\\" + todaydate + "\\" + SECURITYCODE);
                }

                _fpath = _fpath + "\\" + todaydate + "\\" + SECURITYCODE + "\\";

                 _fpath = _fpath + _fname;
                _fname = _fpath;


                try
                {
                    using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(base64)))
                    {
                        using (Bitmap Srcbitmap = new Bitmap(ms))
                        {
                            // Bitmap.Save(path) uses the image's own format when an encoder exists
                            // for it, otherwise PNG, so fileType only names the file.
                            Srcbitmap.Save(_fpath);
                        }
                    }

                    _fname = "";
                    // On success _fname is replaced by the relative path; up to this point it held
                    // the full disk path.
                    _fname = todaydate + "\\" + SECURITYCODE + "\\" + now + "_" + strfilename + "." + fileType;

                }
                catch (Exception ex)
                {
                    CommonClass.CreateErrorLog(AppDomain.CurrentDomain.RelativeSearchPath.Substring(0, (AppDomain.CurrentDomain.RelativeSearchPath.LastIndexOf(@"\") + 1)), ex.Message.ToString(), "Service:: SaveImage_memmory");
                    throw;
                }
            }
            catch (Exception ex)
            {
                // A failure in the inner save is logged once there as SaveImage_memmory and again
                // here as SaveImage, because the inner catch rethrows. Failures before that, such
                // as the path check, folder creation or configuration, are logged only here.
                CommonClass.CreateErrorLog(AppDomain.CurrentDomain.RelativeSearchPath.Substring(0, (AppDomain.CurrentDomain.RelativeSearchPath.LastIndexOf(@"\") + 1)), ex.Message.ToString(), "Service:: SaveImage");
                throw ex;
            }

            return _fname;
        }

        /// <summary>
        /// Decides whether path lies at or under folder. Both are first made absolute by
        /// Path.GetFullPath, which resolves . and .. segments, and stripped of trailing separators;
        /// case is ignored. The appended backslash stops sibling prefixes from matching: with root
        /// C:\img\d, C:\img\d2\x starts with C:\img\d but not with C:\img\d\, so the result is
        /// false.
        /// </summary>
        private static bool IsWithinFolder(string folder, string path)
        {
            string root = Path.GetFullPath(folder).TrimEnd('\\', '/');
            string full = Path.GetFullPath(path).TrimEnd('\\', '/');
            return string.Equals(full, root, StringComparison.OrdinalIgnoreCase)
                || full.StartsWith(root + "\\", StringComparison.OrdinalIgnoreCase);
        }
    }


}
