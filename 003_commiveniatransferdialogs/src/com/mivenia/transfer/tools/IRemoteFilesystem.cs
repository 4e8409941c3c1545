using System;

namespace com.mivenia.transfer.tools
{
    public delegate void RemoteFileSystemConnectionResetEvent();

    /// <summary>
    /// Failure of a remote file system (FTP server, cloud or social media).
    /// </summary>
    public class RemoteFilesystemException : Exception
    {
        public RemoteFilesystemException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// A remote file system that pictures are passed on to: an FTP server, a cloud or a social media provider.
    /// </summary>
    public interface IRemoteFilesystem
    {
        event RemoteFileSystemConnectionResetEvent ConnectionReset;

        bool Login();
        void Close();
        void ClearConnectionCache();

        string UserId { get; set; }
        string Username { get; set; }
        string Password { get; set; }
        string Server { get; set; }
        string Blog { get; set; }
        string AccessToken { get; set; }
        string AccessTokenSecret { get; set; }
        string AuthenticationCode { set; }
        int Timeout { get; set; }
        int Port { get; set; }
        bool BinaryMode { get; set; }
        bool UseMock { get; set; }
        bool IsConnected { get; }
        bool IsAuthorized { get; }
        bool ProvidesAuthenticationCode { get; }

        bool RequestAuthenticationCode(out string url);
        bool SetAuthenticationCode();
        string[] GetFileList();
        string[] GetDirectories();
        long GetFileSize(string fileName);
        void ChangeDir(string newDirName);
        void Upload(string fileName);
        void Post(string fileName, string comment);
        void DeleteFile(string fileName);
        void CreateDirectory(string dirName);
        void RemoveDir(string dirName);
    }
}
