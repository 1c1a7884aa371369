/*
 * Declares a logging contract: two assertion overloads, leveled messages built from a format
 * string plus params arguments, exception logging, Flush and Close.
 */
using System;
namespace Cool
{
    public interface ILog
    {
        void Assert(bool v);
        void Assert(bool v, string fmt, params Object[] arg);

        void Debug(string fmt, params Object[] arg);
        void Trace(string fmt, params Object[] arg);
        void Warning(string fmt, params Object[] arg);
        void Error(string fmt, params Object[] arg);

        void Exception(Exception e);
        void WriteLine(string fmt, params Object[] arg);

        void Flush();
        void Close();
    }
}
