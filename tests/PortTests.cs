/*
 * Exercises port objects that PortUtility builds from each settings class. TCP ports run against a
 * LoopbackPeer, a temp file stands in for a parallel device, and a pseudo-terminal bridged to TCP
 * by socat serves as a serial port. Most tests open the port, write, read back or watch the peer,
 * and close the port in a finally block. The last test checks that BaseLogger writes an exception
 * chain to its file.
 */
using System;
using System.IO;
using BRITETO.EntLib.Ports;
using BRITETO.ProvideBase;
using Xunit;

namespace Tests
{
    public class PortTests
    {
        [Fact]
        public void TcpPortFromPortUtilityWritesAndReadsBytes()
        {
            using (var peer = new LoopbackPeer(data => new byte[] { 0x10, 0x20, 0x30 }))
            {
                // The peer answers every chunk with the same three bytes.
                IPort port = PortUtility.CreatePortObjectFromPortSettins(new TCPIPSettings("127.0.0.1", peer.Port));
                Assert.Equal("TCPIP", port.PortType);
                port.OpenPort();
                try
                {
                    port.WriteData(new byte[] { 0x1d, 0x61, 0xff }, 0, 3);
                    byte[] buffer = new byte[8];
                    int n = 0;
                    // A read may return fewer bytes than asked for, so it is repeated at the
                    // advancing offset until all three replies are in.
                    while (n < 3)
                        n += port.ReadData(buffer, n, buffer.Length - n);
                    Assert.Equal(new byte[] { 0x10, 0x20, 0x30 }, new ArraySegment<byte>(buffer, 0, 3));
                    // WaitFor confirms the write reached the peer, independent of the reply read
                    // above.
                    Assert.Equal(new byte[] { 0x1d, 0x61, 0xff }, peer.WaitFor(3));
                }
                finally
                {
                    port.ClosePort();
                }
                Assert.False(port.IsOpen);
            }
        }

        [Fact]
        public void ReadWithNoReplyThrowsTimeoutAndPollReturnsZero()
        {
            using (var peer = new LoopbackPeer())
            {
                IPort port = PortUtility.CreatePortObjectFromPortSettins(new TCPIPSettings("127.0.0.1", peer.Port));
                // Set before opening, so the blocking read below gives up after 200 ms, since the
                // peer never answers.
                port.ReadTimeout = 200;
                port.OpenPort();
                try
                {
                    Assert.Throws<TimeoutException>(() => port.ReadData(new byte[4], 0, 4));
                    // With false as the last argument the read returns 0 when nothing has arrived
                    // instead of throwing.
                    Assert.Equal(0, port.ReadData(new byte[4], 0, 4, false));
                }
                finally
                {
                    port.ClosePort();
                }
            }
        }

        [Fact]
        public void AsyncReceiveRaisesDataReceived()
        {
            using (var peer = new LoopbackPeer(data => new byte[] { 0x4F, 0x4B }))
            {
                IPort port = PortUtility.CreatePortObjectFromPortSettins(new TCPIPSettings("127.0.0.1", peer.Port));
                byte[] got = null;
                var done = new System.Threading.ManualResetEvent(false);
                // The handler and the asynchronous mode are both set before opening. The event is
                // signalled from the receiving side, and the test waits up to three seconds for
                // it.
                port.DataReceived += e => { got = e.BytesReceived; done.Set(); };
                port.ReceiveDataAsync = true;
                port.OpenPort();
                try
                {
                    port.WriteData(new byte[] { 0x01 }, 0, 1);
                    Assert.True(done.WaitOne(3000));
                    Assert.Equal(new byte[] { 0x4F, 0x4B }, got);
                }
                finally
                {
                    port.ClosePort();
                }
            }
        }

        [Fact]
        public void FailedOpenRaisesError()
        {
            int free;
            // The peer is disposed at once, so its port is left free and nothing accepts the
            // connection.
            using (var peer = new LoopbackPeer())
                free = peer.Port;
            IPort port = PortUtility.CreatePortObjectFromPortSettins(new TCPIPSettings("127.0.0.1", free));
            bool error = false;
            // The failed open must both throw and raise Error.
            port.Error += (s, e) => error = true;
            Assert.ThrowsAny<Exception>(() => port.OpenPort());
            Assert.True(error);
        }

        [Fact]
        public void EachSettingsClassRoundTripsItsConfigureString()
        {
            var tcp = new TCPIPSettings();
            tcp.SetByConfigureString(new TCPIPSettings("127.0.0.1", 9101).GenConfigureString());
            Assert.Equal("127.0.0.1,9101", tcp.GenConfigureString());

            var com = new SerialPortSettings();
            // For the serial, USB and parallel settings, the parsed properties are compared
            // instead of the string.
            com.SetByConfigureString(new SerialPortSettings("/tmp/ttyPRN", SerialPortBaudRates.BaudRate_115200, SerialPortDatabits.SeventBits).GenConfigureString());
            Assert.Equal("/tmp/ttyPRN", com.PortName);
            Assert.Equal(SerialPortBaudRates.BaudRate_115200, com.BaudRate);
            Assert.Equal(SerialPortDatabits.SeventBits, com.DataBits);

            var usb = new USBSettings();
            usb.SetByConfigureString(new USBSettings("/tmp/ttyPRN", true).GenConfigureString());
            Assert.Equal("/tmp/ttyPRN", usb.DevicePath);
            Assert.True(usb.IsUsbLPT);

            var lpt = new ParallelPortSettings();
            lpt.SetByConfigureString(new ParallelPortSettings("/tmp/ttyPRN").GenConfigureString());
            Assert.Equal("/tmp/ttyPRN", lpt.DevicePath);
        }

        [Fact]
        public void PortUtilityBuildsThePortThatFitsTheSettings()
        {
            Assert.Equal("COM", PortUtility.CreatePortObjectFromPortSettins(new SerialPortSettings()).PortType);
            IPort usb = PortUtility.CreatePortObjectFromPortSettins(new USBSettings("/tmp/x", true));
            // A USB port built with the LPT flag keeps the flag and reports no bidirectional
            // support.
            Assert.True(usb is USBObject && ((USBObject)usb).IsUsbLPT && !usb.SupportBidi);
            Assert.True(PortUtility.CreatePortObjectFromPortSettins(new ParallelPortSettings()) is ParallelPortObject);
        }

        [Fact]
        public void DevicePathPortWritesToTheFile()
        {
            // GetTempFileName creates an empty file, so the bytes read back are exactly those
            // written.
            string path = Path.GetTempFileName();
            try
            {
                IPort port = PortUtility.CreatePortObjectFromPortSettins(new ParallelPortSettings(path));
                port.OpenPort();
                port.WriteData(new byte[] { 0x1b, 0x40 }, 0, 2);
                port.ClosePort();
                Assert.Equal(new byte[] { 0x1b, 0x40 }, File.ReadAllBytes(path));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void DevicePortOpenedAgainOnTheSameTerminalGetsEachReply()
        {
            // A random name under the temp folder, used for socat's link to the pseudo-terminal.
            string pty = Path.Combine(Path.GetTempPath(), "pty" + Guid.NewGuid().ToString("N").Substring(0, 8));
            using (var peer = new LoopbackPeer(chunk => new byte[] { 0x12 }))
            using (var socat = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("socat", "pty,raw,echo=0,link=" + pty + " tcp:127.0.0.1:" + peer.Port) { UseShellExecute = false }))
            {
                // socat creates the link asynchronously; the loop waits up to 100 × 30 ms = 3 s
                // for it to appear.
                for (int i = 0; i < 100 && !File.Exists(pty); i++)
                    System.Threading.Thread.Sleep(30);
                // The first port's reader is still blocked on the terminal when the next port
                // opens it (as the printer builds its port anew); the reply belongs to the new port.
                for (int i = 0; i < 3; i++)
                {
                    // A new port object each round must get its own one-byte reply, even though
                    // the earlier port's reader may still hold the terminal.
                    IPort port = PortUtility.CreatePortObjectFromPortSettins(new SerialPortSettings(pty, SerialPortBaudRates.BaudRate_9600, SerialPortDatabits.EightBits));
                    port.OpenPort();
                    port.WriteData(new byte[] { 0x10, 0x04, 0x01 }, 0, 3);
                    byte[] reply = new byte[1];
                    Assert.Equal(1, port.ReadData(reply, 0, 1, true));
                    Assert.Equal(0x12, reply[0]);
                    port.ClosePort();
                }
                // Killed explicitly, because disposing the Process object does not end socat.
                socat.Kill();
            }
        }

        [Fact]
        public void BaseLoggerWritesAnExceptionToItsFile()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // With false and 0 the name is just the folder plus "Error.log".
                string file = BaseLogger.CombineLogFileFullName(dir, "Error", "log", false, 0);
                Assert.Equal(Path.Combine(dir, "Error.log"), file);
                ILogger logger = new BaseLogger(file);
                try { throw new ExceptionData(new Exception("inner"), "outer", ExceptionAction.All); }
                catch (Exception ex) { logger.WriteExceptionInfo(ex); }
                string text = File.ReadAllText(file);
                // The log must name both the outer and the inner exception with their messages,
                // and the stack trace places this test method in it.
                Assert.Contains("BRITETO.ProvideBase.ExceptionData: outer", text);
                Assert.Contains("System.Exception: inner", text);
                Assert.Contains("BaseLoggerWritesAnExceptionToItsFile", text);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
