namespace com.mivenia.framework.common.logging
{
    /// <summary>
    /// Writes log entries for one type; Info, Warn and Error entries count towards the program's health.
    /// </summary>
    public interface ILog
    {
        void Debug(object message);

        void Info(object message);

        void InfoFormat(string format, params object[] args);

        void Warn(object message);

        void Error(object message);
    }
}
