// Stand-in for FTDI's D2XX .NET wrapper (FTD2XX_NET), which is not served by NuGet and drives a
// USB device. This FTDI class is a loopback device: bytes written come back to be read, RTS shows
// as CTS (0x02) and DTR as CD (0x01) in the modem status. Any description but "" is found.
using System.Collections.Generic;

namespace FTD2XX_NET
{
    public class FTDI
    {
        public enum FT_STATUS { FT_OK, FT_DEVICE_NOT_FOUND, FT_DEVICE_NOT_OPENED }
        public enum FT_DATA_BITS : byte { FT_BITS_8 = 8 }
        public enum FT_STOP_BITS : byte { FT_STOP_BITS_1 = 1 }
        public enum FT_PARITY : byte { FT_PARITY_NONE = 0 }
        public enum FT_FLOW_CONTROL : ushort { FT_FLOW_NONE = 0 }

        readonly Queue<byte> loop = new Queue<byte>();
        bool rts, dtr;

        public bool IsOpen { get; private set; }

        public FT_STATUS OpenByDescription(string description)
        {
            if (string.IsNullOrEmpty(description)) return FT_STATUS.FT_DEVICE_NOT_FOUND;
            lock (loop) loop.Clear();
            rts = dtr = false;
            IsOpen = true;
            return FT_STATUS.FT_OK;
        }
        public FT_STATUS Close()
        {
            if (!IsOpen) return FT_STATUS.FT_DEVICE_NOT_OPENED;
            IsOpen = false;
            return FT_STATUS.FT_OK;
        }
        /// <summary>
        /// These four setters ignore their arguments and only report whether the stub is open,
        /// whereas the D2XX wrapper sends the settings to the device.
        /// </summary>
        public FT_STATUS SetBaudRate(uint baudRate) { return Status(); }
        public FT_STATUS SetTimeouts(uint readTimeout, uint writeTimeout) { return Status(); }
        public FT_STATUS SetDataCharacteristics(byte dataBits, byte stopBits, byte parity) { return Status(); }
        public FT_STATUS SetFlowControl(ushort flowControl, byte xon, byte xoff) { return Status(); }
        public FT_STATUS SetDTR(bool enable) { if (IsOpen) dtr = enable; return Status(); }
        public FT_STATUS SetRTS(bool enable) { if (IsOpen) rts = enable; return Status(); }
        public FT_STATUS GetModemStatus(ref byte modemStatus)
        {
            if (!IsOpen) return FT_STATUS.FT_DEVICE_NOT_OPENED;
            modemStatus = (byte)((rts ? 0x02 : 0) | (dtr ? 0x01 : 0));
            return FT_STATUS.FT_OK;
        }
        public FT_STATUS GetRxBytesAvailable(ref uint rxQueue)
        {
            if (!IsOpen) return FT_STATUS.FT_DEVICE_NOT_OPENED;
            lock (loop) rxQueue = (uint)loop.Count;
            return FT_STATUS.FT_OK;
        }
        /// <summary>
        /// This read returns at once with whatever is queued, even nothing, whereas the D2XX read
        /// blocks until numBytesToRead bytes arrive or its read timeout passes.
        /// </summary>
        public FT_STATUS Read(byte[] dataBuffer, uint numBytesToRead, ref uint numBytesRead)
        {
            if (!IsOpen) return FT_STATUS.FT_DEVICE_NOT_OPENED;
            lock (loop)
            {
                numBytesRead = 0;
                while (numBytesRead < numBytesToRead && loop.Count > 0) dataBuffer[numBytesRead++] = loop.Dequeue();
            }
            return FT_STATUS.FT_OK;
        }
        public FT_STATUS Write(byte[] dataBuffer, int numBytesToWrite, ref uint numBytesWritten)
        {
            if (!IsOpen) return FT_STATUS.FT_DEVICE_NOT_OPENED;
            lock (loop)
            {
                for (int i = 0; i < numBytesToWrite; i++) loop.Enqueue(dataBuffer[i]);
            }
            numBytesWritten = (uint)numBytesToWrite;
            return FT_STATUS.FT_OK;
        }

        FT_STATUS Status() { return IsOpen ? FT_STATUS.FT_OK : FT_STATUS.FT_DEVICE_NOT_OPENED; }
    }
}
