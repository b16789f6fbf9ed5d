/*
 * Checks that BasePrinter methods put the expected bytes on the wire and turn replies into the
 * expected results, using a FakePrinter whose On calls pair the leading bytes of a request with a
 * reply and, where given, a request length or a function of the bytes received. Each test builds a
 * fake, gets a printer for a model name from fake.Printer, calls one or more methods and compares
 * fake.Requests or the bytes in fake.Peer with hand-built frames. Font tests compute
 * acknowledgements with FrameAck and record download notices through Record, and file-based tests
 * write temporary files and delete them in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using BRITETO.Printer;
using BRITETO.ProvideBase;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test builds its own FakePrinter inside a using block, so no printer, port or reply
    /// table is shared between tests.
    /// </summary>
    public class PrinterTests
    {
        /// <summary>
        /// Reply registered for the commands that start the font downloads, ahead of their data
        /// frames.
        /// </summary>
        private static readonly byte[] Ok = { 0x4F, 0x4B };

        private static byte[] Ascii(string text) => Encoding.ASCII.GetBytes(text);

        /// <summary>
        /// Joins the arrays in argument order, e.g. Concat({1,2},{3}) gives {1,2,3}.
        /// </summary>
        private static byte[] Concat(params byte[][] parts) => parts.SelectMany(p => p).ToArray();

        /// <summary>The font frame acknowledgement BasePrinter.FontDownload.cs checks: bytes 0-7, 00 00, their sum.</summary>
        private static byte[] FrameAck(byte[] frame)
        {
            byte[] ack = new byte[12];
            Array.Copy(frame, ack, 8);
            // Bytes 8 and 9 of the new array are still zero, so taking ten bytes sums just the
            // eight copied ones; e.g. if bytes 0-7 were DD CC BB AA 01 00 00 00 the sum is 783 =
            // 0x030F, stored low byte first as 0F 03 at 10 and 11.
            int sum = ack.Take(10).Sum(b => b);
            ack[10] = (byte)sum;
            ack[11] = (byte)(sum >> 8);
            return ack;
        }

        private static void Record(BasePrinter printer, List<DownloadNoticeEventType> types)
        {
            var control = new Control();
            // Reading Handle makes WinForms create the control's window handle on the test thread
            // before the control is passed to SetDownloadEvent.
            IntPtr handle = control.Handle;
            // Each notice adds its EventType to the list, so tests can compare the full order of
            // events.
            printer.SetDownloadEvent(control, e => types.Add(e.EventType));
        }

        private static string TempFile(byte[] content)
        {
            // GetTempFileName creates an empty file with a unique name, which WriteAllBytes then
            // overwrites; every caller deletes it in a finally block.
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, content);
            return path;
        }

        [Fact]
        public void ProtocolQueryProbesATwoProtocolModel()
        {
            // Both printers share one fake that answers 1B 1B 08 with 01, yet DP-24 yields 1 and
            // TP805 yields 0, so the model name given to fake.Printer decides the result, not the
            // reply alone.
            using (var fake = new FakePrinter().On(new byte[] { 0x1b, 0x1b, 0x08 }, new byte[] { 0x01 }))
            {
                Assert.Equal(1, fake.Printer("DP-24").QueryProtocol());
                Assert.Equal(0, fake.Printer("TP805").QueryProtocol());
            }
            // A byte that names no known protocol counts as ESC.
            using (var odd = new FakePrinter().On(new byte[] { 0x1b, 0x1b, 0x08 }, new byte[] { 0x37 }))
                Assert.Equal(0, odd.Printer("DP-24").QueryProtocol());
        }

        [Fact]
        public void PrintTextSendsTextFeedsAndCut()
        {
            using (var fake = new FakePrinter())
            {
                BasePrinter printer = fake.Printer("TP805");
                printer.PrintText("Hello", "ASCII", 2, true);
                // With two feeds the text is followed by two CRLF pairs, so the expected stream is
                // 2 + 9 + 4 = 15 bytes: the 1B 53 prefix, "Hello\r\n\r\n" and the four-byte cut
                // sequence.
                byte[] expected = Concat(new byte[] { 0x1b, 0x53 }, Ascii("Hello\r\n\r\n"), new byte[] { 0x1d, 0x56, 0x42, 0x01 });
                Assert.Equal(expected, fake.Peer.WaitFor(expected.Length));
                // The test never opened the port, and PrintText leaves it closed when it returns.
                Assert.False(printer.IsPortOpen);
            }
        }

        [Fact]
        public void SimpleCommandIsAnsweredAndRead()
        {
            using (var fake = new FakePrinter().On(new byte[] { 0x10, 0x04, 0x01 }, new byte[] { 0x16 }))
            {
                BasePrinter printer = fake.Printer("TP805");
                // The test opens the port itself, so it stays open from SendSimpleCommand through
                // ReadData and the 0x16 reply is read on the same connection.
                printer.OpenPort();
                printer.SendSimpleCommand(Command.PRINTER_STATUS);
                byte[] reply = new byte[1];
                Assert.Equal(1, printer.ReadData(ref reply, 0, 1));
                Assert.Equal(0x16, reply[0]);
                printer.ClosePort();
            }
        }

        [Fact]
        public void HardwareInfoAndDipAreReadAndWritten()
        {
            // The last argument of the SET_DIP entry, 5, matches the five-byte request the DIP
            // write produces.
            using (var fake = new FakePrinter()
                .On(new byte[] { 0x1F, 0x1B, (byte)Command.GET_HARDWARE_SETTING }, new byte[] { 0x11, 0x22, 0x33, 0x44 })
                .On(new byte[] { 0x1F, 0x1B, (byte)Command.SET_DIP }, new byte[] { 0x00, 0x00 }, 5))
            {
                BasePrinter printer = fake.Printer("TP805");
                Assert.Equal(new byte[] { 0x11, 0x22, 0x33, 0x44 }, printer.GetPrinterHardwareInfo(Command.GET_HARDWARE_SETTING));
                byte[] dip = { 0, 0, 0, 0x5A, 0xA5 };
                printer.SetPrinterDIPInfoAndCheck(dip, Command.SET_DIP, new byte[2]);
                // Of the five DIP bytes only the last two, 5A and A5, follow the three-byte header
                // in the request.
                Assert.Equal(new byte[] { 0x1F, 0x1B, (byte)Command.SET_DIP, 0x5A, 0xA5 }, fake.Requests.Last());
                // The port was opened and closed inside the two calls above.
                Assert.False(printer.IsPortOpen);

                // No reply is registered for GET_DIP, and the failure surfaces as an ExceptionData
                // whose ExceptionAction is All.
                ExceptionData error = Assert.Throws<ExceptionData>(() => printer.GetPrinterHardwareInfo(Command.GET_DIP));
                Assert.Equal(ExceptionAction.All, error.ExceptionAction);
            }
        }

        [Fact]
        public void DeviceInfoIsReadAndIdSnWrittenWithHardwareSettingsAndChecksum()
        {
            // The four hardware-setting bytes reach the 259-byte SET_ID_SN command, whose length
            // the entry expects; its 00 reply lets SetIDSNPNFI return true, unlike the 01 reply in
            // the next test.
            var fake = new FakePrinter()
                .On(new byte[] { 0x1F, 0x1B, (byte)Command.GET_HARDWARE_SETTING }, new byte[] { 1, 2, 3, 4 })
                .On(new byte[] { 0x1F, 0x1B, (byte)Command.SET_ID_SN }, new byte[] { 0x00 }, 259)
                .On(new byte[] { 0x1F, 0x1B, (byte)Command.GET_INTERFACE_BOARD }, new byte[] { 0x07 });
            using (fake)
            {
                Assert.Equal(0x07, fake.Printer("TP805").GetInterfaceBoardInfo(Command.GET_INTERFACE_BOARD));
                Assert.True(fake.Printer("TP805").SetIDSNPNFI("ID01", "SN02", "TP805", "Maker"));
                byte[] command = fake.Requests.Last();
                Assert.Equal(259, command.Length);
                // The fields sit 32 bytes apart after the three-byte header: ID at 3, SN at 35,
                // then the fourth argument (Maker) at 67 and the third (TP805) at 99, so the last
                // two arguments land in swapped order.
                Assert.Equal("ID01", Encoding.ASCII.GetString(command, 3, 4));
                Assert.Equal("SN02", Encoding.ASCII.GetString(command, 35, 4));
                Assert.Equal("Maker", Encoding.ASCII.GetString(command, 67, 5));
                Assert.Equal("TP805", Encoding.ASCII.GetString(command, 99, 5));
                // Bytes 131-134 repeat the GET_HARDWARE_SETTING reply.
                Assert.Equal(new byte[] { 1, 2, 3, 4 }, command.Skip(131).Take(4));
                // The checksum covers only bytes 3 to 134, the four fields and the hardware bytes,
                // summed and cut to 16 bits; it is stored low byte first at 257 and high byte at
                // 258.
                int sum = command.Skip(3).Take(132).Sum(b => b) & 0xFFFF;
                Assert.Equal(sum, command[257] + command[258] * 256);
            }
        }

        [Fact]
        public void IdAndSnRefusedByThePrinterIsASettingError()
        {
            var fake = new FakePrinter()
                .On(new byte[] { 0x1F, 0x1B, (byte)Command.GET_HARDWARE_SETTING }, new byte[] { 1, 2, 3, 4 })
                .On(new byte[] { 0x1F, 0x1B, (byte)Command.SET_ID_SN }, new byte[] { 0x01 }, 259);
            using (fake)
            {
                // A 01 reply makes SetIDSNPNFI throw SettingError rather than return false, after
                // the 259-byte command has gone out six times.
                ExceptionData error = Assert.Throws<ExceptionData>(() => fake.Printer("TP805").SetIDSNPNFI("ID01", "SN02", "TP805", "Maker"));
                Assert.Equal(BRITETO.Printer.PrinterConfigure.ResourceMine.SettingError, error.Message);
                Assert.Equal(6, fake.Requests.Count(r => r.Length == 259));
            }
        }

        [Fact]
        public void IdOrSnFieldClosesOnlyAPortItOpened()
        {
            using (var fake = new FakePrinter())
            {
                BasePrinter printer = fake.Printer("TP805");
                // Without an open port each call opens one and closes it again; after OpenPort
                // below, both calls leave the port open.
                printer.SetDeviceAnyInfo("ID01", Command.SET_ID);
                Assert.False(printer.IsPortOpen);
                printer.SetDeviceAnyInfoTSC("SN02", Command.SET_SN_TSC, 3);
                Assert.False(printer.IsPortOpen);
                printer.OpenPort();
                printer.SetDeviceAnyInfo("ID01", Command.SET_ID);
                printer.SetDeviceAnyInfoTSC("SN02", Command.SET_SN_TSC, 3);
                Assert.True(printer.IsPortOpen);
                printer.ClosePort();
                // The four writes together come to 4 * 35 = 140 bytes at the peer.
                Assert.Equal(4 * 35, fake.Peer.WaitFor(4 * 35).Length);
            }
        }

        [Fact]
        public void ImagesAreListedDeletedAndSpaceQueried()
        {
            // Each request is 1D 28 4C, then a two-byte little-endian count of the bytes that
            // follow: 04 00 before 30 40 4B 43, 02 00 before 30 33. The list reply is three bytes,
            // then two-byte key codes, then a zero, yielding 01 and 02 here. The delete commands
            // get no reply (null), and 9 and 10 are their request lengths.
            var fake = new FakePrinter()
                .On(new byte[] { 0x1D, 0x28, 0x4C, 0x04, 0x00, 0x30, 0x40, 0x4B, 0x43 }, Concat(Ascii("7r@0102"), new byte[] { 0 }))
                .On(new byte[] { 0x1D, 0x28, 0x4C, 0x02, 0x00, 0x30, 0x33 }, Concat(Ascii("7151234"), new byte[] { 0 }))
                .On(new byte[] { 0x1D, 0x28, 0x4C, 0x04, 0x00, 0x30, 0x42 }, null, 9)
                .On(new byte[] { 0x1D, 0x28, 0x4C, 0x05, 0x00, 0x30, 0x41 }, null, 10);
            using (fake)
            {
                BasePrinter printer = fake.Printer("TP805");
                List<byte[]> images = printer.GetImageList();
                Assert.Equal(new[] { "01", "02" }, images.Select(kc => Encoding.ASCII.GetString(kc)));

                printer.OpenPort();
                // The space reply "7151234" ends in a zero byte; after its first two characters
                // the remaining digits 51234 are returned as the number.
                Assert.Equal(51234, printer.ImageQuerySpace());
                // The two key-code bytes follow the 30 42 command, giving 1D 28 4C 04 00 30 42 30
                // 31.
                printer.DeleteOneImage((byte)'0', (byte)'1');
                printer.DeleteAllImage();
                printer.ClosePort();
                // Waits until all four requests have arrived: 9 + 7 from the list and space
                // queries plus 9 + 10 for the two deletes, 35 bytes in all.
                fake.Peer.WaitFor(Concat(fake.Requests.Take(2).ToArray()).Length + 19);
                Assert.Equal(new byte[] { 0x1D, 0x28, 0x4C, 0x04, 0x00, 0x30, 0x42, 0x30, 0x31 }, fake.Requests[2]);
                Assert.Equal(new byte[] { 0x1D, 0x28, 0x4C, 0x05, 0x00, 0x30, 0x41, 0x43, 0x4C, 0x52 }, fake.Requests[3]);
            }
        }

        [Fact]
        public void FontDownloadSendsAcknowledgedFramesAndReportsProgress()
        {
            // 3000 bytes split into a 2048-byte first frame and a 952-byte second one; the fake's
            // length function gives 2060 for every frame, and FrameAck builds each answer.
            byte[] font = Enumerable.Range(0, 3000).Select(i => (byte)('0' + i % 10)).ToArray();
            string file = TempFile(font);
            var fake = new FakePrinter()
                .On(new byte[] { 0x12, 0x46 }, Ok)
                .On(new byte[] { 0xDD, 0xCC, 0xBB, 0xAA }, b => 2060, FrameAck);
            try
            {
                using (fake)
                {
                    BasePrinter printer = fake.Printer("TP805");
                    var events = new List<DownloadNoticeEventType>();
                    Record(printer, events);
                    Assert.True(printer.DownloadFonts(file));

                    // Frames start with DD; byte 4 holds the frame index, bytes 8-9 the payload
                    // length low byte first (952 is B8 03), and the payload begins at byte 10.
                    List<byte[]> frames = fake.Requests.Where(r => r[0] == 0xDD).ToList();
                    Assert.Equal(2, frames.Count);
                    Assert.Equal(font.Take(2048), frames[0].Skip(10).Take(2048));
                    Assert.Equal(952, frames[1][8] + frames[1][9] * 256);
                    Assert.Equal(1, frames[1][4]);
                    Assert.Equal(new[] {
                        DownloadNoticeEventType.CountPackets, DownloadNoticeEventType.OpenPort, DownloadNoticeEventType.StartDownload,
                        DownloadNoticeEventType.Downloading, DownloadNoticeEventType.CompleteOnePacket, DownloadNoticeEventType.CompleteOnePacket,
                        DownloadNoticeEventType.ClosePort, DownloadNoticeEventType.DownloadCompleteSuccessful }, events.ToArray());
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void FontFrameWithAWrongAcknowledgementIsSentAgainThenFails()
        {
            // A ten-byte file fits in one frame, so every acknowledgement belongs to frame 0.
            string file = TempFile(Ascii("0123456789"));
            int sends = 0;
            var fake = new FakePrinter()
                .On(new byte[] { 0x12, 0x46 }, Ok)
                .On(new byte[] { 0xDD, 0xCC, 0xBB, 0xAA }, b => 2060, frame =>
                {
                    byte[] ack = FrameAck(frame);
                    // The first two acknowledgements carry a wrong checksum byte; the frame is
                    // sent again each time and the third copy is accepted, so the download still
                    // succeeds.
                    if (++sends < 3)
                        ack[10]++;
                    return ack;
                });
            try
            {
                using (fake)
                {
                    Assert.True(fake.Printer("TP805").DownloadFonts(file));
                    Assert.Equal(3, sends);
                }
                // Starting from -100 makes the second run's count read -100 + 4 = -96, four sends
                // of the single frame before DownloadFonts gives up.
                sends = -100;
                var events = new List<DownloadNoticeEventType>();
                // A twelve-byte zero reply never matches FrameAck, whose first bytes copy the
                // frame's DD CC BB AA.
                using (fake = new FakePrinter()
                    .On(new byte[] { 0x12, 0x46 }, Ok)
                    .On(new byte[] { 0xDD, 0xCC, 0xBB, 0xAA }, b => 2060, frame => { sends++; return new byte[12]; }))
                {
                    BasePrinter printer = fake.Printer("TP805");
                    Record(printer, events);
                    Assert.False(printer.DownloadFonts(file));
                    Assert.Equal(-96, sends);
                    Assert.Contains(DownloadNoticeEventType.Error, events);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void LabelAndUserFontDownloadsFailWhenAMiddleFrameIsNeverAccepted()
        {
            // 5000 bytes give three frames of 2048, 2048 and 904 bytes, with indexes 0, 1 and 2.
            string file = TempFile(Enumerable.Range(0, 5000).Select(i => (byte)i).ToArray());
            // The two ASCII commands start the label font and user font downloads; both then use
            // the same DD CC BB AA frames, and only frame 1 gets a wrong checksum.
            var fake = new FakePrinter()
                .On(Ascii("ZZZFONTDL "), Ok)
                .On(Ascii("\u001B\u001C& V1 do \"userfont_download\" \"F1\"\r\n"), Ok)
                .On(new byte[] { 0xDD, 0xCC, 0xBB, 0xAA }, b => 2060, frame =>
                {
                    byte[] ack = FrameAck(frame);
                    if (frame[4] == 1)
                        ack[10]++;
                    return ack;
                });
            try
            {
                using (fake)
                {
                    Assert.False(fake.Printer("TP805").DownloadFontsTSC(file, "Font"));
                    // Both methods return false rather than throwing when a frame is never
                    // accepted.
                    Assert.False(fake.Printer("TP805").DownloadUserFont(file, "F1"));
                    // Each download tried the second of its three frames 4 times and stopped there.
                    Assert.Equal(8, fake.Requests.Count(r => r[0] == 0xDD && r[4] == 1));
                    Assert.DoesNotContain(fake.Requests, r => r[0] == 0xDD && r[4] == 2);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ImageDownloadInGModeSendsHeaderAndBitmap()
        {
            // A black 64 x 32 bitmap saved as .bmp gives 64 * 32 / 8 = 256 bitmap bytes.
            string file = Path.GetTempFileName() + ".bmp";
            using (var bmp = new System.Drawing.Bitmap(64, 32))
            {
                using (var g = System.Drawing.Graphics.FromImage(bmp))
                    g.Clear(System.Drawing.Color.Black);
                bmp.Save(file);
            }
            try
            {
                using (var fake = new FakePrinter())
                {
                    BasePrinter printer = fake.Printer("TP805");
                    var events = new List<DownloadNoticeEventType>();
                    Record(printer, events);
                    Assert.True(printer.DownloadImagesGMode(new[] { file }, true, false, new byte[0]));
                    // The whole download is 11 + 256 = 267 bytes, and bytes 3-4 hold that length
                    // low byte first, 0B 01.
                    byte[] sent = fake.Peer.WaitFor(11 + 64 * 32 / 8);
                    Assert.Equal(11 + 64 * 32 / 8, sent[3] + sent[4] * 256);
                    Assert.Equal(new byte[] { (byte)'0', (byte)'0' }, sent.Skip(8).Take(2));
                    // Bytes 8-9 are two ASCII '0' characters and bytes 11-14 give width 64 and
                    // height 32 as 16-bit little-endian values.
                    Assert.Equal(new byte[] { 64, 0, 32, 0 }, sent.Skip(11).Take(4));
                    Assert.Equal(DownloadNoticeEventType.DownloadCompleteSuccessful, events.Last());
                    Assert.Contains(DownloadNoticeEventType.CompleteOnePacket, events);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void SdFileDownloadAsksThePacketSizeAndCarriesTheCrc32()
        {
            string file = TempFile(Ascii("123456789"));
            byte[] head = Ascii("\u001B\u001C& V1 do \"ota\"\r\n");
            // The first entry answers a request starting with the same 1F 4B 52 as Command_Key
            // reads, replying 00 02. The frame entry cannot know its length until 25 bytes have
            // arrived; then the 32-bit value at bytes 21-24 is the payload length, and the frame
            // is 29 bytes plus that payload.
            var fake = new FakePrinter()
                .On(new byte[] { 0x1F, 0x4B, 0x52, 16, 0, 1, 2 }, new byte[] { 0x00, 0x02 })
                .On(head, b => b.Length < 25 ? int.MaxValue : 29 + BitConverter.ToInt32(b, 21), b => new byte[] { 0x1B, 0x1C, 0x26, 0, 0, 0, 0, 0 });
            try
            {
                using (fake)
                {
                    Assert.True(fake.Printer("TP80BE").q2p9z2a7(file));
                    byte[] frame = fake.Requests.Last();
                    // A nine-byte file gives a 29 + 9 = 38-byte frame.
                    Assert.Equal(29 + 9, frame.Length);
                    // 0xCBF43926 is the standard CRC-32 check value for the ASCII digits
                    // 123456789, stored little-endian at bytes 25-28 just before the file data.
                    Assert.Equal(0xCBF43926u, BitConverter.ToUInt32(frame, 25));
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void LabelSettingsAreWrittenAndReadBackOrMinusOne()
        {
            using (var fake = new FakePrinter().On(new byte[] { 0x1F, 0x1B, 0x6C, 0x06 }, new byte[] { 0x23 }))
            {
                BasePrinter printer = fake.Printer("TP805", 200);
                // SetLabelFeed(40) sends 1F 1B 4C 05 followed by the single byte 40.
                printer.SetLabelFeed(40);
                // DownLoadLabelText prefixes the text with 1F 1B 54 and its length as two bytes,
                // low first: 05 00 for "Lot 7".
                printer.DownLoadLabelText("Lot 7");
                Assert.Equal(0x23, printer.GetLabelCounterNumberSize());
                // No reply is registered for the feed query, and GetLabelFeed returns -1 instead
                // of throwing.
                Assert.Equal(-1, printer.GetLabelFeed());
                byte[] expected = Concat(new byte[] { 0x1F, 0x1B, 0x4C, 0x05, 40, 0x1F, 0x1B, 0x54, 5, 0 }, Ascii("Lot 7"));
                // Taking expected.Length bytes compares the two writes alone; the queries sent
                // afterwards follow them in Received.
                Assert.Equal(expected, fake.Peer.Received.Take(expected.Length));
                printer.ClosePort();
            }
        }

        [Fact]
        public void GdsValuesAndActionsUseTheTextProtocol()
        {
            using (var fake = new FakePrinter().On(Ascii("\u001B\u001C& V1 getval \"bt_multiconn\"\r\n"), Ascii("\"enable\"\r\n")))
            {
                BasePrinter printer = fake.Printer("HT100");
                var gds = new PrinterGDS(printer);
                // The quoted reply with its CRLF comes back as enable, without quotes or line end.
                Assert.Equal("enable", gds.GetVal(PrinterGDS.PARA_bt_multiconn));
                // Passing false sends the value unquoted (001F); the two-argument call quotes it,
                // as in "disable".
                gds.SetVal(PrinterGDS.PARA_bt_svcmask, "001F", false);
                gds.SetVal(PrinterGDS.PARA_bt_randomaddr, "disable");
                // DoActive sends do with the action name in quotes on the same prefixed text line.
                gds.DoActive(PrinterGDS.DO_reset_printer);
                string sent = Encoding.ASCII.GetString(fake.Peer.WaitFor(160));
                Assert.EndsWith("setval \"bt_svcmask\" 001F\r\n\u001B\u001C& V1 setval \"bt_randomaddr\" \"disable\"\r\n\u001B\u001C& V1 do \"reset_printer\"\r\n", sent);
                printer.ClosePort();
            }
        }

        [Fact]
        public void KeyParametersAreSetAndRead()
        {
            using (var fake = new FakePrinter().On(new byte[] { 0x1F, 0x4B, 0x52, 17, 0, 3, 1 }, new byte[] { 2 }))
            {
                BasePrinter printer = fake.Printer("TP80BE");
                var keys = new Command_Key(printer);
                // SetVal writes 1F 4B 57 16 0 2 1 1, while reads use 52 in place of 57.
                keys.SetVal(1, Command_Key.PARA_usb_interface_select, 1);
                byte value = 0;
                keys.GetVal(1, Command_Key.PARA_saving_line, ref value);
                Assert.Equal(2, value);
                Assert.Equal(new byte[] { 0x1F, 0x4B, 0x57, 16, 0, 2, 1, 1 }, fake.Peer.Received.Take(8));
                // A read with no registered reply throws TimeoutException here, unlike the -1 of
                // GetLabelFeed.
                Assert.Throws<TimeoutException>(() => keys.GetVal(1, Command_Key.PARA_saving_top, ref value));
                printer.ClosePort();
            }
        }

        [Fact]
        public void FirmwareVersionIsComparedFromItsDigits()
        {
            // The version reply "_V1.40" with a trailing zero reduces to its digits, 140.
            using (var fake = new FakePrinter().On(new byte[] { 0x1D, 0x49, 0x41 }, Concat(Ascii("_V1.40"), new byte[] { 0 })))
            {
                BasePrinter printer = fake.Printer("TP805");
                // Gives 1 when the printer's 140 reaches the given number and 0 when it falls
                // short, as with 141.
                Assert.Equal(1, printer.CheckVersionESC(140));
                Assert.Equal(0, printer.CheckVersionESC(141));
                printer.ClosePort();
            }
            // With no reply at all the check returns -1.
            using (var silent = new FakePrinter())
                Assert.Equal(-1, silent.Printer("TP805", 100).CheckVersionESC(140));
        }
    }
}
