/*
 * Captures the current call stack with file information and renders one line per frame with method
 * name, line number and file.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Text;

namespace Cool
{
    public static class XYStackTrace
    {
        public static string GetInfo()
        {
            return GetInfo(1);
        }

        /// <summary>
        /// skipStackFrames is counted from this method's own frame. The walk stops at the first
        /// frame with no file name, as happens without debug symbols. Every frame below it is left
        /// out, and the result can be empty.
        /// </summary>
        public static string GetInfo(int skipStackFrames)
        {
            StackTrace s = new StackTrace(skipStackFrames, true);

            var frames = s.GetFrames();
            StringBuilder sb = new StringBuilder(1024);
            foreach (var v in frames)
            {
                string szFileName = v.GetFileName();

                if (szFileName == null || szFileName.Length == 0)
                {
                        break;
                }

                MethodBase m = v.GetMethod();
                sb.AppendFormat("Func: {0} Line: {1}, File: {2}\n", m == null ? "(Unknown)" : m.Name, v.GetFileLineNumber().ToString(), szFileName);
            }


            return sb.ToString();
        }
    }

}
