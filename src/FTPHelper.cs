/*
 * Wraps FtpWebRequest for uploading a file and for creating remote folders. The constructor stores
 * a base address and credentials that only Upload uses; Upload puts the file at Address/fileName.
 * MakeFTPDir and CreateFTPDirectory take their own address and credentials and create a path one
 * segment at a time. They ignore per-segment failures, since creating a folder that already exists
 * also fails.
 */
using System;
using System.Net;
using System.IO;

internal class FTPHelper
{
    public FTPHelper(string address, string login, string password)
    {
        Address = address;
        Login = login;
        Password = password;
    }

    /// <summary>
    /// Uploads stream.Length bytes read from the stream's current position as binary. Returns 1 on
    /// success, or logs the exception and returns -1 on any failure. The stream is closed here, so
    /// the caller cannot reuse it.
    /// </summary>
    public int Upload(MemoryStream stream,string fileName)
    {
        try
        {
            FtpWebRequest request = (FtpWebRequest)FtpWebRequest.Create(Address + "/" + fileName);
            request.Method = WebRequestMethods.Ftp.UploadFile;
            request.Credentials =new NetworkCredential(Login, Password);
            request.UseBinary = true;

            byte[] fileContents = new byte[stream.Length];
            stream.Read(fileContents, 0, fileContents.Length);
            stream.Close();

            using (Stream requestStream = request.GetRequestStream())
                requestStream.Write(fileContents, 0, fileContents.Length);
            // GetResponse completes the transfer; a server rejection surfaces here as a
            // WebException and so returns -1.
            using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                Console.WriteLine("Upload File Complete, status {0}", response.StatusDescription);

            return 1;
        }
        catch (Exception ex)
        {
            apiSmartLanvetia.CommonClass.CreateErrorLog(AppDomain.CurrentDomain.RelativeSearchPath.Substring(0, (AppDomain.CurrentDomain.RelativeSearchPath.LastIndexOf(@"\") + 1)), ex.Message.ToString(), "Service::FTPHelper Upload");
            return -1;
        }
    }

    public string Address
    {
        get; set;
    }

    public string Login
    {
        get; set;

    }

    public string Password
    {
        get; set;
    }
    public void MakeFTPDir(string ftpAddress, string pathToCreate, string login, string password)
    {
        string[] subDirs = pathToCreate.Split('/'); // this will return string array of all sub dirctory
        string currentDir = string.Format("ftp://{0}", ftpAddress);

        // check every sub directory, create if it does not exist
        foreach (string subDir in subDirs)
        {
            try
            {
                currentDir = currentDir + "/" + subDir;
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(currentDir);
                request.Method = WebRequestMethods.Ftp.MakeDirectory;
                request.UseBinary = true;
                request.Credentials = new NetworkCredential(login, password);
                FtpWebResponse response = (FtpWebResponse)request.GetResponse();
                Stream responseStream = response.GetResponseStream();
                responseStream.Close();
                response.Close();
            }
            catch (Exception) // directory already exist I know that is weak but there is no way to check if a folder exist on ftp...
            {

            }
        }

    }

    /// <summary>
    /// Backslash-separated variant: it skips empty segments and joins the rest with // onto
    /// FTPAddress. FTPAddress must already carry its scheme, because it is parsed with new Uri. Any
    /// error response is closed. Per-segment errors are swallowed; false comes only from errors
    /// outside that loop body, such as a null directory.
    /// </summary>
    public bool CreateFTPDirectory(string FTPAddress,string directory, string username, string password)
    {
        try
        {
            string[] subDirs = directory.Split(new string[] { @"\" }, StringSplitOptions.None);

            var ftpAddress = FTPAddress;

            for (int i = 0; i < subDirs.Length; i++)
            {
                if (!String.IsNullOrEmpty(subDirs[i]))
                    try
                    {
                        ftpAddress = ftpAddress + "//" + subDirs[i];
                        FtpWebRequest request = (FtpWebRequest)FtpWebRequest.Create(new Uri(ftpAddress));
                        request.Method = WebRequestMethods.Ftp.MakeDirectory;
                        request.Credentials = new NetworkCredential(username, password);
                        request.UsePassive = true;
                        request.UseBinary = true;
                        request.KeepAlive = false;

                        FtpWebResponse response = (FtpWebResponse)request.GetResponse();

                        Stream ftpStream = response.GetResponseStream();
                        ftpStream.Close();
                        response.Close();

                    }
                    catch (WebException ex)
                    {
                        FtpWebResponse response = (FtpWebResponse)ex.Response;
                        if (response != null)
                        {

                            response.Close();
                        }
                    }
                    catch (Exception) // directory already exist I know that is weak but there is no way to check if a folder exist on ftp...
                    {

                    }
            }
        }
        catch (Exception)
        {

            return false;
        }
        return true;
    }


}
