using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using Microsoft.Win32;

namespace com.mivenia.framework.common.logging
{
    public delegate void TraceEnabledChangedEvent(bool isTraceEnabled, bool isTraceWarning, bool isTraceError);

    public delegate void HealthChangedEvent(int countInformations, int countWarnings, int countErrors);

    /// <summary>
    /// Logging and tracing of the mivenia modules; the entries are written by log4net into one log file
    /// per program in the user's log folder (My Documents\mivenia\log).
    /// </summary>
    public static class LogManager
    {
        /// <summary>
        /// Settings key of the archive, shared by all modules; value "TraceEnabled" switches tracing.
        /// </summary>
        private const string SettingsKey = @"Software\VB and VBA Program Settings\PictureDB\picdb";

        /// <summary>A log file from this size on is large (warning).</summary>
        public const long LargeLogfileSize = 5000000;

        /// <summary>A log file above this size is too large (error); CheckLogfiles cuts it back to its last part.</summary>
        public const long MaxLogfileSize = 20000000;

        /// <summary>
        /// The log file of this program.
        /// </summary>
        public static string Logfile { get; } = Path.Combine(LogFolder, Process.GetCurrentProcess().ProcessName + ".log");

        private static readonly Tracer NoTracer = new Tracer(null, null);
        private static readonly Hierarchy Repository = (Hierarchy)log4net.LogManager.GetRepository(typeof(LogManager).Assembly);
        private static readonly object Sync = new object();
        private static bool _traceEnabled;
        private static int _countInformations, _countWarnings, _countErrors;

        public static event TraceEnabledChangedEvent TraceEnabledChanged;

        public static event HealthChangedEvent HealthChanged;

        static LogManager()
        {
            var fileAppender = new FileAppender
            {
                File = Logfile,
                AppendToFile = true,
                LockingModel = new FileAppender.MinimalLock(),
                Layout = new PatternLayout("%date [%thread] %-5level %logger - %message%newline")
            };
            fileAppender.ActivateOptions();
            Repository.Root.AddAppender(fileAppender);
            Repository.Root.AddAppender(new HealthAppender());
            Repository.Root.Level = Level.Info;
            Repository.Configured = true;
        }

        /// <summary>
        /// The user's log folder; created when missing.
        /// </summary>
        public static string LogFolder
        {
            get
            {
                string folder = Path.Combine(Io.MiveniaDocuments, "log");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }


        /// <summary>
        /// Whether the program run is traced: entering and leaving each method is logged.
        /// </summary>
        public static bool TraceEnabled
        {
            get { return _traceEnabled; }
            set
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SettingsKey))
                    key.SetValue("TraceEnabled", value.ToString());
                ApplyTraceEnabled(value);
            }
        }

        public static ILog GetLogger(Type type)
        {
            return new Log(log4net.LogManager.GetLogger(type));
        }

        /// <summary>
        /// Returns a tracer that logs entering the calling method now and leaving it when disposed; while
        /// tracing is off it does nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Tracer GetTracer(ILog logger)
        {
            if (!_traceEnabled)
                return NoTracer;
            var method = new StackFrame(1).GetMethod();
            return new Tracer(logger, method.DeclaringType.Name + "." + method.Name);
        }

        /// <summary>
        /// Reads the trace switch from the settings.
        /// </summary>
        public static void ReadLogSettings()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(SettingsKey))
            {
                object value = key == null ? null : key.GetValue("TraceEnabled");
                ApplyTraceEnabled(value != null && value.ToString().Equals("True", StringComparison.OrdinalIgnoreCase));
            }
        }

        /// <summary>
        /// Cuts log files above the maximum size back to their last part and tells the tracing state.
        /// </summary>
        public static void CheckLogfiles()
        {
            foreach (string file in Directory.GetFiles(LogFolder, "*.log"))
            {
                if (new FileInfo(file).Length <= MaxLogfileSize)
                    continue;
                lock (Sync)
                {
                    byte[] tail = new byte[LargeLogfileSize];
                    using (var stream = new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                    {
                        stream.Seek(-tail.Length, SeekOrigin.End);
                        stream.Read(tail, 0, tail.Length);
                        stream.SetLength(0);
                        stream.Write(tail, 0, tail.Length);
                    }
                }
            }
            OnTraceEnabledChanged();
        }

        /// <summary>
        /// Full name of <paramref name="name"/> in the user's log folder.
        /// </summary>
        public static string GetPrivateLogfile(string name)
        {
            return Path.Combine(LogFolder, name);
        }

        /// <summary>
        /// Forgets the counted entries: the health is good again.
        /// </summary>
        public static void ResetHealth()
        {
            lock (Sync)
                _countInformations = _countWarnings = _countErrors = 0;
            OnHealthChanged();
        }

        private static void ApplyTraceEnabled(bool enabled)
        {
            _traceEnabled = enabled;
            Repository.Root.Level = enabled ? Level.All : Level.Info;
            Repository.RaiseConfigurationChanged(EventArgs.Empty);
            OnTraceEnabledChanged();
        }

        private static void OnTraceEnabledChanged()
        {
            var logfile = new FileInfo(Logfile);
            long size = logfile.Exists ? logfile.Length : 0;
            TraceEnabledChanged?.Invoke(_traceEnabled, size >= LargeLogfileSize, size > MaxLogfileSize);
        }

        private static void OnHealthChanged()
        {
            HealthChanged?.Invoke(_countInformations, _countWarnings, _countErrors);
        }

        /// <summary>
        /// Logs leaving the traced method when disposed.
        /// </summary>
        public sealed class Tracer : IDisposable
        {
            private readonly ILog _logger;
            private readonly string _method;

            internal Tracer(ILog logger, string method)
            {
                _logger = logger;
                _method = method;
                if (_logger != null)
                    _logger.Debug("-> " + _method);
            }

            public void Dispose()
            {
                if (_logger != null)
                    _logger.Debug("<- " + _method);
            }
        }

        private sealed class Log : ILog
        {
            private readonly log4net.ILog _log;

            public Log(log4net.ILog log)
            {
                _log = log;
            }

            public void Debug(object message) { _log.Debug(message); }

            public void Info(object message) { _log.Info(message); }

            public void InfoFormat(string format, params object[] args) { _log.InfoFormat(format, args); }

            public void Warn(object message) { _log.Warn(message); }

            public void Error(object message) { _log.Error(message); }
        }

        /// <summary>
        /// Counts the entries by level and tells the health.
        /// </summary>
        private sealed class HealthAppender : AppenderSkeleton
        {
            protected override void Append(LoggingEvent loggingEvent)
            {
                lock (Sync)
                {
                    if (loggingEvent.Level >= Level.Error)
                        _countErrors++;
                    else if (loggingEvent.Level >= Level.Warn)
                        _countWarnings++;
                    else if (loggingEvent.Level >= Level.Info)
                        _countInformations++;
                    else
                        return;
                }
                OnHealthChanged();
            }
        }
    }
}
