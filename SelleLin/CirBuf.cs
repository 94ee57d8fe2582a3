using System;
using System.Collections.Generic;

namespace SelleLin
    {
    /// <summary>
    /// Receive ring shared by several readers. Every byte goes into each queue, and each queue
    /// number from 1 up keeps its own read position, so two readers can each read the same bytes.
    /// A reader that falls more than the ring's size behind loses the oldest bytes.
    /// </summary>
    public class CirBuf
        {
        const int Size = 1 << 16;
        readonly byte[] ring = new byte[Size];
        long written = 0;                                               // bytes ever enqueued
        long cleared = 0;                                               // start of every queue after Clear(0)
        readonly Dictionary<uint, long> readPos = new Dictionary<uint, long>();
        readonly object lk = new object();

        public void Enque(byte b)
            {
            lock (lk) { ring[written++ % Size] = b; }
            }
        public int Count(uint Qnum)
            {
            lock (lk) { return (int)(written - Pos(Qnum)); }
            }
        /// <summary>
        /// Returns 0 when queue Qnum is empty.
        /// </summary>
        public byte Deque(uint Qnum)
            {
            lock (lk)
                {
                long pos = Pos(Qnum);
                if (pos == written) return 0;
                readPos[Qnum] = pos + 1;
                return ring[pos % Size];
                }
            }
        /// <summary>
        /// Clear(0) empties every queue, Clear(n) queue n alone.
        /// </summary>
        public void Clear(uint Qnum)
            {
            lock (lk)
                {
                if (Qnum == 0) { readPos.Clear(); cleared = written; }
                else readPos[Qnum] = written;
                }
            }
        // read position of queue Qnum, moved past bytes the ring has overwritten
        long Pos(uint Qnum)
            {
            long pos;
            if (!readPos.TryGetValue(Qnum, out pos)) pos = cleared;
            return Math.Max(pos, written - Size);
            }
        }
    }
