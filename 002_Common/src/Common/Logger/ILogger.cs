using System;
namespace Cool
{
    /// <summary>
    /// Log type.
    /// </summary>
    public enum LogType
    {
        /// <summary>
        /// Values count up from 0 in declaration order, Exception 0 through Debug 5.
        /// </summary>
        Exception,
        Error,
        Assert,
        Warning,
        Log,
        Debug,
    }

    /// <summary>
    /// Logger interface, implement this interface to form your own logger.
    /// </summary>
    public interface ILogger
    {
        void OutPut(string s, LogType type);
        void Flush();
        void Close();
    }
}
