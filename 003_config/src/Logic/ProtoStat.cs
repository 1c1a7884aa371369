/*
 * Collects per-protocol traffic statistics for incoming and outgoing messages, and can save and
 * reload raw message records. Recording goes through the shared Inst, is skipped entirely unless
 * Enabled is set, and takes a lock so counters stay consistent under concurrent callers.
 * GetStatStr sorts snapshots of both maps with one of the comparison methods and formats them, and
 * Write saves that text. WriteMsg and ReadMsg store MsgRecord lists as one tab-separated line per
 * message.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
namespace Cool
{
    public class ProtocolStat
    {
        /// <summary>
        /// Counters for one protocol ID; in the outgoing map, RecvNum counts sent messages.
        /// </summary>
        public int ProtoID;
        public int RecvNum;
        public int maxSize;
        public int SumSize;

        public override string ToString()
        {
            // SumSize is shown in kilobytes with three decimals, so 512 bytes prints as .500 and
            // 2048 as 2.000; the last column prints the ID as its ProtoID enum name.
            return string.Format("{0,8} {1,8} {2,8} {3,8:.000} {4}",
                ProtoID, RecvNum, maxSize, SumSize / 1024.0f,(Cool.Share.Define.ProtoID)ProtoID);
        }
    }

    public struct MsgRecord
    {
        public int nProtoID;
        public byte[] bytes;

        public MsgRecord(int _nProtoID, byte[] _bytes, int len)
        {
            this.nProtoID = _nProtoID;
            // Copies only the first len bytes into a new array, so the caller may reuse its buffer
            // afterwards.
            this.bytes = new byte[len];
            Buffer.BlockCopy(_bytes, 0, bytes, 0, len);
        }

        public MsgRecord(int _nProtoID, byte[] _bytes)
        {
            this.nProtoID = _nProtoID;
            // Keeps the given array itself without copying, as ReadMsg does with freshly decoded
            // bytes.
            this.bytes = _bytes;
        }
    }

    public class ProtocolStatSystem
    {
        public Dictionary<int, ProtocolStat> m_mapInComingStat = new Dictionary<int, ProtocolStat>();
        public Dictionary<int, ProtocolStat> m_mapOutStat = new Dictionary<int, ProtocolStat>();
        public int m_nInComingByteSize = 0;
        public int m_nOutByteSize = 0;

        public List<MsgRecord> m_aInComingMsgs = new List<MsgRecord>();
        public List<MsgRecord> m_aOutMsgs = new List<MsgRecord>();

        /// <summary>
        /// 启动，目前采用加锁，严重影响性能
        /// 通过配置文件、环境变量、或其他方式设置这个变量的值
        /// 应该发布时不启动，测试期间启动
        /// </summary>
        public bool Enabled = false;

        private System.Object m_Locker = new System.Object();

        public void InComingProto(int nProtoID, byte[] buff)
        {
            // Checked outside the lock, so changing Enabled takes effect from the next call.
            if (!Enabled)
            {
                return;
            }

            lock (m_Locker)
            {
                int size = 0;
                // A null buffer still counts as a received message, with size 0.
                if (buff != null)
                {
                    size = buff.Length;
                }

                // The first message of an ID creates its entry, so the indexer lookup below cannot
                // fail.
                if (m_mapInComingStat.ContainsKey(nProtoID) == false)
                {
                    ProtocolStat t = new ProtocolStat();
                    t.ProtoID = nProtoID;
                    m_mapInComingStat.Add(nProtoID, t);
                }
                var stat = m_mapInComingStat[nProtoID];
                stat.RecvNum += 1;
                stat.SumSize += size;
                if (size > stat.maxSize)
                {
                    stat.maxSize = size;
                }

                m_nInComingByteSize += size;
            }
        }

        public void OutProto(int nProtoID, byte[] buff, int len)
        {
            if (!Enabled)
            {
                return;
            }

            lock (m_Locker)
            {
                if (m_mapOutStat.ContainsKey(nProtoID) == false)
                {
                    ProtocolStat t = new ProtocolStat();
                    t.ProtoID = nProtoID;
                    m_mapOutStat.Add(nProtoID, t);
                }
                var stat = m_mapOutStat[nProtoID];
                stat.RecvNum += 1;
                // Size comes from len rather than from the buffer's length, so a partly filled
                // buffer is measured by the bytes actually used.
                stat.SumSize += len;

                if (len > stat.maxSize)
                {
                    stat.maxSize = len;
                }
                m_nOutByteSize += len;
            }
        }

        public static ProtocolStatSystem Inst = new ProtocolStatSystem();

        /// <summary>
        /// 按协议类型升序
        /// </summary>
        public static int CompareByProtoID(ProtocolStat x, ProtocolStat y)
        {
            // Negative, zero or positive as x sorts before, with or after y; the comparison
            // methods are passed as Comparison delegates to GetStatStr.
            return x.ProtoID-y.ProtoID;
        }

        /// <summary>
        /// 按协议最大值升序
        /// </summary>
        public static int CompareByMaxSize(ProtocolStat x, ProtocolStat y)
        {
            
            return x.maxSize-y.maxSize;
        }

        /// <summary>
        /// 按总字节数升序
        /// </summary>
        public static int CompareBySumSize(ProtocolStat x, ProtocolStat y)
        {
            return x.SumSize-y.SumSize;
        }

        /// <summary>
        /// 按收包个数升序
        /// </summary>
        public static int CompareByRecvNum(ProtocolStat x, ProtocolStat y)
        {
            return x.RecvNum-y.RecvNum;
        }

        public string GetStatStr(Comparison<ProtocolStat> compare)
        {
            lock (m_Locker)
            {
                // Copies the values into lists under the lock, so sorting and formatting work on a
                // consistent snapshot.
                var listInComing = new List<ProtocolStat>(m_mapInComingStat.Values);
                listInComing.Sort(compare);

                var listOut = new List<ProtocolStat>(m_mapOutStat.Values);
                listOut.Sort(compare);

                var inComingstrs = listInComing.Select(o => o.ToString());
                var inComingstr = string.Join("\n", inComingstrs.ToArray());

                var outstrs = listOut.Select(o => o.ToString());
                var outstr = string.Join("\n", outstrs.ToArray());

                // Totals are bytes divided by 1024; for example, 3072 incoming bytes print as 3.
                return string.Format("Incoming size(kb) {0}, Out size(kb) {1},\n " +
                                     "\nProtoID RecvNum MaxSize(b) SumSize(kb)\n " +
                                     "Incoming detail:   \n{2},\n Out detail \n{3}",
                    m_nInComingByteSize / 1024.0f, m_nOutByteSize / 1024.0f, inComingstr, outstr);
            }

        }

        public void Write(string filePath, Comparison<ProtocolStat> compare)
        {
            File.WriteAllText(filePath, GetStatStr(compare));            
        }

        public void WriteMsg(string filePath,List<MsgRecord> records)
        {
            var append = string.Empty;
            foreach (var t in records)
            {
                // Each record becomes its decimal ID, a tab and the Base64 of its bytes; Base64
                // never contains a tab, so ReadMsg can split on it.
                append +=string.Empty + t.nProtoID + "\t" + System.Convert.ToBase64String(t.bytes)+"\n";
            }

            // An empty list writes an empty file.
            File.WriteAllText(filePath,append);
        }

        public List<MsgRecord> ReadMsg(string filePath)
        {
            var result = new List<MsgRecord>();
            var strs = File.ReadAllLines(filePath);
            foreach (var str in strs)
            {
                var arry = str.Split('\t');
                // Blank or malformed lines are skipped. A line that splits in two but has a
                // non-numeric ID or bad Base64 makes Convert throw FormatException.
                if (arry.Length != 2 )
                {
                    continue;
                }

                var t = new MsgRecord(Convert.ToInt32(arry[0]), Convert.FromBase64String(arry[1]));
                result.Add(t);
            }
            return result;
        }
    }


}
