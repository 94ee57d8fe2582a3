/*
 * Hides three transports, a serial port, an FTDI device and a VISA message session, behind one
 * open, write and read interface chosen by Connect.comType. Open configures the chosen device,
 * sets openState to Open and starts ReadLoopAsync on the thread pool. While openState stays Open,
 * that loop copies every received byte into the circular buffer cirByteRx. The read methods poll
 * that buffer against a stopwatch and never touch the device, so for serial and FTDI they return
 * data only while the loop runs. VISA skips the buffer: strings go straight to and from mbSession.
 * Close sets the state to Closing first, which ends the loop, then shuts the device and clears the
 * buffer.
 */
using FTD2XX_NET;
using Microsoft.Win32;
using NationalInstruments.VisaNS;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Reflection.Emit;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;

namespace SelleLin
    {
    public class ComV3
        {

#region simple interface
        /// <summary>
        /// Connect is a new ComConnectV3 built from comcon, not the comcon object itself.
        /// </summary>
        public ComV3(ComConnectV3 comcon)
            {
            Connect = new ComConnectV3(comcon);
            }
        public ComV3(ComboBox cmb)
            {
            Connect = new ComConnectV3(cmb);
            }
        /// <summary>
        /// Connect keeps the instance that its field initializer creates.
        /// </summary>
        public ComV3() { }
        public override string ToString() { return Connect.Name; }
#endregion

#region Connection and Properties
        /// <summary>
        /// The only writer is ReadLoopAsync. Reads, counts and dequeues take a queue number, which
        /// defaults to 1 for reads and to 0 for ClearRx.
        /// </summary>
        CirBuf cirByteRx = new CirBuf();

        public ComConnectV3 Connect = new ComConnectV3();
        /// <summary>
        /// Holds the read-loop task that Open starts. The loop ends on its own once openState is no
        /// longer Open.
        /// </summary>
        private Task TqueByteRx; // byte Rx read into cirByteRx
        public enum E_OpenState { Closed, Opening, Open, Closing };
        /// <summary>
        /// Gates almost every operation. RTS, DTR, Write(byte[]) and the Read overloads do nothing,
        /// or fail, unless this is Open.
        /// </summary>
        public E_OpenState openState = E_OpenState.Closed;

        MessageBasedSession mbSession = null;      //VISA
        public SerialPort com = null;              //RS232
        private FTDI ftdi = new FTDI();             //FTDI
        /// <summary>
        /// Shared by Open and Write(byte[]). The read loop declares its own status variable so it
        /// never overwrites this one.
        /// </summary>
        private FTDI.FT_STATUS ftstatus;            //FTDI

        /// <summary>
        /// Used as the serial port's read and write timeout when it opens, and as the wait limit
        /// for Read, ReadBytes and ReadBytes_async, and for the Read overloads when they get a
        /// timeout of 0.
        /// </summary>
        public int cTimeOut { get { return _cTimeOut; } set { if (_cTimeOut == value) { return; } _cTimeOut = value; } }
        int _cTimeOut = 2000;

        public int cTimeOutW { get { return _cTimeOutW; } set { if (_cTimeOutW == value) { return; } _cTimeOutW = value; } }
        int _cTimeOutW = 1000;

        /// <summary>
        /// Polls the device instead of waiting for events. When data is present it reads up to the
        /// 5000-byte buffer and enqueues each byte; otherwise it yields for 1 ms, so an idle port
        /// costs one check per millisecond.
        /// </summary>
        async Task ReadLoopAsync() // FTDI does not have Event, so this is used really
            {
            byte[] bA = new byte[5000];
            int bytesRead = 0; uint uiBytesRead = 0;
            int bytesAvail = 0; uint uiBytesAvail = 0;
            FTDI.FT_STATUS ftstatus; // the loop's own status, so it never overwrites the one Write checks

            Stream baseStream = null;
            // Only the serial path has a base stream; com is null or stale for the other
            // transports.
            if (Connect.comType == ComUtilV3.eComTypes.RS232) baseStream = com.BaseStream;

            switch (Connect.comType)
                {
                case ComUtilV3.eComTypes.RS232:
                    while (openState == E_OpenState.Open)
                        {
                        bytesAvail = com.BytesToRead;
                        if (bytesAvail > 0)
                            {
                            // The read is capped at the buffer size; for example, with 7000 bytes
                            // waiting, 5000 are read now and the other 2000 on the next pass.
                            if (bytesAvail > bA.Length) bytesAvail = bA.Length;
                            bytesRead = await baseStream.ReadAsync(bA, 0, bytesAvail);
                            for (int cnt = 0; cnt < bytesRead; cnt++) { cirByteRx.Enque(bA[cnt]); }
                            }
                        else await Task.Delay(1);
                        }
                    break;

                case ComUtilV3.eComTypes.FTDI:
                    while (openState == E_OpenState.Open)
                        {
                        ftstatus = ftdi.GetRxBytesAvailable(ref uiBytesAvail);
                        // A failed status query is treated like "no data", so the loop delays and
                        // tries again instead of exiting.
                        if (ftstatus != FTDI.FT_STATUS.FT_OK) uiBytesAvail = 0;
                        if (ftstatus == FTDI.FT_STATUS.FT_OK && uiBytesAvail != 0)
                            {
                            if (uiBytesAvail > bA.Length) uiBytesAvail = (uint)bA.Length;
                            ftstatus = ftdi.Read(bA, uiBytesAvail, ref uiBytesRead);
                            for (int cnt = 0; cnt < uiBytesRead; cnt++) { cirByteRx.Enque(bA[cnt]); }
                            }
                        else await Task.Delay(1);
                        }
                    break;

                // With VISA the loop returns at once, and reads go directly to mbSession.
                case ComUtilV3.eComTypes.VISA:
                    break;
                }
            }
        /// <summary>
        /// Queries the FTDI object whatever comType is. On failure it returns (false, false).
        /// Otherwise bit 0x01 gives CD and bit 0x02 gives CTS; for example, stat 0x02 yields (CTS
        /// true, CD false).
        /// </summary>
        public (bool CTS, bool CD) getModemStatus()
            {
            byte stat = 0x01;
            FTDI.FT_STATUS ftStatus = ftdi.GetModemStatus(ref stat);
            if (ftStatus != FTDI.FT_STATUS.FT_OK)
                {
                // did not work
                Console.WriteLine("Failed to get modem status");
                return (false, false);
                }

            bool CD = (stat & 0x01) != 0;
            bool CTS = (stat & 0x02) != 0;
            return (CTS, CD);
            }
        /// <summary>
        /// Has no effect unless the port is Open, and no effect for VISA.
        /// </summary>
        public void RTS(bool assert)
            {
            if (openState != E_OpenState.Open) return;
            switch (Connect.comType)
                {
                case ComUtilV3.eComTypes.FTDI:
                    ftdi.SetRTS(assert);
                    break;
                case ComUtilV3.eComTypes.VISA:
                    break;
                case ComUtilV3.eComTypes.RS232:
                    com.RtsEnable = assert;
                    break;
                }
            }
        /// <summary>
        /// Has no effect unless the port is Open, and no effect for VISA.
        /// </summary>
        public void DTR(bool assert)
            {
            if (openState != E_OpenState.Open) return;
            switch (Connect.comType)
                {
                case ComUtilV3.eComTypes.FTDI:
                    ftdi.SetDTR(assert);
                    break;
                case ComUtilV3.eComTypes.VISA:
                    break;
                case ComUtilV3.eComTypes.RS232:
                    com.DtrEnable = assert;
                    break;
                }
            }
        /// <summary>
        /// Returns 0 on success and 1 on failure. Serial ports open with the 19200 default when BPS
        /// is below 300. FTDI devices first get a rate picked from substrings of Connect.Name, and
        /// later checks override earlier ones, so a name containing both "micro" and "UCM" ends at
        /// 19200.
        /// </summary>
        public int Open()
            {
            openState = E_OpenState.Opening;
            bool OK = true;
            switch (Connect.comType)
                {
                case ComUtilV3.eComTypes.RS232:
                    // Close still runs when the connect string is empty, so a previously open port
                    // is shut before the failure is reported.
                    if (Connect.ConnectString == "") { Debug.WriteLine("Open Error: invalid comConnect"); OK = false; }
                    Close();
                    if (!OK) break;
                    if (Connect.BPS < 300) Connect.BPS = 19200; // default
                    com = new SerialPort(Connect.ConnectString, Connect.BPS);
                    com.NewLine = "\n";
                    com.ReadTimeout = cTimeOut;
                    com.WriteTimeout = cTimeOut;
                    try
                        {
                        if (com.IsOpen) com.Close(); // reset it
                        com.Open();
                        }
                    catch { OK = false; }
                    break;

                case ComUtilV3.eComTypes.FTDI:
                    if (Connect.Name.Contains("muDMS")) Connect.BPS = 250000; //250k
                    if (Connect.Name.Contains("mu2DMS")) Connect.BPS = 250000; //250k
                    if (Connect.Name.Contains("micro")) Connect.BPS = 1000000; // 1000k
                    if (Connect.Name.Contains("UCM")) Connect.BPS = 19200;
                    if (Connect.Name.Contains("wDMS")) Connect.BPS = 115200;
                    if (Connect.BPS < 300)
                        {
                        Connect.BPS = 19200; // default
                        }
                    try
                        {
                        if (ftdi.IsOpen) ftdi.Close(); // reset it
                        ftstatus = ftdi.OpenByDescription(Connect.ConnectString);
                        // Returns at once: unlike the other failures, no message box appears and
                        // openState stays Opening.
                        if (ftstatus != FTDI.FT_STATUS.FT_OK) return 1;
                        ftdi.SetBaudRate((uint)Connect.BPS);
                        ftdi.SetTimeouts(2000, 2000);// in msec
                        ftdi.SetDataCharacteristics((byte)FTDI.FT_DATA_BITS.FT_BITS_8, (byte)FTDI.FT_STOP_BITS.FT_STOP_BITS_1, (byte)FTDI.FT_PARITY.FT_PARITY_NONE);
                        ftdi.SetFlowControl((ushort)FTDI.FT_FLOW_CONTROL.FT_FLOW_NONE, 0, 0);
                        // DTR and RTS are asserted as soon as the device is configured.
                        ftdi.SetDTR(true);
                        ftdi.SetRTS(true);
                        }
                    catch { OK = false; }
                    break;

                case ComUtilV3.eComTypes.VISA:
                    Close();
                    // Has no try block, so a failure to open the resource raises an exception out
                    // of Open. The session timeout is a fixed 1000 ms, not cTimeOut.
                    mbSession = (MessageBasedSession)ResourceManager.GetLocalManager().Open(Connect.ConnectString);
                    mbSession.Timeout = 1000;
                    break;
                default:
                    OK = false;
                    break;
                }
            if (!OK)
                {
                MessageBox.Show("Open Failed");
                openState = E_OpenState.Closed;
                return 1;
                }
            // Stale bytes are dropped before the state becomes Open. The state must be Open before
            // Task.Run, or ReadLoopAsync would see a closed state and return at once.
            ClearRx(); // clean it up
            openState = E_OpenState.Open;
            TqueByteRx = Task.Run(ReadLoopAsync); // NEW 2024 task takes place of event
            return 0;
            }
        // turn parameters into Connect
        public int Open(ComConnectV3 connect) { Connect.Copy(connect); return Open(); }
        /// <summary>
        /// Changes only the rate and then passes Connect to Open(ComConnectV3), which copies it
        /// onto itself.
        /// </summary>
        public int Open(int BPS) { Connect.BPS = BPS; return Open(Connect); }

        /// <summary>
        /// Open also calls this while the state is Opening. Setting Closing first makes
        /// ReadLoopAsync's while condition fail, so the loop stops feeding the buffer.
        /// </summary>
        public void Close()
            {
            openState = E_OpenState.Closing;
            switch (Connect.comType)
                {
                case ComUtilV3.eComTypes.RS232:
                    try { if (com != null) com.Close(); }
                    catch (Exception) { Debug.WriteLine("warning: com exception"); }
                    break;

                case ComUtilV3.eComTypes.FTDI:
                    ftdi.Close();
                    break;

                case ComUtilV3.eComTypes.VISA:
                    // The null assignment runs whether or not a session existed.
                    if (mbSession != null) mbSession.Dispose(); mbSession = null;
                    break;
                }

            ClearRx();
            openState = E_OpenState.Closed;
            }
#endregion

#region communications utils
        /// <summary>
        /// VISA never fills the buffer, so it always reports 0.
        /// </summary>
        public int BytesinQ(uint Qnum = 1) { if (Connect.comType == ComUtilV3.eComTypes.VISA) return 0; else return cirByteRx.Count(Qnum); }
        public void ClearRx(uint Qnum = 0) { cirByteRx.Clear(Qnum); }

        /// <summary>
        /// VISA strings go to the session unencoded. Other transports encode with clsUtil2.enc and
        /// take the status of Write(byte[]): 0 for success, 1 for failure.
        /// </summary>
        public int Write(string str)
            {
            if (Connect.comType == ComUtilV3.eComTypes.VISA)
                {
                if (openState != E_OpenState.Open) return 1;
                mbSession.Write(str);
                return 0;
                }
            return Write(clsUtil2.enc.GetBytes(str));
            }
        /// <summary>
        /// "\n" is appended only on the byte path; VISA gets str exactly as given, with no
        /// openState check.
        /// </summary>
        public int WriteLn(string str)
            {
            // EOS is \n
            if (Connect.comType == ComUtilV3.eComTypes.VISA)
                {
                mbSession.Write(str);
                return 0;
                }
            return Write(str + "\n");
            }
        public int Write(byte b) { byte[] ba = new byte[1]; ba[0] = b; return Write(ba); }
        public enum E_Pace { none, ALL, Delimiter };
        public static void cmbInit_Epace(ComboBox cmb, E_Pace def = E_Pace.none)
            {
            cmb.DataSource = Enum.GetValues(typeof(E_Pace));
            cmb.SelectedItem = def;
            }
        /// <summary>
        /// If parsing fails, rtn keeps its default value, E_Pace.none.
        /// </summary>
        public static E_Pace cmbToEnum_Epace(ComboBox cmb) { E_Pace rtn; Enum.TryParse<E_Pace>(cmb.SelectedValue.ToString(), out rtn); return rtn; }
        /// <summary>
        /// Sends two bytes, then yields 1 ms, and repeats. For 5 bytes: bytes 0 and 1, delay, bytes
        /// 2 and 3, delay, byte 4, stop. Returns 0 for null or empty data; otherwise the status of
        /// the last write, and it stops at the first failure.
        /// </summary>
        public async Task<int> WritePaceAsync(byte[] data)
            {
            int rtn = 0;
            int cnt = 0;
            if (data == null) return 0;
            if (data.Length <= 0) return 0;
            while (true)
                {
                rtn = Write(data[cnt++]); // do this first, and if rtn!= 0, quit, else continue
                if (cnt >= data.Length || rtn != 0) break;
                rtn = Write(data[cnt++]); // do this first, and if rtn!= 0, quit, else continue
                if (cnt >= data.Length || rtn != 0) break;
                await Task.Delay(1);
                }
            return rtn;
            }
        /// <summary>
        /// Returns 1 when the port is not Open or the write fails. VISA returns 0 without sending
        /// anything.
        /// </summary>
        public int Write(byte[] data)
            {
            if (openState != E_OpenState.Open) return 1;

            switch (Connect.comType)
                {
                case ComUtilV3.eComTypes.RS232:
                    try { com.Write(data, 0, data.Length); }
                    catch (Exception e) { MessageBox.Show("Write exception:" + e.Message); return 1; }
                    break;

                case ComUtilV3.eComTypes.FTDI:
                    uint cBytesSent = 0;
                    ftstatus = ftdi.Write(data, data.Length, ref cBytesSent);
                    if (ftstatus != FTDI.FT_STATUS.FT_OK)
                        {
                        Debug.WriteLine("FTDI write ftstatus error");
                        return 1;
                        }
                    // A short write counts as a failure; for example, 8 of 10 bytes sent returns
                    // 1.
                    if (cBytesSent < data.Length)
                        {
                        Debug.WriteLine("FTDI partial write");
                        return 1;
                        }
                    break;

                case ComUtilV3.eComTypes.VISA:
                    break;
                }
            return 0;
            }

        ////////////////////////////////////////////////////////////////////  NEW 2024
        public string Read(int count, uint Qnum = 1)
            {
            // On timeout nothing is dequeued, so the bytes already queued stay there for the next
            // read. The bytes are decoded with clsUtil2.enc.
            if (openState != E_OpenState.Open) return null;
            // This blocks the calling thread until count bytes are queued, or returns null after
            // cTimeOut.
            var sw = Stopwatch.StartNew();
            byte[] data = new byte[count]; while (count > cirByteRx.Count(Qnum)) { if (sw.ElapsedMilliseconds >= cTimeOut) return null; Task.Delay(1).Wait(); }
            for (int by = 0; by < count; by++) { data[by] = cirByteRx.Deque(Qnum); }
            string str = clsUtil2.enc.GetString(data);
            return str;
            }
        /// <summary>
        /// Unlike Read(count), this takes bytes from queue 1 as they arrive. On timeout it returns
        /// the partly filled buffer with OK false, and those bytes are already gone from the queue.
        /// </summary>
        public (byte[] BA, bool OK) Read(int rdLen, int timeout_ms = 0)
            {
            if (timeout_ms == 0) timeout_ms = cTimeOut;
            if (openState != E_OpenState.Open) return (null, false);
            int cnt = 0;
            byte[] rdbuf = new byte[rdLen];
            var sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < timeout_ms && cnt < rdbuf.Length)
                {
                if (cirByteRx.Count(Qnum: 1) > 0) rdbuf[cnt++] = cirByteRx.Deque(Qnum: 1);
                else Task.Delay(1).Wait();
                }
            if (cnt == rdbuf.Length) return (rdbuf, true);
            return (rdbuf, false);
            }
        // read until rdbuf full or timeout, set timeout to 0 for default
        public bool Read(ref byte[] rdbuf, int timeout_ms = 0)
            {
            // Bytes dequeued before a timeout stay at the front of rdbuf. An empty rdbuf on an
            // open port returns true at once.
            if (timeout_ms == 0) timeout_ms = cTimeOut;
            if (openState != E_OpenState.Open) return false;
            int cnt = 0;
            var sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < timeout_ms && cnt < rdbuf.Length)
                {
                if (cirByteRx.Count(Qnum: 1) > 0) rdbuf[cnt++] = cirByteRx.Deque(Qnum: 1);
                else Task.Delay(1).Wait();
                }
            if (cnt == rdbuf.Length) return true;
            return false;
            }
        /// <summary>
        /// The VISA path reads one string from the session and returns "" if that read throws. The
        /// byte path returns whatever ReadLnBA collected, even after a timeout, so a timeout gives
        /// a short or empty string, not null.
        /// </summary>
        public async Task<string> ReadLn(int timeout_ms = 1500, byte eol = 0x0A, int maxcnt = int.MaxValue, uint Qnum = 1)
            {
            if (Connect.comType == ComUtilV3.eComTypes.VISA)
                {
                if (openState != E_OpenState.Open) return null;
                string str;
                try { str = mbSession.ReadString(); } catch { str = ""; }
                return str;
                }
            byte[] bA = await ReadLnBA(timeout_ms, eol, maxcnt, Qnum);
            return clsUtil2.enc.GetString(bA);
            }
        /// <summary>
        /// Has no openState check. The eol byte is consumed but not returned; for example, a queue
        /// holding "OK\r\n" with eol 0x0A gives 'O', 'K', '\r'. Application.DoEvents runs on every
        /// pass, so UI messages are processed while it waits.
        /// </summary>
        public async Task<byte[]> ReadLnBA(int timeout_ms = 1500, byte eol = 0x0A, int maxcnt = int.MaxValue, uint Qnum = 1)
            {
            List<byte> lstB = new List<byte>();
            var sw = System.Diagnostics.Stopwatch.StartNew(); // NEW 2024
            while (sw.ElapsedMilliseconds < timeout_ms)
                {
                Application.DoEvents();
                if (cirByteRx.Count(Qnum) > 0)
                    {
                    byte b1 = cirByteRx.Deque(Qnum);
                    if (eol == b1) break;
                    lstB.Add(b1);
                    // With maxcnt 4, the loop stops after four data bytes even if no eol has come,
                    // and the rest stay queued.
                    if (lstB.Count == maxcnt) break;
                    }
                else await Task.Delay(1);
                }
            return lstB.ToArray();
            }

        // new 2024  read cnt bytes and put them in BA, or null after cTimeOut
        // @ cirByteRx cannot use Read to re-read a  word and move the address back when TryToGetResponse
        public async Task<byte[]> ReadBytes_async(int length, uint Qnum = 1)
            {
            // Awaits rather than blocks. Nothing is dequeued unless all length bytes arrive within
            // cTimeOut.
            byte[] rtn = new byte[length];
            int cnt = length;
            var sw = Stopwatch.StartNew();
            while (cirByteRx.Count(Qnum) < cnt) { if (sw.ElapsedMilliseconds >= cTimeOut) return null; await Task.Delay(1); }
            for (int i = 0; i < cnt; i++) rtn[i] = cirByteRx.Deque(Qnum);
            return rtn;
            }
        /// <summary>
        /// The blocking form of ReadBytes_async, with no openState check. On false the queue is
        /// left untouched and bA is unchanged.
        /// </summary>
        public bool ReadBytes(ref byte[] bA, uint Qnum = 1)
            {
            int cnt = bA.Length;
            var sw = Stopwatch.StartNew();
            while (cirByteRx.Count(Qnum) < cnt) { if (sw.ElapsedMilliseconds >= cTimeOut) return false; Task.Delay(1).Wait(); }
            for (int i = 0; i < cnt; i++) bA[i] = cirByteRx.Deque(Qnum);
            return true;
            }

        /// <summary>
        /// OK reports whether the expected text was seen. rtnString holds the text collected so
        /// far, even on failure.
        /// </summary>
        public class SendExpectRtn
            {
            public bool OK = false;
            public string rtnString = "";
            public SendExpectRtn(bool ok, string rtnstring) { OK = ok; rtnString = rtnstring; }
            public SendExpectRtn(bool ok) : this(ok, "") { }
            public SendExpectRtn() : this(false, "") { }
            }

        /// <summary>
        /// Chooses how the collected reply is compared with Expect: ends with, starts with, or
        /// contains.
        /// </summary>
        public enum E_SEcheck { end, start, contain };
        /// <summary>
        /// The Rx queue is cleared only when Send is not empty, so an empty Send can match bytes
        /// that were already queued. After the write, an empty Expect succeeds at once. Otherwise
        /// the reply is built one byte at a time and tested after each byte, until it matches or
        /// Timeout_ms runs out.
        /// </summary>
        public async Task<SendExpectRtn> SendExpect(string Send, string Expect, int Timeout_ms = 1000, E_SEcheck SEtype = E_SEcheck.end, string errStrMessage = "", uint Qnum = 1)
            {
            // clears the input buffer Rx
            if (Send.Length > 0) ClearRx(Qnum);
            // Send the command
            if (Write(Send) != 0)
                {
                if (errStrMessage != "") MessageBox.Show(errStrMessage);
                return new SendExpectRtn(false);
                }
            if (Expect.Length == 0) return new SendExpectRtn(true);
            if (openState != E_OpenState.Open) // test in-between also
                {
                if (errStrMessage != "") MessageBox.Show(errStrMessage);
                return new SendExpectRtn(false);
                }

            StringBuilder rtn = new StringBuilder();
            var sw = System.Diagnostics.Stopwatch.StartNew(); // NEW 2024
            while (sw.ElapsedMilliseconds < Timeout_ms)
                {
                if (BytesinQ(Qnum) > 0)
                    {
                    await Task.Delay(1); // let input complete
                    // The queue was just checked as non-empty, so this Read(1) returns without
                    // waiting. It decodes a single byte each time.
                    rtn.Append(Read(1, Qnum));
                    switch (SEtype)
                        {
                        case E_SEcheck.end:
                            // Example: Expect "OK" with "\r\nOK" received returns true, and
                            // rtnString holds the whole "\r\nOK".
                            if (rtn.ToString().EndsWith(Expect)) return new SendExpectRtn(true, rtn.ToString());
                            break;
                        case E_SEcheck.start:
                            if (rtn.ToString().StartsWith(Expect)) return new SendExpectRtn(true, rtn.ToString());
                            break;
                        case E_SEcheck.contain:
                            if (rtn.ToString().Contains(Expect)) return new SendExpectRtn(true, rtn.ToString());
                            break;
                        default:
                            MessageBox.Show("SendExpect selection type error");
                            break;
                        }
                    }
                else await Task.Delay(1);
                }
            // On timeout the partial reply is returned with OK false.
            if (errStrMessage != "") MessageBox.Show(errStrMessage);
            return new SendExpectRtn(false, rtn.ToString());
            }
#endregion
        }
    }
