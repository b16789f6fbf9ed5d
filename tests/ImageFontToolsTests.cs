/*
 * Drives the image, font, code page and text printing forms against FakePrinter and checks both
 * the dialog texts and the bytes the fake received. Helpers find controls by name anywhere in a
 * form, click buttons, search for byte sequences and write black BMPs to temp files. Scripted
 * replies to three queries let FormManageImages fill its list and space label before the delete
 * and download steps. The font tests register frame rules so that packet-style downloads are
 * acknowledged, while the other modes get no reply.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using BRITETO.Printer;
using BRITETO.Printer.PrinterConfigure;
using JalnoTra;
using Xunit;

namespace Tests
{
    /// <summary>Manage Images, Download Images F mode, Font Download, Code Page Setting, Complex Test.</summary>
    public class ImageFontToolsTests
    {
        /// <summary>
        /// Queries FormManageImages sends when it is shown. Each one is a FakePrinter rule prefix
        /// with a scripted reply.
        /// </summary>
        private static readonly byte[] QueryImages = { 0x1D, 0x28, 0x4C, 0x04, 0x00, 0x30, 0x40, 0x4B, 0x43 };
        private static readonly byte[] QuerySpace = { 0x1D, 0x28, 0x4C, 0x02, 0x00, 0x30, 0x33 };
        private static readonly byte[] QueryTotal = { 0x1D, 0x28, 0x4C, 0x02, 0x00, 0x30, 0x30 };

        private static byte[] Ascii(string text) => Encoding.ASCII.GetBytes(text);

        /// <summary>
        /// Find with true also searches nested containers. Indexing [0] throws if no control has
        /// the name.
        /// </summary>
        private static T Get<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        private static void Click(Form form, string button) => Get<Button>(form, button).PerformClick();

        /// <summary>
        /// Tries each start from 0 to data.Length - part.Length and returns the first match, or -1.
        /// For example, 10 bytes searched for 4 tries starts 0 to 6.
        /// </summary>
        private static int IndexOf(byte[] data, byte[] part) =>
            Enumerable.Range(0, data.Length - part.Length + 1).Where(i => data.Skip(i).Take(part.Length).SequenceEqual(part)).DefaultIfEmpty(-1).First();

        private static string Bmp(int width, int height)
        {
            string file = Path.GetTempFileName() + ".bmp";
            using (var bmp = new Bitmap(width, height))
            {
                using (var g = Graphics.FromImage(bmp))
                    g.Clear(Color.Black);
                bmp.Save(file, System.Drawing.Imaging.ImageFormat.Bmp);
            }
            return file;
        }

        [Fact]
        public void ManageImagesListsDeletesAndDownloadsInGMode()
        {
            string picture = Bmp(64, 32);
            // These replies must produce the list 01, 02 and the space figures that the assertions
            // below expect.
            var fake = new FakePrinter()
                .On(QueryImages, Ascii("7r@0102\0"))
                .On(QuerySpace, Ascii("71100000\0"))
                .On(QueryTotal, Ascii("70262144\0"));
            try
            {
                using (fake)
                using (var form = new FormManageImages())
                {
                    BasePrinter printer = fake.Printer("TP805");
                    form.SetPrinter(printer, false, printer.iWhichProtocol);
                    form.Show();
                    Assert.Equal(new[] { "01", "02" }, Get<ListBox>(form, "lstImages").Items.Cast<string>());
                    // 100000 free bytes hold 12 whole 8192-byte slots (98304), so 12 more images
                    // fit.
                    Assert.Equal("Free space: 100000 of 262144 bytes; room for 12 more images.", Get<Label>(form, "lblSpace").Text);

                    Get<ListBox>(form, "lstImages").SelectedIndex = 1;
                    Click(form, "btnDelete");
                    // The delete command must end with the ASCII characters of the selected name
                    // "02".
                    Assert.True(IndexOf(fake.Peer.Received, new byte[] { 0x1D, 0x28, 0x4C, 0x04, 0x00, 0x30, 0x42, 0x30, 0x32 }) >= 0);

                    // The second delegate acts on the download dialog that the click opens: it
                    // adds the picture and starts the download there.
                    List<string> texts = Ui.Dismiss(() => Click(form, "btnDownload"), dialog =>
                    {
                        Get<ListBox>(dialog, "lstFiles").Items.Add(picture);
                        Click(dialog, "btnDownload");
                    });
                    Assert.Equal(new[] { ResourceMine.Success }, texts);
                    byte[] sent = fake.Peer.Received;
                    int at = IndexOf(sent, new byte[] { 0x1D, 0x28, 0x4C, 0x0B, 0x01, 0x30, 0x43, 0x30 });
                    // Eleven bytes after the command start, width and height follow as 16-bit
                    // little-endian values, here 64 and 32.
                    Assert.Equal(new byte[] { 64, 0, 32, 0 }, sent.Skip(at + 11).Take(4));
                }
            }
            finally
            {
                File.Delete(picture);
            }
        }

        [Fact]
        public void ImagesOverTheCountOrSizeLimitsAreRefused()
        {
            string tooWide = Bmp(640, 8), tooBig = Bmp(600, 600), missing = Path.GetTempFileName() + ".bmp";
            try
            {
                using (var fake = new FakePrinter().On(QueryImages, Ascii("7r@0102\0")).On(QuerySpace, Ascii("7108000\0")).On(QueryTotal, Ascii("70262144\0")))
                using (var form = new FormManageImages())
                {
                    BasePrinter printer = fake.Printer("TP805");
                    form.SetPrinter(printer, false, printer.iWhichProtocol);
                    form.Show();
                    // 8000 bytes free is less than one 8 KB slot: no more images fit.
                    List<string> messages = Ui.Dismiss(() => Click(form, "btnDownload"), dialog =>
                    {
                        // The first click has no file selected, and the second has one file while
                        // zero are allowed, which gives the two messages in order.
                        Click(dialog, "btnDownload");
                        Get<ListBox>(dialog, "lstFiles").Items.Add(tooWide);
                        Click(dialog, "btnDownload");
                    });
                    Assert.Equal(new[] { ResourceMine.ImageErrror_NotSelectFile, "Too many pictures: at most 0 can be downloaded." }, messages);
                }
                using (var fake = new FakePrinter())
                using (var form = new FormDownloadImages(fake.Printer("TP805"), true, 0))
                {
                    form.Show();
                    ListBox files = Get<ListBox>(form, "lstFiles");
                    // 33 files is one more than the 32 this form accepts.
                    files.Items.AddRange(Enumerable.Repeat(tooWide, 33).ToArray());
                    var messages = Ui.Dismiss(() => Click(form, "btnDownload"));
                    foreach (string file in new[] { tooWide, tooBig, missing })
                    {
                        files.Items.Clear();
                        files.Items.Add(file);
                        messages.AddRange(Ui.Dismiss(() => Click(form, "btnDownload")));
                    }
                    // 640 dots exceeds the 632 width limit. 600 × 600 is within the dot limits, so
                    // that picture is refused for its size. Order matters because the messages are
                    // collected in the order the files were tried.
                    Assert.Equal(new[] {
                        "Too many pictures: at most 32 can be downloaded.",
                        "The picture " + Path.GetFileName(tooWide) + " is too large: at most 632 x 632 dots and 40 KB.",
                        "The picture " + Path.GetFileName(tooBig) + " is too large: at most 632 x 632 dots and 40 KB.",
                        "The file does not exist: " + missing }, messages);
                    // Every refusal happens before anything is sent to the printer.
                    Assert.Empty(fake.Peer.Received);
                }
            }
            finally
            {
                File.Delete(tooWide);
                File.Delete(tooBig);
            }
        }

        [Fact]
        public void DownloadImagesFModeSendsThePictures()
        {
            string picture = Path.GetTempFileName() + ".bmp";
            using (var bmp = new Bitmap(16, 8))
            {
                using (var g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.Black);
                    // The right half orange (red 255, green 128, blue 0), a light grey of about 151.
                    g.FillRectangle(new SolidBrush(Color.FromArgb(255, 128, 0)), 8, 0, 8, 8);
                }
                bmp.Save(picture, System.Drawing.Imaging.ImageFormat.Bmp);
            }
            try
            {
                using (var fake = new FakePrinter())
                using (var form = new FormDownloadImages(fake.Printer("TP805"), true, 0))
                {
                    form.Show();
                    Get<ListBox>(form, "lstFiles").Items.Add(picture);
                    Assert.Equal(new[] { ResourceMine.Success }, Ui.Dismiss(() => Click(form, "btnDownload")));
                    // FS q 1, then width 2 bytes and height 1 row of 8, then the 16 columns: 8 of black,
                    // then 8 of orange, mostly white dots.
                    byte[] sent = fake.Peer.WaitFor(3 + 4 + 16);
                    Assert.Equal(new byte[] { 0x1C, 0x71, 1, 2, 0, 1, 0 }, sent.Take(7));
                    // The left 8 columns are black, so every dot in each of their column bytes is
                    // set.
                    Assert.All(sent.Skip(7).Take(8), b => Assert.Equal(0xFF, b));
                    // Counts the dark dots in the 8 orange columns. Out of 64, at least one and at
                    // most half may be set.
                    int black = sent.Skip(15).Sum(b => Enumerable.Range(0, 8).Count(i => (b >> i & 1) == 1));
                    Assert.InRange(black, 1, 32);
                    // The progress bar must end at 100 percent of its maximum.
                    Assert.Equal(100, Get<ProgressBar>(form, "progressBar1").Value * 100 / Get<ProgressBar>(form, "progressBar1").Maximum);
                }
            }
            finally
            {
                File.Delete(picture);
            }
        }

        /// <summary>The frames of q2p9z2a7 ("ota") and q2p9zFont ("font_download"): text, offset, length, CRC, data.</summary>
        private static FakePrinter OnTextFrame(FakePrinter fake, string command)
        {
            // at is the position of the length field, after the text and the 4-byte offset. Until
            // that field has arrived, the length is int.MaxValue. After that, the request is the
            // text plus offset, length and CRC (12 bytes) plus the data. For example, a 20-byte
            // head with 10 data bytes gives 20 + 12 + 10 = 42.
            byte[] head = Ascii("\u001B\u001C& V1 do \"" + command + "\"\r\n");
            int at = head.Length + 4;
            // BitConverter reads the length field in the machine's byte order. The same 8-byte
            // reply answers every frame.
            return fake.On(head, b => b.Length < at + 4 ? int.MaxValue : at + 8 + BitConverter.ToInt32(b, at), b => new byte[] { 0x1B, 0x1C, 0x26, 0, 0, 0, 0, 0 });
        }

        [Theory]
        [InlineData("TP805", "", false, "", "\u0012F")]
        [InlineData("TP805", "", true, "", "ZZZFONTDL ")]
        [InlineData("HD100", "DownloadGDSFont", false, "", "\u001B\u001C& V1 do \"font_download")]
        [InlineData("HD100", "DownloadGDSFont", false, "F1", "\u001B\u001C& V1 do \"userfont_download\" \"F1\"\r\n")]
        [InlineData("HM-A300S", "ghtybn", false, "", "\u001F\u004BR")]
        [InlineData("HT100", "HeadFile", false, "", "\u001B\u001C& V1 do \"ota\"\r\n")]
        public void FontDownloadModePicksItsCall(string model, string mode, bool isTSC, string fontName, string start)
        {
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, Ascii("0123456789"));
            // The prefix the ghtybn mode starts with gets a 2-byte reply.
            var fake = new FakePrinter().On(new byte[] { 0x1F, 0x4B, 0x52, 16, 0, 1, 2 }, new byte[] { 0x00, 0x04 });
            // Registers the ota and font_download frames on the same fake.
            OnTextFrame(OnTextFrame(fake, "ota"), "font_download");
            try
            {
                using (fake)
                using (var form = new FormDownloadFonts(fake.Printer(model), mode, isTSC))
                {
                    form.Show();
                    Get<TextBox>(form, "txtFile").Text = file;
                    Get<TextBox>(form, "txtFontName").Text = fontName;
                    List<string> texts = Ui.Dismiss(() => Click(form, "btnDownload"));
                    // Only the start of the traffic is compared, which is enough to tell which
                    // call each mode picked.
                    Assert.StartsWith(start, Encoding.ASCII.GetString(fake.Peer.Received));
                    // Only the packet downloads have their frames acknowledged here.
                    Assert.Equal(mode == "ghtybn" || mode == "HeadFile" ? ResourceMine.Success : ResourceMine.DownloadFontCodeError, texts.Single());
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void FontDownloadSendsTheFileOrReportsAMissingOne()
        {
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, Ascii("0123456789"));
            var fake = new FakePrinter()
                .On(new byte[] { 0x12, 0x46 }, Ascii("OK"))
                .On(new byte[] { 0xDD, 0xCC, 0xBB, 0xAA }, b => 2060, frame =>
                {
                    byte[] ack = new byte[12];
                    Array.Copy(frame, ack, 8);
                    int sum = ack.Take(10).Sum(b => b);
                    ack[10] = (byte)sum;
                    ack[11] = (byte)(sum >> 8);
                    return ack;
                });
            try
            {
                using (fake)
                using (var form = new FormDownloadFonts(fake.Printer("TP805")))
                {
                    form.Show();
                    // Clicking before any file is chosen must give NoSelectedFiles and send
                    // nothing that ends the test.
                    Assert.Equal(new[] { ResourceMine.NoSelectedFiles }, Ui.Dismiss(() => Click(form, "btnDownload")));
                    Get<TextBox>(form, "txtFile").Text = file;
                    Assert.Equal(new[] { ResourceMine.Success }, Ui.Dismiss(() => Click(form, "btnDownload")));
                    // The last request recorded is the file's frame, whose data starts at offset
                    // 10.
                    byte[] frame = fake.Requests.Last();
                    Assert.Equal(Ascii("0123456789"), frame.Skip(10).Take(10));
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void CodePageSettingSendsTheCodeTable()
        {
            using (var fake = new FakePrinter())
            using (var form = new FormCodeTableSetting())
            {
                form.SetPrinter(fake.Printer("TP805"));
                // WhichProtocol selects the command form. The second click's message is dismissed
                // but not checked.
                form.WhichProtocol = 0;
                form.Show();
                Get<ComboBox>(form, "cboCodePage").SelectedIndex = 6;
                Assert.Equal(new[] { MyResources.sendCodeSuccess }, Ui.Dismiss(() => Click(form, "btnSet")));
                form.WhichProtocol = 2;
                Ui.Dismiss(() => Click(form, "btnSet"));
                // Code page index 6 must come out as 16 in both commands, the WhichProtocol 0 one
                // first.
                Assert.Equal(new byte[] { 0x1B, 0x74, 16, 0x1B, 0x1D, 0x74, 16 }, fake.Peer.WaitFor(7));
            }
        }

        [Fact]
        public void ComplexTestPrintsTheTextInTheLanguagesEncoding()
        {
            using (var fake = new FakePrinter())
            using (var form = new FormPrintText2(true))
            {
                form.SetPrinter(fake.Printer("TP805"));
                form.Show();
                // Clicking print with an empty text box gives this message.
                Assert.Equal(new[] { "Type or load the text to print first." }, Ui.Dismiss(() => Click(form, "btnPrint")));
                Get<TextBox>(form, "txtText").Text = "Caf\u00E9";
                Click(form, "btnPrint");
                // The é must be sent as the single byte 0xE9 after the prefix, followed by three
                // CR LF pairs and four more bytes.
                Assert.Equal(new byte[] { 0x1B, 0x53, 0x43, 0x61, 0x66, 0xE9, 13, 10, 13, 10, 13, 10, 0x1D, 0x56, 0x42, 0x01 }, fake.Peer.WaitFor(16));
            }
        }
    }
}
