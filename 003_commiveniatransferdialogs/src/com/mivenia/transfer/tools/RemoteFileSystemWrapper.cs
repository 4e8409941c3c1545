/*
 * Runs remote storage and posting operations by starting an external command-line tool, found next
 * to the executing assembly, once for each request and reading what it prints. Public operations
 * such as listing, upload, posting, deletion and authorization pass to private Do* methods. Each
 * of these builds a switch string of provider, client credentials, user and one operation, runs it
 * through ReadToolResults, and treats output that begins with ERROR as a failure that is logged
 * and usually resets the connection. Credentials, provider, user id and the current remote
 * directory live in fields. ChangeDir must set the directory before any path-based call, and
 * changing provider, user or credentials raises ConnectionReset, so Login or authentication has to
 * run again. Authorization runs as RequestAuthenticationCode to get a URL, then assigning
 * AuthenticationCode.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using com.mivenia.framework.common.logging;

namespace com.mivenia.transfer.tools
{
    /// <summary>
    /// Each operation starts one tool process and waits for it to exit, so every call blocks the
    /// calling thread for the tool's whole run.
    /// </summary>
    public class RemoteFileSystemWrapper : IRemoteFilesystem
    {
        /// <summary>
        /// Executable names that ToolPath joins with the assembly directory; UseMock selects the
        /// second one.
        /// </summary>
        private const string ToolName = "CloudCom.exe";
        private const string ToolMockName = "CloudComMock.exe";

        /// <summary>
        /// Switches understood by the external tool. Most commands begin with provider, client id,
        /// client secret and user, then add one operation switch. ArgSetAuthenticationCode also
        /// serves, minus its leading dash, as the capability name that ProvidesAuthenticationCode
        /// asks about.
        /// </summary>
        private const string ArgProvider = "-Provider";
        private const string ArgClientID = "-ClientId";
        private const string ArgClientSecret = "-ClientSecret";
        private const string ArgUser = "-User";
        private const string ArgUrl = "-Url";
        private const string ArgIsAuthorized = "-IsAuthorized";
        private const string ArgRequestAuthenticationCode = "-RequestAuthenticationCode";
        private const string ArgSetAuthenticationCode = "-SetAuthenticationCode";
        private const string ArgProvides = "-Provides";
        private const string ArgList = "-List";
        private const string ArgDelete = "-Delete";
        private const string ArgFolders = "-Folders";
        private const string ArgUpload = "-Upload";
        private const string ArgTarget = "-Target";
        private const string ArgMakeDir = "-MakeDir";
        private const string ArgFileSize = "-FileSize";
        private const string ArgPost = "-Post";
        private const string ArgMessage = "-Message";
        private const string ArgAccessToken = "-AccessToken";
        private const string ArgAccessTokenSecret = "-AccessSecret";
        private const string ArgBlog = "-Blog";
        private const string ArgResetConnection = "-ResetConnection";

        private static readonly ILog Logger = LogManager.GetLogger(typeof(RemoteFileSystemWrapper));

        /// <summary>
        /// Written by the stderr and stdout reader threads in ReadToolResults and read only after
        /// both threads are joined; every tool run overwrites the previous values.
        /// </summary>
        private string _stdOut;
        private string _stdErr;
        /// <summary>
        /// Replaced on every ReadToolResults call. The reader threads reach the running process
        /// only through _activeProcess, so it must be assigned before they start.
        /// </summary>
        private ProcessStartInfo _processStartInfo;

        private Process _activeProcess;

        /// <summary>
        /// Client credentials, exposed publicly as Username and Password. _clientSecret,
        /// _accessToken and _accessTokenSecret are also the exact values MaskSecrets hides in
        /// logged argument strings.
        /// </summary>
        private string _clientID;
        private string _clientSecret;
        private string _accessToken;
        private string _blog;
        private string _accessTokenSecret;

        /// <summary>
        /// Set to true by Login or by a successful AuthenticationCode assignment. Cleared by
        /// OnConnectionReset, which runs after tool errors and when the provider, user,
        /// credentials, blog or port change.
        /// </summary>
        private bool _isConnected;
        private bool _binaryMode;
        private string _server;
        private int _timeOut;
        private int _port;

        /// <summary>
        /// Current remote directory as set by ChangeDir; both fields stay null until the first
        /// call. Outside mock mode _currentDirectory is wrapped in quotes and inserted raw after
        /// -List and -Target. The slash-terminated form carries only a leading quote plus a
        /// trailing separator when it is non-empty, and RemotePath trims that quote before joining
        /// a name.
        /// </summary>
        private string _currentDirectory;
        private string _currentDirectoryWithSlashTerminated;
        private bool _useMock;
        private string _userId;
        /// <summary>
        /// Stored by the AuthenticationCode setter and sent by DoSetAuthenticationCode. It is
        /// emptied when a new code is requested and when the authorization check returns an error.
        /// </summary>
        private string _authentictaionCode;

        /// <summary>
        /// Backing accessor for the public Username property; the tool receives this value after
        /// -ClientId.
        /// </summary>
        private string ClientID
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _clientID;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    _clientID = value;
                }
            }
        }

        private string ClientSecret
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _clientSecret;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    _clientSecret = value;
                }
            }
        }

        public string AccessToken
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _accessToken;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    _accessToken = value;
                }
            }
        }

        public string AccessTokenSecret
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _accessTokenSecret;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    _accessTokenSecret = value;
                }
            }
        }

        /// <summary>
        /// Makes ToolPath pick the mock executable. It also makes ChangeDir keep backslash
        /// separators, skip the '..' handling and leave _currentDirectory unquoted. Changing it
        /// does not raise ConnectionReset.
        /// </summary>
        public bool UseMock
        {
            get { return _useMock; }
            set { _useMock = value; }
        }

        /// <summary>
        /// Runs -FileSize on the name joined to the current directory and parses the trimmed output
        /// as a long. It returns 0 for an empty name and for any output long.TryParse rejects,
        /// including an ERROR result or a number followed by stderr text. For example, the output
        /// 1048576 yields 1048576.
        /// </summary>
        private long DoGetFileSize(string fileName)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Like every Do* method here, ToolPath is read before the input checks, so a
                // missing tool executable throws even when the name is empty.
                string cmd = ToolPath;
                if (string.IsNullOrEmpty(fileName))
                {
                    Logger.Error("GetFileSize File name empty");
                    return 0;
                }
                var arguments = "";
                arguments += ArgProvider + " " + QuoteArgument(Server) + " ";
                arguments += ArgClientID + " " + QuoteArgument(ClientID) + " ";
                arguments += ArgClientSecret + " " + QuoteArgument(ClientSecret) + " ";
                arguments += ArgUser + " " + QuoteArgument(_userId) + " ";
                // RemotePath already quotes the full remote path, so it is appended without
                // QuoteArgument.
                arguments += ArgFileSize + " " + RemotePath(fileName);

                string results = ReadToolResults(cmd, arguments);
                // An error resets the connection, but the same text still goes to the parser
                // below, where it fails and yields 0.
                if (results.StartsWith("ERROR"))
                {
                    Logger.Error("Remote Filesystem GetFileSize file " + _currentDirectoryWithSlashTerminated + fileName + "\" Error: " + results);
                    OnConnectionReset();
                }
                else
                {
                    Logger.Info("Remote Filesystem GetFileSize file " + _currentDirectoryWithSlashTerminated + fileName + "\" OK: " + results);
                }
                long size;
                if (!long.TryParse(results, out size))
                {
                    Logger.Error("could not parse  " + results + " as long value");
                    size = 0;
                }
                return size;
            }
        }

        /// <summary>
        /// Uploads a local file into the current remote directory. An empty or missing local file
        /// is only logged and no process starts, so the caller gets neither an exception nor a
        /// result to check.
        /// </summary>
        private void DoUploadFile(string fileName)
        {
            using (LogManager.GetTracer(Logger))
            {
                string cmd = ToolPath;
                if (string.IsNullOrEmpty(fileName))
                {
                    Logger.Error("Upload File name empty");
                    return;
                }
                if (!File.Exists(fileName))
                {
                    Logger.Error("Upload File: " + fileName + " does not exist");
                    return;
                }
                var arguments = "";
                arguments += ArgProvider + " " + QuoteArgument(Server) + " ";
                arguments += ArgClientID + " " + QuoteArgument(ClientID) + " ";
                arguments += ArgClientSecret + " " + QuoteArgument(ClientSecret) + " ";
                arguments += ArgUser + " " + QuoteArgument(_userId) + " ";
                arguments += ArgUpload + " " + QuoteArgument(fileName) + " ";
                // Outside mock mode _currentDirectory already carries its own quotes, so it is
                // appended raw. Before any ChangeDir it is null, and the switch is followed by
                // nothing.
                arguments += ArgTarget + " " + _currentDirectory;

                string result = ReadToolResults(cmd, arguments);
                if (result.StartsWith("ERROR"))
                {
                    Logger.Error("Remote Filesystem Upload file " + fileName + " Error: " + result);
                    OnConnectionReset();
                }
                else
                {
                    Logger.Info("Remote Filesystem Upload file " + fileName + " OK: " + result);
                }
            }
        }

        /// <summary>
        /// Posts a local file with a message. For the Twitter provider the access token pair
        /// replaces -User, and for Tumblr -Blog is added. An empty comment only logs a warning;
        /// QuoteArgument returns it unchanged, so -Message is followed by nothing.
        /// </summary>
        private void DoPostFile(string fileName, string comment)
        {
            using (LogManager.GetTracer(Logger))
            {
                string cmd = ToolPath;
                if (string.IsNullOrEmpty(fileName))
                {
                    Logger.Error("Post File name empty");
                    return;
                }
                if (string.IsNullOrEmpty(comment))
                {
                    Logger.Warn("Post with Comment empty");
                }
                if (!File.Exists(fileName))
                {
                    Logger.Error("Post File: " + fileName + " does not exist");
                    return;
                }
                var arguments = "";
                arguments += ArgProvider + " " + QuoteArgument(Server) + " ";
                arguments += ArgClientID + " " + QuoteArgument(ClientID) + " ";
                arguments += ArgClientSecret + " " + QuoteArgument(ClientSecret) + " ";
                if (Server == "Twitter")
                {
                    arguments += ArgAccessToken + " " + QuoteArgument(_accessToken) + " ";
                    arguments += ArgAccessTokenSecret + " " + QuoteArgument(_accessTokenSecret) + " ";
                }
                else
                {
                    arguments += ArgUser + " " + QuoteArgument(_userId) + " ";
                }
                arguments += ArgPost + " " + QuoteArgument(fileName) + " ";
                arguments += ArgMessage + " " + QuoteArgument(comment) + " ";
                if (Server == "Tumblr")
                {
                    arguments += ArgBlog + " " + QuoteArgument(Blog) + " ";
                }

                string result = ReadToolResults(cmd, arguments);
                if (result.StartsWith("ERROR"))
                {
                    Logger.Error("Remote Filesystem Post file " + fileName + " with comment: " + comment + " Error: " + result);
                    OnConnectionReset();
                }
                else
                {
                    Logger.Info("Remote Filesystem Post file " + fileName + " with comment: " + comment + " OK: " + result);
                }
            }
        }

        /// <summary>
        /// Asks the tool whether the user is authorized. Only the exact trimmed output YES counts,
        /// so yes or extra lines give false. An ERROR result also empties the stored authentication
        /// code and resets the connection.
        /// </summary>
        private bool DoGetIsAuthorized()
        {
            using (LogManager.GetTracer(Logger))
            {
                string cmd = ToolPath;
                // Without a user id no process starts and false comes back, which makes Login fail
                // for every provider other than Twitter.
                if (String.IsNullOrEmpty(_userId))
                {
                    Logger.Warn("Remote Filesystem IsAuthorized failed, no user id given ");
                    return false;
                }
                var arguments = "";
                arguments += ArgProvider + " " + QuoteArgument(Server) + " ";
                arguments += ArgClientID + " " + QuoteArgument(ClientID) + " ";
                arguments += ArgClientSecret + " " + QuoteArgument(ClientSecret) + " ";
                arguments += ArgUser + " " + QuoteArgument(_userId) + " ";
                arguments += ArgIsAuthorized;

                string result = ReadToolResults(cmd, arguments);
                if (result.StartsWith("ERROR"))
                {
                    Logger.Error("Remote Filesystem IsAuthorized " + _userId + " Error: " + result);
                    _authentictaionCode = "";
                    OnConnectionReset();
                }
                else
                {
                    Logger.Info("Remote Filesystem IsAuthorized " + _userId + "  Returns: " + result);
                }
                return (result == "YES");
            }
        }

        /// <summary>
        /// Asks the tool whether the provider offers the named capability; the name is passed
        /// unquoted. An ERROR result is only logged here and does not reset the connection. It
        /// gives false simply because it is not YES.
        /// </summary>
        private bool DoGetProvides(string commandOption)
        {
            using (LogManager.GetTracer(Logger))
            {
                string cmd = ToolPath;
                if (String.IsNullOrEmpty(_userId))
                {
                    Logger.Warn("Remote Filesystem Provides failed, no user id given ");
                    return false;
                }
                var arguments = "";
                arguments += ArgProvider + " " + QuoteArgument(Server) + " ";
                arguments += ArgClientID + " " + QuoteArgument(ClientID) + " ";
                arguments += ArgClientSecret + " " + QuoteArgument(ClientSecret) + " ";
                arguments += ArgUser + " " + QuoteArgument(_userId) + " ";
                arguments += ArgProvides + " " + commandOption;

                string result = ReadToolResults(cmd, arguments);
                if (result.StartsWith("ERROR"))
                {
                    Logger.Error("Remote Filesystem Provides " + _userId + " Error: " + result);
                }
                else
                {
                    Logger.Info("Remote Filesystem Provides " + _userId + "  Returns: " + result);
                }
                return (result == "YES");
            }
        }

        /// <summary>
        /// Starts the authorization flow and returns the tool's trimmed output through url. The
        /// tool runs twice: once inside ProvidesAuthenticationCode to decide whether -Url is added,
        /// then for the request itself.
        /// </summary>
        private bool DoRequestAuthenticationCode(out string url)
        {
            using (LogManager.GetTracer(Logger))
            {
                string cmd = ToolPath;
                // An out parameter must be set on every return path, including the early false
                // returns below.
                url = "";
                if (String.IsNullOrEmpty(_userId))
                {
                    Logger.Warn("Remote Filesystem DoRequestAuthenticationCode failed, no user id given ");
                    return false;
                }
                if (String.IsNullOrEmpty(ClientID))
                {
                    Logger.Warn("Remote Filesystem DoRequestAuthenticationCode failed, no ClientID given ");
                    return false;
                }
                var arguments = "";
                arguments += ArgProvider + " " + QuoteArgument(Server) + " ";
                arguments += ArgClientID + " " + QuoteArgument(ClientID) + " ";
                arguments += ArgClientSecret + " " + QuoteArgument(ClientSecret) + " ";
                arguments += ArgUser + " " + QuoteArgument(_userId) + " ";
                arguments += ArgRequestAuthenticationCode + " ";
                if (ProvidesAuthenticationCode)
                {
                    arguments += ArgUrl;
                }

                string result = ReadToolResults(cmd, arguments);
                bool returnVal = false;
                // Any earlier code is dropped before the outcome is known. After a request, a
                // fresh code must be stored through AuthenticationCode before
                // SetAuthenticationCode can succeed.
                _authentictaionCode = "";
                if (result.StartsWith("ERROR"))
                {
                    Logger.Error("Remote Filesystem RequestAuthenticationCode " + _userId + " Error: " + result);
                    OnConnectionReset();
                }
                else
                {
                    Logger.Info("Remote Filesystem RequestAuthenticationCode " + _userId + "  Returns: " + result);
                    url = result;
                    returnVal = true;
                }
                return returnVal;
            }
        }

        /// <summary>
        /// Sends the stored authentication code to the tool. User id, client id, client secret and
        /// code must all be non-empty, otherwise false comes back and no process starts. Any output
        /// that does not begin with ERROR counts as success.
        /// </summary>
        private bool DoSetAuthenticationCode()
        {
            using (LogManager.GetTracer(Logger))
            {
                string cmd = ToolPath;
                if (string.IsNullOrEmpty(_userId))
                {
                    Logger.Warn("Remote Filesystem DoSetAuthenticationCode failed, no user id given ");
                    return false;
                }
                if (string.IsNullOrEmpty(ClientID))
                {
                    Logger.Warn("Remote Filesystem DoSetAuthenticationCode failed, no ClientID given ");
                    return false;
                }
                if (string.IsNullOrEmpty(ClientSecret))
                {
                    Logger.Warn("Remote Filesystem DoSetAuthenticationCode failed, no ClientSecret given ");
                    return false;
                }
                if (string.IsNullOrEmpty(_authentictaionCode))
                {
                    Logger.Warn("Remote Filesystem DoSetAuthenticationCode failed, no authentictaionCode given ");
                    return false;
                }

                var arguments = "";
                arguments += ArgProvider + " " + QuoteArgument(Server) + " ";
                arguments += ArgClientID + " " + QuoteArgument(ClientID) + " ";
                arguments += ArgClientSecret + " " + QuoteArgument(ClientSecret) + " ";
                arguments += ArgUser + " " + QuoteArgument(_userId) + " ";
                arguments += ArgSetAuthenticationCode + " " + QuoteArgument(_authentictaionCode);

                string result = ReadToolResults(cmd, arguments);
                bool returnVal = false;
                if (result.StartsWith("ERROR"))
                {
                    Logger.Error("Remote Filesystem DoSetAuthenticationCode " + _authentictaionCode + " Error: " + result);
                    OnConnectionReset();
                }
                else
                {
                    Logger.Info("Remote Filesystem DoSetAuthenticationCode " + _authentictaionCode  + "  Returns: " + result);
                    returnVal = true;
                }
                return returnVal;
            }
        }


        /// <summary>
        /// Lists the current remote directory; -Folders limits the listing to subdirectories. The
        /// output is split on '\n', which works because ReadToolResults has already turned CRLF
        /// into LF; empty lines are dropped and the rest is sorted with the default string
        /// comparer. For the output b.txt, an empty line, then a.txt, the result is a.txt, b.txt.
        /// An ERROR result is still split and returned as entries after the reset.
        /// </summary>
        private string[] DoGetDirectoryList(bool subDirectoriesOnly)
        {
            using (LogManager.GetTracer(Logger))
            {
                string cmd = ToolPath;
                var arguments = "";
                arguments += ArgProvider + " " + QuoteArgument(Server) + " ";
                arguments += ArgClientID + " " + QuoteArgument(ClientID) + " ";
                arguments += ArgClientSecret + " " + QuoteArgument(ClientSecret) + " ";
                arguments += ArgUser + " " + QuoteArgument(_userId) + " ";
                arguments += ArgList + " " + _currentDirectory + " ";
                if (subDirectoriesOnly)
                {
                    arguments += ArgFolders;
                }

                string results = ReadToolResults(cmd, arguments);
                if (results.StartsWith("ERROR"))
                {
                    Logger.Error("Remote Filesystem List " + _currentDirectory + " Error: " + results);
                    OnConnectionReset();
                }
                else
                {
                   Logger.Info("Remote Filesystem List " + _currentDirectory + " Returns: " + results);
                }
                string[] lines = results.Split('\n');
                List<string> readFiles = new List<string>();
                foreach (string line in lines)
                {
                    if (!string.IsNullOrEmpty(line))
                    {
                        readFiles.Add(line);
                    }
                }
                readFiles.Sort();
                string[] files = readFiles.ToArray();
                return files;
            }
        }

        /// <summary>
        /// Deletes an entry named relative to the current directory. With the flag set, -Folders is
        /// added, which RemoveDir uses. An empty name is only logged.
        /// </summary>
        private void DoDelete(string fileName, bool subDirectoriesOnly)
        {
            using (LogManager.GetTracer(Logger))
            {
                string cmd = ToolPath;
                if (string.IsNullOrEmpty(fileName))
                {
                    Logger.Error("Delete File name empty");
                    return;
                }
                var arguments = "";
                arguments += ArgProvider + " " + QuoteArgument(Server) + " ";
                arguments += ArgClientID + " " + QuoteArgument(ClientID) + " ";
                arguments += ArgClientSecret + " " + QuoteArgument(ClientSecret) + " ";
                arguments += ArgUser + " " + QuoteArgument(_userId) + " ";
                arguments += ArgDelete + " " + RemotePath(fileName) + " ";
                if (subDirectoriesOnly)
                {
                    arguments += ArgFolders;
                }
                string results = ReadToolResults(cmd, arguments);
                if (results.StartsWith("ERROR"))
                {
                    Logger.Error("Remote Filesystem Delete " + _currentDirectoryWithSlashTerminated + fileName + "\" Error: " + results);
                    OnConnectionReset();
                }
                else
                {
                   Logger.Info("Remote Filesystem Delete " + _currentDirectoryWithSlashTerminated + fileName + "\" Returns: " + results);
                }
           }
        }

        /// <summary>
        /// Creates a directory named relative to the current remote directory through -MakeDir; an
        /// empty name is only logged and no process starts.
        /// </summary>
        private void DoCreateDir(string dirName)
        {
            using (LogManager.GetTracer(Logger))
            {
                string cmd = ToolPath;
                if (string.IsNullOrEmpty(dirName))
                {
                    Logger.Error("Create Directory name empty");
                    return;
                }
                var arguments = "";
                arguments += ArgProvider + " " + QuoteArgument(Server) + " ";
                arguments += ArgClientID + " " + QuoteArgument(ClientID) + " ";
                arguments += ArgClientSecret + " " + QuoteArgument(ClientSecret) + " ";
                arguments += ArgUser + " " + QuoteArgument(_userId) + " ";
                arguments += ArgMakeDir + " " + RemotePath(dirName);

                string results = ReadToolResults(cmd, arguments);
                if (results.StartsWith("ERROR"))
                {
                    Logger.Error("Remote Filesystem CreateDir " + _currentDirectoryWithSlashTerminated + dirName + "\" Error: " + results);
                    OnConnectionReset();
                }
                else
                {
                   Logger.Info("Remote Filesystem CreateDir " + _currentDirectoryWithSlashTerminated + dirName + "\" Returns: " + results);
                
                }
            }
        }

        /// <summary>
        /// Sends -ResetConnection with only provider and user, no client credentials. An ERROR
        /// result resets here, and ClearConnectionCache resets again afterwards, so ConnectionReset
        /// fires twice in that case.
        /// </summary>
        private void DoClearConnectionCache()
        {
            using (LogManager.GetTracer(Logger))
            {
                string cmd = ToolPath;
                var arguments = "";
                arguments += ArgProvider + " " + QuoteArgument(Server) + " ";
                arguments += ArgResetConnection + " ";
                arguments += ArgUser + " " + QuoteArgument(_userId) + " ";

                string results = ReadToolResults(cmd, arguments);
                if (results.StartsWith("ERROR"))
                {
                    Logger.Error("Remote Filesystem ClearConnectionCache  Error: " + results);
                    OnConnectionReset();
                }
                else
                {
                   Logger.Info("Remote Filesystem ClearConnectionCache returns: " + results);
                }
            }
        }

        /// <summary>
        /// Builds the full path of the executable from the assembly directory and the real or mock
        /// name chosen by UseMock. It is worked out afresh for every command. A missing file throws
        /// a plain Exception, not RemoteFilesystemException.
        /// </summary>
        private string ToolPath
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    string embeddedToolPath = EmbeddedToolPath;
                    embeddedToolPath = Path.Combine(embeddedToolPath, (_useMock ? ToolMockName : ToolName));
                    if (!File.Exists(embeddedToolPath))
                    {
                        throw new Exception("Embedded tool nicht gefunden: " + embeddedToolPath);
                    }

                    return embeddedToolPath;
                }
            }
        }

        /// <summary>
        /// Directory of the assembly holding this code, taken from Assembly.Location and logged on
        /// each lookup.
        /// </summary>
        private static string EmbeddedToolPath
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    string assemblyLocation = Assembly.GetExecutingAssembly().Location;
                    string foundPath = Path.GetDirectoryName(assemblyLocation);
                    Logger.Info("Embedded Tool in " + foundPath);
                    return foundPath;
                }
            }
        }

        /// <summary>
        /// Thread body that drains stderr to its end. Reading each redirected stream on its own
        /// thread keeps the child from stalling on a full pipe while the other stream is being
        /// read.
        /// </summary>
        private void CheckErrorsOfToolThread()
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_activeProcess != null)
                {
                    _stdErr = _activeProcess.StandardError.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Stdout counterpart of CheckErrorsOfToolThread; ReadToEnd returns only once the process
        /// closes its stdout.
        /// </summary>
        private void CheckOutputOfToolThread()
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_activeProcess != null)
                {
                    _stdOut = _activeProcess.StandardOutput.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Wraps a value in double quotes following the Windows command-line backslash rules. A run
        /// of n backslashes before a quote becomes 2n+1 backslashes, a run at the very end becomes
        /// 2n, and other runs stay as they are. For example, C:\dir\ becomes "C:\dir\\", and say
        /// "hi" becomes "say \"hi\"".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            // Null or empty values come back unchanged, so nothing, not even an empty quoted pair,
            // follows that switch in the argument string.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            var builder = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in value)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                // Before a quote, each pending backslash is doubled and one more escapes the
                // quote; before any other character the pending backslashes are written as they
                // are.
                builder.Append('\\', c == '"' ? backslashes * 2 + 1 : backslashes);
                backslashes = 0;
                builder.Append(c);
            }
            // Doubling the trailing backslashes keeps the closing quote from being read as
            // escaped.
            builder.Append('\\', backslashes * 2);
            builder.Append('"');
            return builder.ToString();
        }

        /// <summary>
        /// Builds the quoted remote path of a name inside the current directory by trimming the
        /// leading quote that ChangeDir put on the slash-terminated form. For example, after
        /// ChangeDir("/photos/trip") outside mock mode, RemotePath("a.jpg") gives photos/trip/a.jpg
        /// wrapped in quotes. Before any ChangeDir, only the quoted name comes back.
        /// </summary>
        private string RemotePath(string name)
        {
            string directory = _currentDirectoryWithSlashTerminated ?? "";
            return QuoteArgument(directory.TrimStart('"') + name);
        }

        /// <summary>
        /// Returns a copy of the arguments for logging, with each non-empty client secret, access
        /// token and access token secret replaced by ***. The string handed to the process keeps
        /// the real values.
        /// </summary>
        private string MaskSecrets(string args)
        {
            string masked = args ?? "";
            foreach (string secret in new[] { _clientSecret, _accessToken, _accessTokenSecret })
            {
                if (!string.IsNullOrEmpty(secret))
                {
                    masked = masked.Replace(secret, "***");
                }
            }
            return masked;
        }

        /// <summary>
        /// Runs the tool once and blocks until it exits. It returns stdout followed by stderr, with
        /// CRLF turned into LF and surrounding whitespace trimmed. Callers test for a leading ERROR
        /// and the directory listing splits on LF, both relying on this shaping.
        /// </summary>
        private string ReadToolResults(string cmd, string args)
        {
            using (LogManager.GetTracer(Logger))
            {
                Logger.Info("Starte Tool: " + cmd);
                Logger.Info("Argumente  : " + MaskSecrets(args));
                _processStartInfo = new ProcessStartInfo(cmd, args);
                _processStartInfo.CreateNoWindow = true;
                _processStartInfo.UseShellExecute = false;
                _processStartInfo.RedirectStandardOutput = true;
                _processStartInfo.RedirectStandardError = true;
                // Both streams are decoded with code page 437 instead of the process's default
                // encoding.
                _processStartInfo.StandardOutputEncoding = Encoding.GetEncoding(437);
                _processStartInfo.StandardErrorEncoding = Encoding.GetEncoding(437);

                // The reader threads read _activeProcess, so they are only created here and are
                // started after Process.Start has assigned it.
                Thread errTh = new Thread(CheckErrorsOfToolThread);
                Thread outTh = new Thread(CheckOutputOfToolThread);
                _activeProcess = Process.Start(_processStartInfo);
                // Both redirect flags are set a few lines above, so both reader threads start on
                // every run.
                if (_processStartInfo.RedirectStandardError)
                {
                     errTh.Start();
                }
                if (_processStartInfo.RedirectStandardOutput)
                {
                     outTh.Start();
                }
                // The joins after WaitForExit make sure _stdOut and _stdErr are fully read before
                // they are combined.
                _activeProcess.WaitForExit();
                errTh.Join();
                outTh.Join();
                // Because stderr follows stdout, a check for a leading ERROR sees stderr text only
                // when stdout is empty.
                string result = _stdOut + _stdErr;
                result = result.Replace("\r\n", "\n");
                return result.Trim();
            }
        }

        #region IRemoteFilesystem

        /// <summary>
        /// Raised by OnConnectionReset; subscribers are called before _isConnected is cleared.
        /// </summary>
        public event RemoteFileSystemConnectionResetEvent ConnectionReset;

        /// <summary>
        /// Notifies subscribers, then marks the wrapper disconnected, so a handler reading
        /// IsConnected still sees the old value. It runs after tool errors, from Close and
        /// ClearConnectionCache, and from the setters for user, credentials, provider, blog and
        /// port.
        /// </summary>
        private void OnConnectionReset()
        {
            using (LogManager.GetTracer(Logger))
            {
                if (ConnectionReset != null)
                {
                    ConnectionReset();
                }
                _isConnected = false;
            }
        }

        /// <summary>
        /// Checks credentials and decides the connection state. An empty client id or secret throws
        /// RemoteFilesystemException. The Twitter provider also needs the access token pair and
        /// counts as connected without running the tool. Other providers run the -IsAuthorized
        /// check, so a user id must be set first.
        /// </summary>
        public bool Login()
        {
            using (LogManager.GetTracer(Logger))
            {
                if (string.IsNullOrEmpty(ClientID))
                {
                    throw new RemoteFilesystemException("ClientID empty");
                }
                if (string.IsNullOrEmpty(ClientSecret))
                {
                    throw new RemoteFilesystemException("ClientSecret empty");
                }
                if (Server == "Twitter")
                {
                    if (string.IsNullOrEmpty(AccessToken))
                    {
                        throw new RemoteFilesystemException("Access Token empty");
                    }
                    if (string.IsNullOrEmpty(AccessTokenSecret))
                    {
                        throw new RemoteFilesystemException("AccessToken Secret empty");
                    }
                }
                // Cleared first so that a failed authorization check leaves the wrapper
                // disconnected. That check may itself raise ConnectionReset on an ERROR result.
                _isConnected = false;
                if (Server == "Twitter")
                {
                    _isConnected = true;
                }
                else if (IsAuthorized)
                {
                    _isConnected = true;
                }
                return _isConnected;
            }
        }

        /// <summary>
        /// Only raises ConnectionReset and clears the connected flag; no tool process starts.
        /// </summary>
        public void Close()
        {
            using (LogManager.GetTracer(Logger))
            {
                OnConnectionReset();
                return;
            }
        }

        /// <summary>
        /// Asks the tool to drop its cached connection for this provider and user, then resets
        /// local state whatever the tool answered.
        /// </summary>
        public void ClearConnectionCache()
        {
            using (LogManager.GetTracer(Logger))
            {
                DoClearConnectionCache();
                OnConnectionReset();
                return;
            }
        }

        #endregion

        #region ICoudFileSystem

        /// <summary>
        /// The setter raises ConnectionReset even when the value is unchanged, so Login or
        /// authentication must follow.
        /// </summary>
        public string UserId
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _userId;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    _userId = value;
                    OnConnectionReset();
                }
            }
        }

        /// <summary>
        /// Write-only. It first asks the tool whether the provider offers the capability and
        /// silently ignores the value if not. Otherwise the code is stored before
        /// SetAuthenticationCode runs, because that method reads it from the field. A false result
        /// throws RemoteFilesystemException; success marks the wrapper connected without Login.
        /// </summary>
        public string AuthenticationCode
        {
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    if (!ProvidesAuthenticationCode) { return; }

                    _authentictaionCode = value;
                    if (!SetAuthenticationCode())
                    {
                        throw new RemoteFilesystemException("Setzen des Authentcationcodes fehlgeschlagen.");
                    }
                    _isConnected = true;
                }
            }
        }

        /// <summary>
        /// Maps to the client id sent after -ClientId, not to the user id sent after -User.
        /// </summary>
        public string Username
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return ClientID;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    ClientID = value;
                    OnConnectionReset();
                }
            }
        }

        /// <summary>
        /// Maps to the client secret sent after -ClientSecret; changing it resets the connection.
        /// </summary>
        public string Password
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return ClientSecret;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    ClientSecret = value;
                    OnConnectionReset();
                }
            }
        }

        /// <summary>
        /// Provider name sent after -Provider. Login and DoPostFile compare it with Twitter and
        /// Tumblr to choose credential and blog switches.
        /// </summary>
        public string Server
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _server;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    _server = value;
                    OnConnectionReset();
                }
            }
        }

        /// <summary>
        /// Sent only with posts to the Tumblr provider; setting it still resets the connection.
        /// </summary>
        public string Blog
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _blog;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    _blog = value;
                    OnConnectionReset();
                }
            }
        }

        public int Timeout
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _timeOut;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    _timeOut = value;
                }
            }
        }

        public int Port
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _port;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    _port = value;
                    OnConnectionReset();
                }
            }
        }

        public bool BinaryMode
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _binaryMode;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    _binaryMode = value;
                    return;
                }
            }
        }

        public bool IsConnected
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _isConnected;
                }
            }
        }

        /// <summary>
        /// Runs the tool on every read, so each access costs a process launch and may reset the
        /// connection on error.
        /// </summary>
        public bool IsAuthorized
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return DoGetIsAuthorized();
                }
            }
        }

        /// <summary>
        /// Runs -Provides SetAuthenticationCode on every read; Substring(1) removes the dash from
        /// the switch constant to form the capability name.
        /// </summary>
        public bool ProvidesAuthenticationCode
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return DoGetProvides(ArgSetAuthenticationCode.Substring(1));
                }
            }
        }

        /// <summary>
        /// See DoRequestAuthenticationCode: the returned URL is the tool's output, and any stored
        /// code is emptied.
        /// </summary>
        public bool RequestAuthenticationCode(out string url)
        {
            using (LogManager.GetTracer(Logger))
            {
                return DoRequestAuthenticationCode(out url);
            }
        }

        /// <summary>
        /// It can be called directly, but it sends whatever code the AuthenticationCode setter last
        /// stored and fails with false if none is stored.
        /// </summary>
        public bool SetAuthenticationCode()
        {
            using (LogManager.GetTracer(Logger))
            {
                return DoSetAuthenticationCode();
            }
        }

        /// <summary>
        /// Lists every entry of the current directory; GetDirectories passes true to limit the tool
        /// to folders. Both results are sorted.
        /// </summary>
        public string[] GetFileList()
        {
            using (LogManager.GetTracer(Logger))
            {
                return DoGetDirectoryList(false);
            }
        }

        public string[] GetDirectories()
        {
            using (LogManager.GetTracer(Logger))
            {
                return DoGetDirectoryList(true);
            }
        }

        /// <summary>
        /// Zero is returned for failures as well as for a real size of zero.
        /// </summary>
        public long GetFileSize(string fileName)
        {
            using (LogManager.GetTracer(Logger))
            {
                return DoGetFileSize(fileName);
            }
        }

        /// <summary>
        /// Sets both directory fields from newDirName, which is taken as the whole new path, except
        /// for '..'. Quotes are first stripped from the input and from the stored directory,
        /// because earlier calls wrapped the stored directory in quotes.
        /// </summary>
        public void ChangeDir(string newDirName)
        {
            using (LogManager.GetTracer(Logger))
            {
                // A null argument throws a NullReferenceException on this Replace.
                string temp = (newDirName.Replace("\"", ""));
                _currentDirectory = (!String.IsNullOrEmpty(_currentDirectory) ? _currentDirectory.Replace("\"", "") : "");
                // Outside mock mode, '..' drops the last '/'-separated segment. For example,
                // photos/trip becomes photos, with photos/ as the slash-terminated form, and a
                // single segment such as photos becomes the root, held as empty strings.
                if (!_useMock && temp == "..")
                {
                    if (_currentDirectory.Contains("/"))
                    {
                        int pos = _currentDirectory.LastIndexOf('/');
                        _currentDirectory = _currentDirectory.Substring(0, pos);
                        if (_currentDirectory == "/")
                        {
                            _currentDirectoryWithSlashTerminated= _currentDirectory = "";
                        }
                        else
                        {
                            _currentDirectoryWithSlashTerminated = _currentDirectory + "/";
                        }
                    }
                    else
                    {
                        _currentDirectoryWithSlashTerminated = _currentDirectory = "";
                    }
                }
                else
                {
                    // Any other name goes through backslashes: '/' becomes '\', and doubled
                    // backslashes collapse. Outside mock mode the result is turned back into '/',
                    // and one leading and one trailing slash are removed. For example,
                    // /photos/trip/ becomes photos/trip with photos/trip/ as the slash-terminated
                    // form, and / becomes empty in both fields.
                    _currentDirectory = temp.Replace('/', '\\');
                    // In mock mode this backslash-terminated form is kept. It is taken before the
                    // collapse on the next line, so it keeps any doubled backslashes.
                    _currentDirectoryWithSlashTerminated = _currentDirectory + "\\";
                    _currentDirectory = _currentDirectory.Replace("\\\\", "\\");
                    if (!_useMock)
                    {
                        _currentDirectory = _currentDirectory.Replace("\\", "/");
                        if (_currentDirectory == "/")
                        {
                            _currentDirectory = "";
                        }
                        else if (_currentDirectory.StartsWith("/"))
                        {
                            _currentDirectory = _currentDirectory.Substring(1);
                        }
                        if (_currentDirectory.EndsWith("/"))
                        {
                            _currentDirectory = _currentDirectory.Substring(0, _currentDirectory.Length - 1);
                        }
                        _currentDirectoryWithSlashTerminated = _currentDirectory;
                        if (!String.IsNullOrEmpty(_currentDirectoryWithSlashTerminated))
                        {
                            _currentDirectoryWithSlashTerminated += "/";
                        }
                    }
                }
                // Outside mock mode the directory gets surrounding quotes, because -List and
                // -Target insert it without QuoteArgument. In both modes the slash-terminated form
                // gets only a leading quote, which RemotePath trims.
                if (!UseMock)
                {
                    _currentDirectory = "\"" + _currentDirectory + "\"";
                    _currentDirectoryWithSlashTerminated = "\"" + _currentDirectoryWithSlashTerminated;
                }
                else
                {
                    _currentDirectoryWithSlashTerminated = "\"" + _currentDirectoryWithSlashTerminated;
                }

                Logger.Info("Wechsel in das Cloudverzeichnis: " + _currentDirectory + " mit / abgeschlossen: " + _currentDirectoryWithSlashTerminated);
            }
        }

        /// <summary>
        /// Failures are only logged and may reset the connection; no exception reaches the caller.
        /// </summary>
        public void Upload(string fileName)
        {
            using (LogManager.GetTracer(Logger))
            {
                DoUploadFile(fileName);
            }
        }

        /// <summary>
        /// Provider-specific switches are chosen in DoPostFile from the current Server value.
        /// </summary>
        public void Post(string fileName, string comment)
        {
            using (LogManager.GetTracer(Logger))
            {
                DoPostFile(fileName, comment);
            }
        }

        /// <summary>
        /// Uses -Delete without -Folders; errors only log and reset the connection.
        /// </summary>
        public void DeleteFile(string fileName)
        {
            using (LogManager.GetTracer(Logger))
            {
                DoDelete(fileName, false);
            }
        }

        /// <summary>
        /// The new directory is created relative to the current directory set by ChangeDir.
        /// </summary>
        public void CreateDirectory(string dirName)
        {
            using (LogManager.GetTracer(Logger))
            {
                DoCreateDir(dirName);
            }
        }

        /// <summary>
        /// Uses the same -Delete switch as DeleteFile, with -Folders added to mark the target as a
        /// directory.
        /// </summary>
        public void RemoveDir(string dirName)
        {
            using (LogManager.GetTracer(Logger))
            {
                DoDelete(dirName, true);
                return;
            }
        }
        #endregion

    }
}
