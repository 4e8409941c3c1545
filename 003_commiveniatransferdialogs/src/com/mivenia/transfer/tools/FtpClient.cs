using System;

namespace com.mivenia.transfer.tools
{
    /// <summary>
    /// FTP client of the transfer program's FTP tab. Placeholder until the FTP transfer is done
    /// (next issue): it keeps the connection settings and refuses to connect.
    /// </summary>
    public class FtpClient
    {
        public event RemoteFileSystemConnectionResetEvent ConnectionReset;

        public string Server { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public int Timeout { get; set; }
        public int Port { get; set; }
        public bool IsConnected { get; private set; }

        public bool Login()
        {
            throw new RemoteFilesystemException("FTP-Verbindungen sind in dieser Version noch nicht verfügbar.");
        }

        public void Close()
        {
            IsConnected = false;
        }

        public void ChangeDir(string dirName) { Login(); }
        public string[] GetFileList() { Login(); return new string[0]; }
        public string[] GetDirectories() { Login(); return new string[0]; }
        public long GetFileSize(string fileName) { Login(); return 0; }
        public void Upload(string localPath) { Login(); }
        public void DeleteFile(string fileName) { Login(); }
        public void CreateDirectory(string dirName) { Login(); }
        public void RemoveDir(string dirName) { Login(); }
    }
}
