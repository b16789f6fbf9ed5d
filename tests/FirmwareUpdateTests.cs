/*
 * Drives the firmware and general download forms end to end. Each test writes a random temp file,
 * pushes it through a form with Run, and then checks what reached the other side. The YModem path
 * is checked block by block against an in-process Receiver over TCP, the COM path against the
 * external rb tool over a socat pseudo-terminal pair, and the raw download against FakePrinter.
 * The last test checks the messages given for a missing file and for a port nobody listens on.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BRITETO.EntLib.Ports;
using BRITETO.Printer;
using JalnoTra;
using Xunit;

namespace Tests
{
    public class FirmwareUpdateTests
    {
        private static string TempFile(int length)
        {
            var content = new byte[length];
            // Seeding with the length gives the same content for the same size on every run. The
            // random name keeps concurrent tests from sharing a file.
            new Random(length).NextBytes(content);
            string path = Path.Combine(Path.GetTempPath(), "fw" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".bin");
            File.WriteAllBytes(path, content);
            return path;
        }

        /// <summary>Shows the form, puts the file in, clicks the button; returns the message texts.</summary>
        private static List<string> Run(Form form, string file, string button)
        {
            form.Show();
            try
            {
                // Find with false searches only direct children, so txtFile must sit on the form
                // itself rather than inside a container.
                form.Controls.Find("txtFile", false)[0].Text = file;
                // The click runs inside Ui.Dismiss, and the list that call returns is what the
                // tests compare against the expected message texts.
                return Ui.Dismiss(() => ((Button)form.Controls.Find(button, false)[0]).PerformClick());
            }
            finally
            {
                // Closing in finally keeps a failed click from leaving the form open for the next
                // test.
                form.Close();
            }
        }

        /// <summary>
        /// A YModem receiver on the first TCP connection: asks with 'C', NAKs data block 1 as
        /// often as told, ACKs the rest and keeps every block (and EOT) as it came.
        /// </summary>
        private sealed class Receiver : IDisposable
        {
            /// <summary>
            /// Port 0 lets the operating system pick a free port, which Port reads back after
            /// Start.
            /// </summary>
            private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            private readonly Thread thread;
            public readonly List<byte[]> Blocks = new List<byte[]>();

            public Receiver(int naks)
            {
                listener.Start();
                // A background thread does not keep the test process alive if the sender never
                // connects.
                thread = new Thread(() => Serve(naks)) { IsBackground = true };
                thread.Start();
            }

            public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

            private void Serve(int naks)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    Stream s = client.GetStream();
                    // Sending YModem.CRC first asks the sender for CRC-checked blocks.
                    s.WriteByte(YModem.CRC);
                    for (int h; (h = s.ReadByte()) >= 0;)
                    {
                        // The first byte decides the size: EOT is read alone, STX carries 1024
                        // data bytes and anything else 128, plus 5 for the header byte, block
                        // number, its complement and two CRC bytes. For example, an STX block is
                        // 1029 bytes.
                        byte[] b = new byte[h == YModem.EOT ? 1 : (h == YModem.STX ? 1024 : 128) + 5];
                        b[0] = (byte)h;
                        // Read may return fewer bytes than asked, so this keeps reading until the
                        // block is full or the stream ends (r is 0).
                        for (int n = 1, r = 1; n < b.Length && r > 0; n += r)
                            r = s.Read(b, n, b.Length - n);
                        Blocks.Add(b);
                        // Only block number 1 can be NAKed, and naks-- runs only once the earlier
                        // conditions hold, so Receiver(1) rejects exactly the first copy.
                        s.WriteByte(b.Length > 1 && b[1] == 1 && naks-- > 0 ? YModem.NAK : YModem.ACK);
                        // After EOT, or after a block 0 whose name starts with a nonzero byte,
                        // another 'C' asks for the next header. A block 0 starting with zero is
                        // the empty header that closes the batch, so serving stops.
                        if (h == YModem.EOT || (b[1] == 0 && b[3] != 0))
                            s.WriteByte(YModem.CRC);
                        else if (b[1] == 0)
                            return;
                    }
                }
            }

            public void Dispose() => listener.Stop();
        }

        [Fact]
        public void Crc16IsTheXModemOne()
        {
            // 0x31C3 is the well-known XMODEM CRC-16 check value for the ASCII digits 1 to 9.
            Assert.Equal(0x31C3, YModem.Crc16(Encoding.ASCII.GetBytes("123456789"), 0, 9));
        }

        [Fact]
        public void UsbFirmwareUpdateSendsTheFileByYModem()
        {
            // 1124 bytes: one 1024-byte block and a last short part of 100 in a 128-byte block.
            string file = TempFile(1124);
            using (var receiver = new Receiver(1))
            {
                BasePrinter printer = PrinterUtility.CreatePrinterObject("PM251");
                printer.SetPortsettings(new TCPIPSettings("127.0.0.1", receiver.Port));
                printer.ReadTimeout = 500;
                List<string> messages = Run(new FormDFUUpdata(printer) { FileType = "YMode" }, file, "btnUpdate");
                // Closing the port before the checks lets the sender finish and release the
                // connection.
                printer.ClosePort();

                Assert.Equal(new[] { MyResources.DownloadSuccess }, messages);
                List<byte[]> blocks = receiver.Blocks;
                // Expected order: header block 0, block 1, block 1 again after the NAK, block 2,
                // the lone EOT byte (4), and the closing empty block 0.
                Assert.Equal(new byte[] { 0, 1, 1, 2, 4, 0 }, blocks.Select(b => b.Length > 1 ? b[1] : b[0]));
                // The header holds the file name, a NUL and the decimal size. Trailing padding
                // zeros are trimmed and one NUL is restored so the comparison includes the
                // terminator.
                Assert.Equal(Path.GetFileName(file) + "\0" + "1124\0", Encoding.ASCII.GetString(blocks[0], 3, 128).TrimEnd('\0') + "\0");
                // The NAKed block came again, the same.
                Assert.Equal(blocks[1], blocks[2]);
                // Every non-EOT block must have a header byte that matches its size, a block
                // number complement that adds up to 255, and a big-endian CRC over its data.
                foreach (byte[] b in blocks.Where(b => b.Length > 1))
                {
                    int size = b.Length - 5;
                    Assert.Equal(size == 128 ? YModem.SOH : YModem.STX, b[0]);
                    Assert.Equal(255 - b[1], b[2]);
                    ushort crc = YModem.Crc16(b, 3, size);
                    Assert.Equal(new[] { (byte)(crc >> 8), (byte)crc }, b.Skip(3 + size));
                }
                Assert.Equal(1024 + 5, blocks[1].Length);
                Assert.Equal(128 + 5, blocks[3].Length);
                // The last block holds 100 file bytes at offsets 3 to 102, so the CPMEOF padding
                // fills the remaining 28 of its 128.
                Assert.Equal(Enumerable.Repeat(YModem.CPMEOF, 28), blocks[3].Skip(103).Take(28));
                // blocks[2], the resent copy, is used, and only the first 100 bytes of the short
                // block belong to the file.
                byte[] data = blocks[2].Skip(3).Take(1024).Concat(blocks[3].Skip(3).Take(100)).ToArray();
                Assert.Equal(File.ReadAllBytes(file), data);
                Assert.All(blocks[5].Skip(3).Take(128), b => Assert.Equal(0, b));
            }
        }

        [Fact]
        public void ComFirmwareUpdateIsReceivedWholeByRb()
        {
            string file = TempFile(3000);
            string dir = Path.Combine(Path.GetTempPath(), "rb" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(dir);
            string near = Path.Combine(dir, "tty1"), far = Path.Combine(dir, "tty2");
            // socat links two raw, non-echoing pseudo-terminals: the form uses near and rb uses
            // far.
            Process socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + near + " pty,raw,echo=0,link=" + far) { UseShellExecute = false });
            Process rb = null;
            try
            {
                // Waits up to about 3 seconds (100 × 30 ms) for socat to create both links.
                for (int i = 0; i < 100 && !(File.Exists(near) && File.Exists(far)); i++)
                    Thread.Sleep(30);
                // exec replaces bash with rb, so the process killed in finally is rb itself. The
                // working directory is where rb writes the received file.
                rb = Process.Start(new ProcessStartInfo("bash", "-c \"exec rb --ymodem -q < " + far + " > " + far + "\"") { UseShellExecute = false, WorkingDirectory = dir });
                List<string> messages = Run(new FormDFUByYModem { ComSetting = near + ",115200,8" }, file, "btnUpdate");

                Assert.Equal(new[] { MyResources.DownloadSuccess }, messages);
                // rb exits by itself once the sender closes the batch.
                Assert.True(rb.WaitForExit(5000));
                Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(Path.Combine(dir, Path.GetFileName(file))));
            }
            finally
            {
                // Processes still running after a failure are killed so they do not hold the
                // pseudo-terminals.
                foreach (Process p in new[] { rb, socat })
                    if (p != null && !p.HasExited)
                        p.Kill();
            }
        }

        [Fact]
        public void GeneralDownloadSendsTheFileAsItIs()
        {
            string file = TempFile(2500);
            using (var fake = new FakePrinter())
            {
                BasePrinter printer = fake.Printer("HD100");
                printer.OpenPort();
                List<string> messages = Run(new FormGDL(printer), file, "btnDownload");
                printer.ClosePort();

                Assert.Equal(new[] { MyResources.DownloadSuccess }, messages);
                // The peer must have received the file's bytes exactly, with nothing added.
                Assert.Equal(File.ReadAllBytes(file), fake.Peer.WaitFor(2500));
            }
        }

        [Fact]
        public void AMissingFileOrAPortThatDoesNotOpenGetsItsMessage()
        {
            string file = TempFile(10);
            string missing = file + ".missing";
            // Starting and stopping a listener yields a port that is briefly free, so a connection
            // to it is refused.
            var closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            int port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            BasePrinter printer = PrinterUtility.CreatePrinterObject("PM251");
            printer.SetPortsettings(new TCPIPSettings("127.0.0.1", port));
            string com = "/nonexistent/ttyS9,115200,8";

            // The file is checked before the port: with both bad, every form reports only
            // loadFileError followed by the path.
            Assert.Equal(new[] { MyResources.loadFileError + missing }, Run(new FormDFUUpdata(printer) { FileType = "YMode" }, missing, "btnUpdate"));
            Assert.Equal(new[] { MyResources.loadFileError + missing }, Run(new FormDFUByYModem { ComSetting = com }, missing, "btnUpdate"));
            Assert.Equal(new[] { MyResources.loadFileError + missing }, Run(new FormGDL(printer), missing, "btnDownload"));
            // With an existing file, the same unreachable port and path give choiceCom from each
            // form.
            Assert.Equal(new[] { MyResources.choiceCom }, Run(new FormDFUUpdata(printer) { FileType = "YMode" }, file, "btnUpdate"));
            Assert.Equal(new[] { MyResources.choiceCom }, Run(new FormDFUByYModem { ComSetting = com }, file, "btnUpdate"));
            Assert.Equal(new[] { MyResources.choiceCom }, Run(new FormGDL(printer), file, "btnDownload"));
        }
    }
}
