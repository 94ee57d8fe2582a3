/*
 * Checks ComV3 end to end against an echoing device for each link kind, and CirBuf on its own.
 * Device starts that device and returns an action that ends it; the theory calls that action in
 * finally, so a failed assert still stops socat or the listener. Most facts use OpenFtdi, whose
 * loopback gives back every byte written, so a write followed by a read shows what ComV3 sends and
 * how it waits, times out and reports a closed link.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace SelleLin.Tests
{
    public class ComV3Tests
    {
        /// <summary>
        /// Any non-empty description opens the FTDI loopback, and the assert makes a failed open
        /// stop the test here rather than at a later read.
        /// </summary>
        static ComV3 OpenFtdi()
        {
            ComV3 com = new ComV3(new ComConnectV3 { comType = ComUtilV3.eComTypes.FTDI, ConnectString = "loopback" });
            Assert.Equal(0, com.Open());
            return com;
        }

        // An echoing device on loopback for each link: a socat pty running cat (RS232), the
        // FTD2XX_NET loopback stand-in (FTDI), a TCP listener (VISA). Returns what ends it.
        static Action Device(ComUtilV3.eComTypes type, out string connectString)
        {
            switch (type)
            {
                case ComUtilV3.eComTypes.RS232:
                    // The RS232 case needs LD_PRELOAD to name ptymodem; without it the test fails
                    // at this assert instead of opening the pty.
                    Assert.Contains("ptymodem", Environment.GetEnvironmentVariable("LD_PRELOAD") ?? "");
                    // A fresh random folder keeps the pty link name from clashing with other runs,
                    // and the returned action deletes it.
                    string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                    Directory.CreateDirectory(dir);
                    connectString = Path.Combine(dir, "tty");
                    // socat joins a raw pty to cat, which writes back what it reads; echo=0 stops
                    // the pty from echoing too, which would return each byte twice.
                    Process socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + connectString + " EXEC:cat") { UseShellExecute = false });
                    // Waits up to 100 × 50 ms = 5 s for the link to appear, then goes on without
                    // failing and leaves the failure to the test's own asserts.
                    for (int i = 0; i < 100 && !File.Exists(connectString); i++) Thread.Sleep(50);
                    // socat is killed and awaited before the folder is deleted, so the process no
                    // longer holds the link.
                    return () => { socat.Kill(); socat.WaitForExit(); Directory.Delete(dir, true); };
                case ComUtilV3.eComTypes.VISA:
                    TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
                    listener.Start();
                    connectString = "TCPIP::127.0.0.1::" + ((IPEndPoint)listener.LocalEndpoint).Port + "::SOCKET";
                    // Accepts exactly one client and echoes it byte by byte until ReadByte returns
                    // -1, that is, until the peer closes.
                    Task.Run(() =>
                    {
                        using (TcpClient client = listener.AcceptTcpClient())
                        {
                            NetworkStream stream = client.GetStream();
                            int b;
                            while ((b = stream.ReadByte()) >= 0) stream.WriteByte((byte)b);
                        }
                    });
                    return listener.Stop;
                // FTDI needs no process: "loopback" is non-empty, so the stub opens, and there is
                // nothing to stop.
                default:
                    connectString = "loopback";
                    return () => { };
            }
        }

        /// <summary>
        /// Runs once per link kind; the same open, line write, line read and close must work over
        /// each of them.
        /// </summary>
        [Theory]
        [InlineData(ComUtilV3.eComTypes.RS232)]
        [InlineData(ComUtilV3.eComTypes.FTDI)]
        [InlineData(ComUtilV3.eComTypes.VISA)]
        public async Task OpenWriteLnReadLn(ComUtilV3.eComTypes type)
        {
            string connectString;
            Action stop = Device(type, out connectString);
            try
            {
                ComV3 com = new ComV3(new ComConnectV3 { comType = type, ConnectString = connectString, BPS = 19200 });
                Assert.Equal(0, com.Open());
                Assert.Equal(0, com.WriteLn("hello ComV3"));
                // The echoed line comes back from ReadLn equal to the text sent, so the reply
                // carries no line ending.
                Assert.Equal("hello ComV3", await com.ReadLn());
                com.Close();
                Assert.Equal(ComV3.E_OpenState.Closed, com.openState);
            }
            finally { stop(); }
        }

        /// <summary>
        /// rtnString shows how far each check reads. The default check succeeds when the reply ends
        /// with "123", after all six bytes; contain stops as soon as "c12" appears, at "abc12";
        /// start stops at "ab". Once a closed link is in place, SendExpect reports not OK.
        /// </summary>
        [Fact]
        public async Task SendExpectChecksEndStartAndContain()
        {
            ComV3 com = OpenFtdi();
            ComV3.SendExpectRtn rtn = await com.SendExpect("abc123", "123");
            Assert.Equal((true, "abc123"), (rtn.OK, rtn.rtnString));
            rtn = await com.SendExpect("abc123", "c12", SEtype: ComV3.E_SEcheck.contain);
            Assert.Equal((true, "abc12"), (rtn.OK, rtn.rtnString));
            rtn = await com.SendExpect("abc123", "ab", SEtype: ComV3.E_SEcheck.start);
            Assert.Equal((true, "ab"), (rtn.OK, rtn.rtnString));
            // the start must match at the start, so a late "ab" only times out
            rtn = await com.SendExpect("xab", "ab", 300, ComV3.E_SEcheck.start);
            // "x" already breaks the start, so the check waits its full 300 ms and returns false
            // with everything read.
            Assert.Equal((false, "xab"), (rtn.OK, rtn.rtnString));
            com.Close();
            Assert.False((await com.SendExpect("abc", "abc")).OK);
        }

        /// <summary>
        /// Read(count, ms) returns a count-long array; bytes that never arrived stay 0, and OK is
        /// false. Here 2 of 3 bytes come in and 200 ms pass.
        /// </summary>
        [Fact]
        public void ReadTimesOutWithWhatArrived()
        {
            ComV3 com = OpenFtdi();
            com.Write(new byte[] { 1, 2 });
            (byte[] BA, bool OK) rd = com.Read(3, 200);
            Assert.False(rd.OK);
            Assert.Equal(new byte[] { 1, 2, 0 }, rd.BA);
            com.Write(new byte[] { 3, 4 });
            byte[] buf = new byte[2];
            // Read(ref buf, ms) reads buf.Length bytes, here 2, and reports true once they are all
            // in.
            Assert.True(com.Read(ref buf, 1000));
            Assert.Equal(new byte[] { 3, 4 }, buf);
            com.Close();
            // Reading from a closed link gives a null array instead of zeros.
            Assert.Null(com.Read(1, 100).BA);
        }

        /// <summary>
        /// ReadBytes takes as many bytes as the array holds. Of the five bytes written, three go to
        /// bA and two to ReadBytes_async, which leaves the queue at 0.
        /// </summary>
        [Fact]
        public async Task ReadBytesWaitsForTheCount()
        {
            ComV3 com = OpenFtdi();
            com.Write(Encoding.ASCII.GetBytes("abcde"));
            byte[] bA = new byte[3];
            Assert.True(com.ReadBytes(ref bA));
            Assert.Equal("abc", Encoding.ASCII.GetString(bA));
            Assert.Equal("de", Encoding.ASCII.GetString(await com.ReadBytes_async(2)));
            Assert.Equal(0, com.BytesinQ());
            // too few bytes: false after cTimeOut, not a wait for ever
            com.cTimeOut = 200;
            // bA still holds 3, but only one byte is queued, so the read can only end through
            // cTimeOut.
            com.Write(1);
            Task<bool> read = Task.Run(() => com.ReadBytes(ref bA));
            // The 5 s delay keeps a hung read from hanging the test; if the delay finishes first,
            // Assert.Same fails.
            Assert.Same(read, await Task.WhenAny(read, Task.Delay(5000)));
            Assert.False(await read);
            com.Close();
        }

        /// <summary>
        /// WritePaceAsync returns 0 once all five bytes are sent in order, and 1 when the link is
        /// closed.
        /// </summary>
        [Fact]
        public async Task WritePaceAsyncSendsAllInOrder()
        {
            ComV3 com = OpenFtdi();
            Assert.Equal(0, await com.WritePaceAsync(new byte[] { 1, 2, 3, 4, 5 }));
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, com.Read(5, 1000).BA);
            com.Close();
            Assert.Equal(1, await com.WritePaceAsync(new byte[] { 1 }));
        }

        /// <summary>
        /// The FTDI loopback shows RTS as CTS and DTR as CD. The tuple's first item follows RTS and
        /// its second follows DTR, and (true, true) straight after Open shows that Open raised both
        /// lines.
        /// </summary>
        [Fact]
        public void RtsAndDtrShowInTheModemStatus()
        {
            ComV3 com = OpenFtdi();
            Assert.Equal((true, true), com.getModemStatus());
            com.RTS(false);
            Assert.Equal((false, true), com.getModemStatus());
            com.DTR(false);
            com.RTS(true);
            Assert.Equal((true, false), com.getModemStatus());
            com.Close();
        }

        [Fact]
        public void FtdiOpenWithNoConnectStringReturns1()
        {
            // With an empty ConnectString the stub reports FT_DEVICE_NOT_FOUND, and Open turns
            // that into 1.
            Assert.Equal(1, new ComV3(new ComConnectV3 { comType = ComUtilV3.eComTypes.FTDI }).Open());
        }

        /// <summary>
        /// Trace: after 1, 2, 3 are enqueued, queue 1 reads two bytes and queue 2 reads one, which
        /// leaves counts 1 and 2. Clear(1) moves queue 1 to written = 3. Queue 3 has never read, so
        /// it starts at cleared = 0 and counts 3. Clear(0) sets cleared to 4 and forgets every
        /// position.
        /// </summary>
        [Fact]
        public void CirBufQueuesReadTheSameBytes()
        {
            CirBuf buf = new CirBuf();
            foreach (byte b in new byte[] { 1, 2, 3 }) buf.Enque(b);
            Assert.Equal(1, buf.Deque(1));
            Assert.Equal(1, buf.Deque(2));
            Assert.Equal(2, buf.Deque(1));
            Assert.Equal((1, 2), (buf.Count(1), buf.Count(2)));
            buf.Clear(1);
            Assert.Equal((0, 2, 3), (buf.Count(1), buf.Count(2), buf.Count(3)));
            buf.Enque(4);
            Assert.Equal(4, buf.Deque(1));
            buf.Clear(0);
            Assert.Equal((0, 0, 0), (buf.Count(1), buf.Count(2), buf.Count(3)));
        }
    }
}
