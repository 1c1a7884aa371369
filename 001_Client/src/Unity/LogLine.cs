/*
 * Holds one log message string together with its Unity log type.
 */
using UnityEngine;

namespace Cool.Unity
{
    internal class LogLine
    {
        public string s;
        public LogType type;

        public LogLine(string s, LogType type)
        {
            this.s = s;
            this.type = type;
        }
    }
}
