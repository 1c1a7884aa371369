/*
 * Formats log lines, filters them by level and sends each one to every registered ILogger. Each
 * public logging method builds a tagged, optionally time-stamped text through Format and
 * getLogTimeString, then hands it to HandleLog. HandleLog drops levels above OutPutLevel, adds a
 * stack trace for asserts, errors or when bAppendStack is set, and passes the result to OutPut.
 * OutPut, Flush and Close walk the logger list under the same lock, so one line reaches all
 * loggers before another thread's line starts.
 */
using System.Collections.Generic;
using System.Text;
using System;

namespace Cool
{
    public class Log : ILog
    {
        /// <summary>
        /// When true, every level that passes the filter gets a stack trace, not only Assert and
        /// Error.
        /// </summary>
        public bool bAppendStack = false;
        /// <summary>
        /// Filter threshold: HandleLog drops any level whose enum value is greater than this one.
        /// </summary>
        public LogType OutPutLevel = LogType.Log;

        public bool bNeedTime = true;

        private List<ILogger> m_LoggerList = new List<ILogger>();
        public void AddLogger(ILogger logger)
        {
            m_LoggerList.Add(logger);
        }

        private readonly object m_LockerForOutPut = new object();

        /// <summary>
        /// Returns fmt untouched when args is null, otherwise the result of string.Format. Any
        /// exception from string.Format, such as one from a malformed pattern, is caught. It is
        /// turned into a text holding the raw pattern and each argument in brackets, so a bad log
        /// call does not throw to the caller.
        /// </summary>
        protected string Format(string fmt, object[] args)
        {
            try
            {
                if (args == null)
                {
                    return fmt;
                }
                else
                {
                    return string.Format(fmt, args);
                }
            }
            catch (Exception)
            {
                string sz = ("args format failed, origin log:" + fmt + ". args: ");
                if (args != null)
                {
                    foreach (var v in args)
                        sz += (" [" + v + "]");
                }
                else
                {
                    sz += "is null";
                }

                return sz;
            }
        }


        private string getLogTimeString()
        {
            if (bNeedTime)
            {
                // Uses DateTime.Now's default culture-dependent text plus a trailing space, and is
                // placed after the level tag.
                return string.Empty + DateTime.Now + " ";
            }
            else
                return string.Empty;
        }

        #region implement Logger

        public virtual void Assert(bool v)
        {
            if (!v)
            {
                HandleLog(getLogTimeString() + "Assert failed", string.Empty, LogType.Assert);
            }
        }

        public virtual void Assert(bool v, string fmt, params object[] args)
        {
            if (!v)
            {
                HandleLog(getLogTimeString() + "Assert failed" + Format(fmt, args), string.Empty, LogType.Assert);
            }
        }

        public virtual void Debug(string fmt, params object[] arg)
        {
            HandleLog("[D]" + getLogTimeString() + Format(fmt, arg), string.Empty, LogType.Debug);
        }

        public virtual void Trace(string fmt, params object[] arg)
        {
            HandleLog("[T]" + getLogTimeString() + Format(fmt, arg), string.Empty, LogType.Log);
        }

        public virtual void Warning(string fmt, params object[] arg)
        {
            HandleLog("[W]" + getLogTimeString() + Format(fmt, arg), string.Empty, LogType.Warning);
        }

        public virtual void Error(string fmt, params object[] arg)
        {
            HandleLog("[E]" + getLogTimeString() + Format(fmt, arg), string.Empty, LogType.Error);
        }

        public virtual void WriteLine(string fmt, params object[] arg)
        {
            // Adds no level tag or time stamp, and is filtered at the same level as Trace.
            HandleLog(Format(fmt, arg), string.Empty, LogType.Log);
        }

        public virtual void Exception(Exception e)
        {
            // The exception text is passed as a pattern with no arguments. The params array is
            // then empty, not null, so the text still goes through string.Format. Text that holds
            // braces ends up in Format's fallback text.
            Error(e.ToString());
        }

        public virtual void Flush()
        {
            lock (m_LockerForOutPut)
            {
                foreach (var v in m_LoggerList)
                {
                    v.Flush();
                }
            }
        }

        #endregion

        protected void HandleLog(string logString, string stackTrace, LogType type)
        {
            if (type > OutPutLevel)
            {
                return; // 日志级别太低，则不把该级别输出
            }

            System.Text.StringBuilder sb = new StringBuilder();
            sb.Append(logString + "\n");

            // The stackTrace argument is replaced by a freshly captured trace.
            if (bAppendStack || type == LogType.Assert || type == LogType.Error)
            {
                stackTrace = XYStackTrace.GetInfo();
                sb.Append(stackTrace);
            }

            OutPut(sb.ToString(), type);
        }

        private void OutPut(string szLog, LogType type)
        {
            lock (m_LockerForOutPut)
            {
                foreach (var v in m_LoggerList)
                {
                    v.OutPut(szLog, type);
                }
            }
        }

        public void Close()
        {
            lock (m_LockerForOutPut)
            {
                foreach (var v in m_LoggerList)
                {
                    v.Close();
                }
            }
        }
    }
}
