/*
 * Holds one row of application settings as typed properties, with Nullable types where the row may
 * hold null. SaveImageToFTP reads FTP_PATH, FTP_USERNAME, FTP_PASSWORD and SECURITYCODE to build
 * the upload path and credentials. The class is partial, so other declarations can add members.
 */
namespace apiSmartLanvetia.Models.EF
{
    using System;
    
    public partial class PROC_SM_GET_ALL_SETTINGS_Result
    {
        public string FTP_SERVERNAME { get; set; }
        public string FTP_SERVERIP { get; set; }
        /// <summary>
        /// Passed as a credential both to the FTPHelper constructor and to MakeFTPDir, together
        /// with FTP_PASSWORD.
        /// </summary>
        public string FTP_USERNAME { get; set; }
        public string FTP_PASSWORD { get; set; }
        public string FTP_PATH { get; set; }
        /// <summary>
        /// Becomes a folder segment both in the remote folder path and in the relative path that
        /// SaveImageToFTP returns.
        /// </summary>
        public string SECURITYCODE { get; set; }
        public Nullable<int> CAPTURE_INTERVAL { get; set; }
        public Nullable<bool> IS_AUDIO_RECORDING { get; set; }
        public string AUDIO_DEV_NAME { get; set; }
        public Nullable<bool> IS_VIDEO_RECORDING { get; set; }
        public string VIDEO_DEV_NAME { get; set; }
        public Nullable<bool> CAPTURE_WHILE_ONLY_SERVING { get; set; }
        public string FILE_TRANSFER_INTERVAL { get; set; }
        public Nullable<int> MAXIMUM_VIDEO_LENGTH { get; set; }
        public Nullable<int> VIDEO_RECORD_INTERVAL { get; set; }
        public string CLIENT_NAME { get; set; }
        public Nullable<bool> IS_CRCAPTURE { get; set; }
        public Nullable<int> CR_WAIT_INTERVAL { get; set; }
        public string CR_CONVERT_STRING { get; set; }
        public string CR_CONVERT_FORMAT { get; set; }
        public Nullable<int> CR_HEIGHT { get; set; }
        public Nullable<bool> DELETE_AVI { get; set; }
        public Nullable<bool> IS_SRCAPTURE { get; set; }
        public Nullable<int> SR_INTERVAL { get; set; }
        public Nullable<bool> DELETE_JPG { get; set; }
        public Nullable<int> CR_WIDTH { get; set; }
        public string SAVEVIDEOFOLDERPATH { get; set; }
        public Nullable<int> VIDEOCODEC { get; set; }
        public Nullable<int> FRAMERATE { get; set; }
        public Nullable<int> BITRATE { get; set; }
        public Nullable<int> SRWIDTH { get; set; }
        public Nullable<int> SRHEIGHT { get; set; }
        public Nullable<bool> CAPTURECURSOR { get; set; }
        public string SAVEIMAGEFOLDERPATH { get; set; }
        public Nullable<int> UPLOADTYPE { get; set; }
        public Nullable<int> RUNINTVINMIN { get; set; }
        public Nullable<int> RUNINTVINHOUR { get; set; }
        public string FTPFOLDERPATH { get; set; }
        public Nullable<int> FTPRETRYATTEMPTS { get; set; }
        public string VC { get; set; }
        public string AC { get; set; }
        public Nullable<bool> ISLOWLATENCYENABLED { get; set; }
        public Nullable<bool> ISMP4FASTSTARTENABLED { get; set; }
        public Nullable<int> C_BITRATE { get; set; }
        public Nullable<int> C_FRAMERATE { get; set; }
        public Nullable<bool> ISMOUSEPOINTERENABLED { get; set; }
        public Nullable<int> ENCODERPROFILE { get; set; }
        public Nullable<int> BITRATEMODE { get; set; }
        public Nullable<bool> SAVEASVIDEO { get; set; }
        public string CLIENT_PC_SERVICE_IP { get; set; }
        public string SERVICE_PORT { get; set; }
        public string MINIMUMSPACEINBYTES { get; set; }
        public Nullable<int> FTP_SERVICE_INTERVAL { get; set; }
        public string FFMPEGAGS { get; set; }
        public Nullable<int> IS_FTP { get; set; }
        public string REMOTEPATH { get; set; }
        /// <summary>
        /// The int and double properties in this last group are plain value types, unlike the
        /// Nullable ones above, so they always hold a value, zero by default.
        /// </summary>
        public int UPDATEON { get; set; }
        public int LOOKUPINTERVAL { get; set; }
        public int SRImgQuality { get; set; }
        public int SERVICE_STATUS { get; set; }
        public string SERVICE_UPDATE_STRING { get; set; }
        public string UPLOADLOG { get; set; }
        public double DELETE_FROM { get; set; }
        public int FTP_UNIQUE_ID { get; set; }
    }
}
