/*
 * Writes log lines to a UTF-8 file with an in-memory cache and replaces any existing file. With a
 * positive cache length, lines collect in a StringBuilder and are written once the text exceeds
 * that length; otherwise each line is written directly. Flush and Close write out the cached text.
 * Nothing is written before Init has opened the file.
 */
using System.Text;
using System.IO;


namespace Cool
{
    public class FileLog : ILogger
    {
        TextWriter writer_;

        StringBuilder m_LogBuff;
        int m_nCacheLen;

        public void Init(string szLogFile, int nCacheLen = 1024 * 1024)
        {
            m_nCacheLen = nCacheLen;
            m_LogBuff = new StringBuilder(nCacheLen);
            // FileMode.Create truncates an existing file, and FileShare.Read lets other readers
            // open it while it is in use.
            FileStream fileStream = new FileStream(szLogFile, FileMode.Create, FileAccess.Write, FileShare.Read);
            
            writer_ = new StreamWriter(fileStream, Encoding.UTF8);
        }

        public  void OutPut(string s, LogType type)
        {
            if (writer_ != null)
            {
                if (m_nCacheLen > 0)
                {
                    m_LogBuff.AppendLine(s);
                    // The length is counted in characters. With nCacheLen 1024, lines pile up
                    // until the buffer passes 1024 characters, and then all of them are written at
                    // once.
                    if (m_LogBuff.Length > m_nCacheLen)
                    {
                        writer_.Write(m_LogBuff.ToString());
                        m_LogBuff.Length = 0;
                    }
                }
                else
                {
                    writer_.WriteLine(s);
                }
            }
        }

        /// <summary>
        /// Writes any cached lines before flushing the writer, so the file holds everything logged
        /// so far.
        /// </summary>
        public void Flush()
        {
            if (writer_ != null)
            {
                writer_.Write(m_LogBuff.ToString());
                m_LogBuff.Length = 0;
                writer_.Flush();
            }
        }

        public  void Close()
        {
            if (writer_ != null)
            {
                Flush();
                writer_.Close();
            }
        }
    }
}
