/*
 * Shared runtime helpers: a world object, a grid-based area-of-interest tracker, size-bucketed
 * array and byte pools, 32- and 64-bit flag helpers, and a chain of buffer processors. AOIMgr
 * keeps each object in one grid cell. On every position change it moves the object between cell
 * sets, then reports the cells that drop out of range and the cells that come into range through
 * its events, taking scratch neighbour lists from IntArrayPool. The pools round requested sizes up
 * and keep free arrays keyed by length, so Release and Push expect arrays that came from Get or
 * Pop. BuffProcessor encodes through its processors in reverse order and decodes in insertion
 * order.
 */
using System;
using System.Collections.Generic;

namespace Cool
{
    public class World : GameObj, IFastIndexObject
    {
        public World()
        {
            // Points the World member inherited from GameObj at this instance, so a world is its
            // own world.
            World = this;
        }
        private uint m_uObjID;
        public uint ObjID { get { return m_uObjID; } set { m_uObjID = value; } }


        /// <summary>
        /// Does nothing in this class; it is virtual so a derived world can deliver msg.
        /// </summary>
        public virtual void Broadcast(GameObj sender, object msg, bool bIncludeSelf, bool bNeedAOI)
        {
        }

        /// <summary>
        /// Sends with no sender and bIncludeSelf set to true, through the four-argument overload.
        /// </summary>
        public virtual void Broadcast(object msg, bool bNeedAOI)
        {
            Broadcast(null, msg, true, bNeedAOI);
        }
    }

    /// <summary>
    /// Tracks which grid cell each object of type T is in, and raises leave and enter events for
    /// the cells that fall out of or come into a square neighbourhood when an object moves.
    /// </summary>
    public class AOIMgr<T>
    {
        /// <summary>
        /// Enter handlers receive one list merged from all newly visible cells, while leave
        /// handlers receive one cell's set per call.
        /// </summary>
        public delegate void EnterHandler(T o, List<T> entered, AOIEvent eAOIEvent);
        public delegate void EnterLeaveHandler(T o, HashSet<T> enterOrLeave, AOIEvent eAOIEvent);
        public delegate void ObjectGridChanged(T o, int nOldGridIndex, int nNewGridIndex);

        private GridMgr m_GridMgr;

        /// <summary>
        /// One set of objects per grid cell, indexed by grid index; an entry stays null until an
        /// object first enters that cell.
        /// </summary>
        private HashSet<T>[] m_GridObjects;

        /// <summary>
        /// Reverse index from each object to its current cell; Dictionary.Add throws on a duplicate
        /// key, so an object appears here at most once.
        /// </summary>
        private Dictionary<T, int> m_ObjectToGridIndex = new Dictionary<T, int>();

        /// <summary>
        /// Supplies scratch int arrays for neighbour-cell lists and can be replaced; the
        /// constructor sets it to an ArrayPool&lt;int&gt;.
        /// </summary>
        public IArrayPool<int> IntArrayPool { get; set; }

        public event ObjectGridChanged ObjectGridChangedEvent;

        public event EnterHandler EnterEvent;
        public event EnterLeaveHandler LeaveEvent;
        
        public AOIMgr(GridMgr gridMgr)
        {
            m_GridMgr = gridMgr;
            // Sized from the grid manager's total cell count, so every valid grid index has a
            // slot.
            m_GridObjects = new HashSet<T>[m_GridMgr.nTotalGridCount];
            IntArrayPool = new ArrayPool<int>();
        }

        public GridMgr GridMgr { get { return m_GridMgr; } }

        /// <summary>
        /// Returns null for a cell that no object has entered yet; callers check for this.
        /// </summary>
        public HashSet<T> GetGridObjects(int nGridIndex)
        {
            return m_GridObjects[nGridIndex];
        }

        /// <summary>
        /// Returns -1 when the object is not tracked.
        /// </summary>
        public int GetObjectGridIndex(T o)
        {
            int nGridIndex;
            if (m_ObjectToGridIndex.TryGetValue(o, out nGridIndex))
            {
                return nGridIndex;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Updates the object's cell for event kind eAOIEvent at world position (x, z), then raises
        /// the notifications. Leave and Reenter do not compute a new cell, and reborn skips the
        /// old-cell lookup. distance is the view radius in world units; it is divided by the cell
        /// border size to get the radius in cells.
        /// </summary>
        public void OnObjectPosChanged(T o, int distance, AOIEvent eAOIEvent, int x, int z)
        {
            int nNewGridIndex = -1;
            if (eAOIEvent != AOIEvent.Leave && eAOIEvent != AOIEvent.Reenter )
            {
                nNewGridIndex = m_GridMgr.CalcGridIndexWorldSpace(x, z);
            }

            int nOldGridIndex = -1;
            // reborn treats the object as newly placed, so nOldGridIndex stays -1 and no leave
            // events fire.
            if (eAOIEvent != AOIEvent.reborn)
            {
                bool bFind = m_ObjectToGridIndex.TryGetValue(o, out nOldGridIndex);
                if (bFind)
                {
                    // Staying in the same cell changes neither membership nor visibility, so
                    // nothing is raised.
                    if (nNewGridIndex == nOldGridIndex)
                        return;

                    // Reenter keeps the object registered in its current cell; every other event
                    // detaches it from the old cell.
                    if (eAOIEvent != AOIEvent.Reenter )
                    {
                        HashSet<T> oldGridObjs = m_GridObjects[nOldGridIndex];
                        oldGridObjs.Remove(o);
                        m_ObjectToGridIndex.Remove(o);
                    }
                }
                else
                {
                    nOldGridIndex = -1;
                }
            }

            // Only a valid new cell registers the object. Leave and Reenter register nothing here,
            // and Reenter's object is still in its old cell.
            if (nNewGridIndex != -1)
            {
                HashSet<T> newGridObjs = m_GridObjects[nNewGridIndex];
                if (newGridObjs == null)
                {
                    newGridObjs = new HashSet<T>();
                    m_GridObjects[nNewGridIndex] = newGridObjs;
                }

                newGridObjs.Add(o);
                // Requires the object to be unmapped by now; the removal above ensures this except
                // on reborn, which expects an untracked object.
                m_ObjectToGridIndex.Add(o, nNewGridIndex);
            }

            // -1 stands for "no cell": Leave reports (old, -1), Reenter reports (current, -1) and
            // reborn reports (-1, new).
            if (ObjectGridChangedEvent != null)
            {
                ObjectGridChangedEvent(o, nOldGridIndex, nNewGridIndex);
            }


            if (LeaveEvent != null || EnterEvent != null)
            {
                // Neighbourhood radius in cells, using integer division. With distance 25 and
                // nGridBorder 10, nGridBorderCount is 2, which gives a 5x5 square, so nAOIArrayLen
                // is 25.
                int nGridBorderCount = distance / m_GridMgr.nGridBorder;               
                int nAOIArrayLen = (2 * nGridBorderCount + 1) * (2 * nGridBorderCount + 1);

                int nAroundCount = 0;

                // Reenter uses the current cell as the new cell and acts as if there were no old
                // cell, so the object gets enter events for its whole neighbourhood and no leave
                // events.
                if(eAOIEvent == AOIEvent.Reenter)
                {
                    nNewGridIndex = nOldGridIndex;
                    nOldGridIndex = -1;
                }

                // Leave side: the cells around the old cell that are not also around the new cell,
                // or all of them when there is no new cell.
                if (LeaveEvent != null && nOldGridIndex != -1)
                {
                    int nGridIndex = 0;
                    // The pooled array may be longer than requested because its size is rounded up
                    // to a multiple of 10; only the first nAroundCount entries are valid.
                    int[] aroundGrids = IntArrayPool.Get(nAOIArrayLen);

                    nAroundCount = m_GridMgr.GetGridsAround(nOldGridIndex, nGridBorderCount, aroundGrids);
                    for (int i = 0; i < nAroundCount; ++i)
                    {
                        nGridIndex = aroundGrids[i];
                        if (nNewGridIndex == -1 || !m_GridMgr.IsAround(nNewGridIndex, nGridBorderCount, nGridIndex))
                        {
                            HashSet<T> gridObjs = GetGridObjects(nGridIndex);
                            if (gridObjs != null && gridObjs.Count > 0)
                            {
                                // Called once per cell, with the cell's live set rather than a
                                // snapshot.
                                LeaveEvent(o, gridObjs, eAOIEvent);
                            }
                        }
                    }

                    // Returned to the pool before the enter pass asks for another array.
                    IntArrayPool.Release(aroundGrids);
                }

                if (EnterEvent != null && nNewGridIndex != -1)
                {
                    int nGridIndex = 0;
                    int[] aroundGrids = IntArrayPool.Get(nAOIArrayLen);
                    nAroundCount = m_GridMgr.GetGridsAround(nNewGridIndex, nGridBorderCount, aroundGrids);

                    // Objects from every newly visible cell are merged so that EnterEvent fires at
                    // most once per move.
                    List<T> enterGridObjs = new List<T>();
                    for (int j = 0; j < nAroundCount; ++j)
                    {
                        nGridIndex = aroundGrids[j];
                        // The moving object was already added to its new cell, so it is also in
                        // enterGridObjs whenever that cell counts as newly visible.
                        if (nOldGridIndex == -1 || !m_GridMgr.IsAround(nOldGridIndex, nGridBorderCount, nGridIndex))
                        {
                            HashSet<T> gridObjs = GetGridObjects(nGridIndex);
                            if (gridObjs != null && gridObjs.Count > 0)
                            {
                                enterGridObjs.AddRange(gridObjs);
                            }
                        }
                    }

                    IntArrayPool.Release(aroundGrids);

                    if (enterGridObjs.Count > 0)
                    {
                        EnterEvent(o, enterGridObjs, eAOIEvent);
                    }

                }
            }
        }
       
    }

    /// <summary>
    /// Keeps a queue of free arrays for each rounded length; Get hands out a free array or
    /// allocates one, and Release queues it again under its length.
    /// </summary>
    class ArrayPool<T> : IArrayPool<T>
    {
        Dictionary<int, Queue<T[]>> m_Pool = new Dictionary<int, Queue<T[]>>();

        /// <summary>
        /// The returned array can be longer than size: Get(23) yields a 30-element array.
        /// cleanToZero only affects reused arrays, because the runtime fills new arrays with
        /// default values.
        /// </summary>
        public T[] Get(int size, bool cleanToZero = false)
        {
            int nSuitSize = GetSuitableSize(size);
            Queue<T[]> arrays = null;
            T[] bytes = null;

            if (!m_Pool.TryGetValue(nSuitSize, out arrays))
            {
                arrays = new Queue<T[]>();
                m_Pool.Add(nSuitSize, arrays);
            }

            if (arrays.Count == 0)
            {
                bytes = new T[nSuitSize];
            }
            else
            {
                bytes = arrays.Dequeue();
                if (cleanToZero)
                {
                    Array.Clear(bytes, 0, bytes.Length);
                }
            }

            return bytes;
        }

        public void Release(T[] array)
        {
            // The indexer throws KeyNotFoundException when no Get has created a bucket for this
            // length.
            Queue<T[]> arrays = m_Pool[array.Length];
            arrays.Enqueue(array);
        }

        /// <summary>
        /// Rounds up to the next multiple of 10: 23 becomes 30, while 30 and 0 stay as they are.
        /// </summary>
        int GetSuitableSize(int size)
        {
            int nSuit = size;
            int mod = size % 10;
            if (mod != 0)
            {
                nSuit = size + 10 - mod;
            }

            return nSuit;
        }
    }

    /// <summary>
    /// Static bit helpers for 32-bit values. n is a bit position, and IsValidIndex checks that it
    /// is in 0..31; C# masks shift counts to their low five bits, so n = 33 acts like 1.
    /// </summary>
    public class Bit32
    {
        public static UInt32 LeftShift(UInt32 v, int n)
        {
            return v << n;
        }

        public static UInt32 RightShift(UInt32 v, int n)
        {
            return v >> n;
        }

        public static UInt32 Or(UInt32 v1, UInt32 v2)
        {
            return v1 | v2;
        }

        public static UInt32 And(UInt32 v1, UInt32 v2)
        {
            return v1 & v2;
        }

        public static UInt32 Xor(UInt32 v1, UInt32 v2)
        {
            return v1 ^ v2;
        }

        public static bool IsValidIndex(int n)
        {
            return n >= 0 && n < 32;
        }

        /// <summary>
        /// Sets bit n when b is true and clears it otherwise; for example, Mark(10, 1, false)
        /// returns 8.
        /// </summary>
        public static UInt32 Mark(UInt32 v, int n, bool b)
        {
            UInt32 v1 = 1;
            v1 = v1 << n;

            if (b)
            {
                v = v | v1;
            }
            else
            {

                // 取反
                v1 = ~v1;
                // 去掉旧标记
                v = v & v1;
            }

            return v;
        }

        /// <summary>
        /// True when bit n is set; for example, IsMark(8, 3) is true.
        /// </summary>
        public static bool IsMark(UInt32 v, int n)
        {
            UInt32 v1 = 1;
            v1 = v1 << n;
            v = v & v1;

            return v != 0;
        }
    }

    /// <summary>
    /// The same helpers for 64-bit values, plus overloads that parse decimal strings with
    /// Convert.ToUInt64 and return the result as a decimal string. Shift counts are masked to six
    /// bits.
    /// </summary>
    public class Bit64
    {
        public static UInt64 LeftShift(UInt64 v, int n)
        {
            return v << n;
        }

        public static UInt64 RightShift(UInt64 v, int n)
        {
            return v >> n;
        }

        public static UInt64 Or(UInt64 v1, UInt64 v2)
        {
            return v1 | v2;
        }

        public static UInt64 And(UInt64 v1, UInt64 v2)
        {
            return v1 & v2;
        }

        public static UInt64 Xor(UInt64 v1, UInt64 v2)
        {
            return v1 ^ v2;
        }

        /// <summary>
        /// For example, LeftShift("3", 2) returns "12".
        /// </summary>
        public static string LeftShift(string v, int n)
        {
            UInt64 a = Convert.ToUInt64(v);
            return Convert.ToString(a << n);
        }

        public static string RightShift(string v, int n)
        {
            UInt64 a = Convert.ToUInt64(v);
            return Convert.ToString(a >> n);
        }

        public static string Or(string v1, string v2)
        {
            UInt64 a = Convert.ToUInt64(v1);
            UInt64 b = Convert.ToUInt64(v2);
            return Convert.ToString(a | b);
        }

        public static string And(string v1, string v2)
        {
            UInt64 a = Convert.ToUInt64(v1);
            UInt64 b = Convert.ToUInt64(v2);
            return Convert.ToString(a & b);
        }

        public static string Xor(string v1, string v2)
        {
            UInt64 a = Convert.ToUInt64(v1);
            UInt64 b = Convert.ToUInt64(v2);
            return Convert.ToString(a ^ b);
        }

        public static bool IsValidIndex(int n)
        {
            return n >= 0 && n < 64;
        }

        /// <summary>
        /// Sets or clears bit n: Mark(0, 40, true) returns 2^40.
        /// </summary>
        public static UInt64 Mark(UInt64 v, int n, bool b)
        {
            UInt64 v1 = 1;
            v1 = v1 << n;

            if (b)
            {
                v = v | v1;
            }
            else
            {

                // 取反
                v1 = ~v1;
                // 去掉旧标记
                v = v & v1;
            }

            return v;
        }

        public static bool IsMark(UInt64 v, int n)
        {
            UInt64 v1 = 1;
            v1 = v1 << n;
            v = v & v1;

            return v != 0;
        }
    }

    /// <summary>
    /// Passes a buffer through a list of processors; when none have been added, both directions
    /// return the input unchanged.
    /// </summary>
    public class BuffProcessor
    {
        List<IBuffProcessor> m_aProtocolBuffProcessor;

        public void AddProcessor(IBuffProcessor processor)
        {
            if (m_aProtocolBuffProcessor == null)
                m_aProtocolBuffProcessor = new List<IBuffProcessor>();

            m_aProtocolBuffProcessor.Add(processor);
        }

        public byte[] EncodeBuffer(byte[] buff, ref UInt32 len)
        {
            if (m_aProtocolBuffProcessor == null)
                return buff;

            // Encodes in reverse order so that DecodeBuffer, which runs in insertion order, undoes
            // the layers from the outside in. With [A, B], encoding applies B then A, and decoding
            // applies A then B.
            for (int i = m_aProtocolBuffProcessor.Count - 1; i >= 0; i--)
            {
                IBuffProcessor processor = m_aProtocolBuffProcessor[i];
                // len is passed by ref so that each processor can update the byte count the next
                // one sees.
                buff = processor.EncodeBuffer(buff, ref len);
            }

            return buff;
        }

        public byte[] DecodeBuffer(byte[] buff)
        {
            if (m_aProtocolBuffProcessor == null)
                return buff;

            // This null check only runs when processors exist; with none, the input was already
            // returned above.
            if (buff == null)
                return null;

            for (int i = 0; i < m_aProtocolBuffProcessor.Count; i++)
            {
                IBuffProcessor processor = m_aProtocolBuffProcessor[i];
                buff = processor.DecodeBuffer(buff);
            }

            return buff;
        }
    }

    /// <summary>
    /// A byte-array pool that works like ArrayPool but rounds sizes to multiples of 256.
    /// </summary>
    public class ByteBuffPool
    {
        Dictionary<int, Queue<byte[]>> m_Pool = new Dictionary<int, Queue<byte[]>>();

        /// <summary>
        /// Pop(300) returns a 512-byte array; only reused arrays are cleared when cleanToZero is
        /// set.
        /// </summary>
        public byte[] Pop(int byteSize, bool cleanToZero = false)
        {
            int nSuitSize = GetSuitableSize(byteSize);
            Queue<byte[]> bytesQueue = null;
            byte[] bytes = null;

            if (!m_Pool.TryGetValue(nSuitSize, out bytesQueue))
            {
                bytesQueue = new Queue<byte[]>();
                m_Pool.Add(nSuitSize, bytesQueue);
            }

            if (bytesQueue.Count == 0)
            {
                bytes = new byte[nSuitSize];
            }
            else
            {
                bytes = bytesQueue.Dequeue();
                if (cleanToZero)
                {
                    Array.Clear(bytes, 0, bytes.Length);
                }
            }

            return bytes;
        }

        public void Push(byte[] bytes)
        {
            // Throws KeyNotFoundException for a length that no Pop has created a bucket for.
            Queue<byte[]> bytesQueue = m_Pool[bytes.Length];
            bytesQueue.Enqueue(bytes);
        }

        /// <summary>
        /// Rounds up to a multiple of 256: 300 becomes 512, while 256 stays 256.
        /// </summary>
        int GetSuitableSize(int size)
        {
            int nSuit = size;
            int mod = size % (256);
            if (mod != 0)
            {
                nSuit = size + 256 - mod;
            }

            return nSuit;
        }
    }
}
