/*
 * Runs FTP operations against one server: listing, size lookup, upload, delete and folder
 * create/remove. The current folder is kept only as a string in this object, and every operation
 * builds a fresh passive, binary request without keep-alive from Server, Port, Username, Password
 * and Timeout. Login sends a PWD request as a probe; ChangeDir only edits the stored path and
 * never contacts the server. All requests go through Request, which raises ConnectionReset and
 * clears IsConnected on transport failures before throwing; List parses both Unix and DOS listing
 * lines into name/size pairs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using com.mivenia.framework.common.logging;

namespace com.mivenia.transfer.tools
{
    /// <summary>
    /// FTP client of the transfer program's FTP tab (FtpWebRequest, passive, binary). Keeps the
    /// current folder; every call is a request of its own. A server that cannot be reached and Close
    /// raise ConnectionReset; every failure is thrown as RemoteFilesystemException.
    /// </summary>
    public class FtpClient
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(FtpClient));

        private string _currentDirectory = "/";

        public event RemoteFileSystemConnectionResetEvent ConnectionReset;

        public string Server { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public int Timeout { get; set; }
        public int Port { get; set; }
        public bool IsConnected { get; private set; }

        public bool Login()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Login always starts again from the root, so a folder kept from an earlier
                // session is dropped.
                _currentDirectory = "/";
                Request("", WebRequestMethods.Ftp.PrintWorkingDirectory, null);
                // Only reached when the PWD request returned; any failure has already left through
                // Request's exception.
                IsConnected = true;
                return true;
            }
        }

        public void Close()
        {
            IsConnected = false;
            _currentDirectory = "/";
            // Close raises the same event as a transport failure, so listeners handle both the
            // same way.
            if (ConnectionReset != null) ConnectionReset();
        }

        /// <summary>
        /// Changes to an absolute folder ("/a/b"), one up (".."), or a sub-folder of the current one.
        /// </summary>
        public void ChangeDir(string dirName)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (dirName == "..")
                {
                    // For "..", a trailing slash is trimmed and everything after the last
                    // remaining slash is cut: "/a/b/" gives "/a/b", then "/a/"; at the root, "/"
                    // gives "", LastIndexOf returns -1 and Substring(0, 0) yields "", which the
                    // next step turns back into "/".
                    string parent = _currentDirectory.TrimEnd('/');
                    _currentDirectory = parent.Substring(0, parent.LastIndexOf('/') + 1);
                }
                else
                {
                    // A relative name is appended to the current folder: "c" under "/a/" becomes
                    // "/a/c", then "/a/c/".
                    _currentDirectory = dirName.StartsWith("/") ? dirName : PathOf(dirName);
                }
                if (!_currentDirectory.EndsWith("/")) _currentDirectory += "/";
            }
        }

        public string[] GetFileList()
        {
            // Each of these calls sends its own LIST request; folders are the entries carrying -1.
            return List().Where(e => e.Value >= 0).Select(e => e.Key).ToArray();
        }

        public string[] GetDirectories()
        {
            return List().Where(e => e.Value < 0).Select(e => e.Key).ToArray();
        }

        /// <summary>
        /// Size from the folder's listing: servers refuse SIZE in the ASCII mode that Mono's
        /// FtpWebRequest leaves it in.
        /// </summary>
        public long GetFileSize(string fileName)
        {
            // Only files can match, so a folder with that name is reported as not found; the first
            // matching entry wins.
            foreach (var entry in List().Where(e => e.Key == fileName && e.Value >= 0)) return entry.Value;
            throw new RemoteFilesystemException("Datei nicht gefunden: " + fileName);
        }

        public void Upload(string localPath)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The remote name is the local file name without its folder, placed in the current
                // folder; the response is closed at once, since nothing is read from it.
                Request(PathOf(Path.GetFileName(localPath)), WebRequestMethods.Ftp.UploadFile, localPath).Close();
            }
        }

        public void DeleteFile(string fileName)
        {
            Request(PathOf(fileName), WebRequestMethods.Ftp.DeleteFile, null).Close();
        }

        public void CreateDirectory(string dirName)
        {
            Request(PathOf(dirName), WebRequestMethods.Ftp.MakeDirectory, null).Close();
        }

        public void RemoveDir(string dirName)
        {
            Request(PathOf(dirName), WebRequestMethods.Ftp.RemoveDirectory, null).Close();
        }

        private string PathOf(string name)
        {
            // Trimming first avoids a double slash: "/" plus "x" gives "/x", and "/a/" plus "x"
            // gives "/a/x".
            return _currentDirectory.TrimEnd('/') + "/" + name;
        }

        /// <summary>
        /// Names of the current folder, each with its size or -1 for a folder (Unix or DOS listing).
        /// </summary>
        private IEnumerable<KeyValuePair<string, long>> List()
        {
            var entries = new List<KeyValuePair<string, long>>();
            using (var response = Request(_currentDirectory, WebRequestMethods.Ftp.ListDirectoryDetails, null))
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // A DOS line (starting with a digit) is split into at most 4 parts: date,
                    // time, "<DIR>" or size, and name. A Unix line is split into at most 9 parts:
                    // permissions, links, owner, group, size, three date/time fields, and name.
                    // The limit keeps spaces inside the name as part of its last element.
                    string[] parts = line.Split(new[] { ' ' }, char.IsDigit(line.FirstOrDefault()) ? 4 : 9, StringSplitOptions.RemoveEmptyEntries);
                    // This skips empty lines and short header lines such as "total 12" before
                    // line[0] is read.
                    if (parts.Length < 4) continue;
                    string name = parts[parts.Length - 1];
                    bool folder = char.IsDigit(line[0]) ? parts[2] == "<DIR>" : line[0] == 'd';
                    long size;
                    // A size that does not parse leaves 0, so such entries are listed as empty
                    // files rather than dropped.
                    long.TryParse(parts[char.IsDigit(line[0]) ? 2 : 4], out size);
                    if (name != "." && name != "..") entries.Add(new KeyValuePair<string, long>(name, folder ? -1 : size));
                }
            }
            return entries;
        }

        private FtpWebResponse Request(string path, string method, string uploadFile)
        {
            string host = (Server ?? "").Trim().Replace("ftp://", "").TrimEnd('/');
            var request = (FtpWebRequest) WebRequest.Create(new UriBuilder("ftp", host, Port > 0 ? Port : 21, path).Uri);
            request.Method = method;
            request.Credentials = new NetworkCredential(Username, Password);
            request.UseBinary = true;
            request.UsePassive = true;
            request.KeepAlive = false;
            // Timeout is in seconds and applies to both connect and read/write: 30 becomes 30000
            // ms. Zero or less keeps the framework default.
            if (Timeout > 0) request.Timeout = request.ReadWriteTimeout = Timeout * 1000;
            try
            {
                if (uploadFile != null)
                {
                    // The file is sent before GetResponse, because the FTP command only completes
                    // once the request stream is closed.
                    using (var source = File.OpenRead(uploadFile))
                    using (var target = request.GetRequestStream())
                    {
                        source.CopyTo(target);
                    }
                }
                return (FtpWebResponse) request.GetResponse();
            }
            catch (WebException e)
            {
                Logger.Error("FTP " + method + " " + path + ": " + e.Message);
                // A protocol error means the server replied with a failure code, so the connection
                // state is kept; anything else (unreachable host, timeout) marks this client as
                // disconnected.
                if (e.Status != WebExceptionStatus.ProtocolError)
                {
                    IsConnected = false;
                    if (ConnectionReset != null) ConnectionReset();
                }
                // Mono hands a response without a status line also when the server was not reached.
                var response = e.Response as FtpWebResponse;
                // The server's trimmed status text is preferred over the generic exception
                // message.
                throw new RemoteFilesystemException(response != null && response.StatusDescription != null ? response.StatusDescription.Trim() : e.Message);
            }
        }
    }
}
