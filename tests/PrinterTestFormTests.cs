/*
 * Drives the Printer Test window and its tool dialogs against a FakePrinter. It checks the exact
 * bytes each button sends, how status replies turn into texts, the button layout per role, and how
 * the error handler shows and logs per flag. Windows are opened as the main window opens them,
 * with the role set in the static Program.ProgramType first. Clicks go through Click, which falls
 * back to the form's Do handler for hidden buttons. Dialogs are driven by callbacks such as Press
 * that run while each one is open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using BRITETO.Printer;
using BRITETO.ProvideBase;
using JalnoTra;
using Xunit;

namespace Tests
{
    public class PrinterTestFormTests
    {
        private const BindingFlags Member = BindingFlags.NonPublic | BindingFlags.Instance;

        private static byte[] Ascii(string text) => Encoding.ASCII.GetBytes(text);

        private static byte[] Concat(params byte[][] parts) => parts.SelectMany(p => p).ToArray();

        private static T Field<T>(object form, string name) => (T)form.GetType().GetField(name, Member).GetValue(form);

        /// <summary>
        /// Slides a window of part's length over data and compares at each offset; an empty part
        /// matches at offset 0.
        /// </summary>
        private static bool Has(byte[] data, byte[] part)
        {
            for (int i = 0; i + part.Length <= data.Length; i++)
                if (data.Skip(i).Take(part.Length).SequenceEqual(part))
                    return true;
            return false;
        }

        /// <summary>The Printer Test window as FormFunctionTest opens it, for a model and role.</summary>
        private static FormPrinterTest Open(FakePrinter fake, string model, string role = "-Customer")
        {
            Program.ProgramType = role;
            // The model is passed wrapped in commas, for example ",TP805,", the same shape the
            // main window keeps.
            var form = new FormPrinterTest(fake.Printer(model), "," + model + ",");
            form.Show();
            return form;
        }

        /// <summary>Clicks a button of the form (its handler when the button is hidden) and returns the messages shown.</summary>
        private static List<string> Click(Form form, string button, Action<Form> onDialog = null)
        {
            Button target = Field<Button>(form, button);
            return Ui.Dismiss(() =>
            {
                // PerformClick does nothing on a button that is not visible, so for hidden buttons
                // the Do handler is invoked with the button as sender.
                if (target.Visible)
                    target.PerformClick();
                else
                    form.GetType().GetMethod("Do", Member).Invoke(form, new object[] { target, EventArgs.Empty });
            }, onDialog);
        }

        private static Action<Form> Press(string button, Action<Form> before = null)
        {
            // The returned callback first fills the dialog through before, then presses the named
            // button.
            return dialog =>
            {
                before?.Invoke(dialog);
                Field<Button>(dialog, button).PerformClick();
            };
        }

        /// <summary>
        /// Each row sends one command with no dialog. The role decides whether the button is shown,
        /// and the peer must have received exactly the given bytes.
        /// </summary>
        [Theory]
        [InlineData("btnBarcodeTest", "-Customer", new byte[] { 0x12, 0x57 })]
        [InlineData("btnCharacterTest", "-Factory", new byte[] { 0x1d, 0x28, 0x41, 0x02, 0x00, 0x00, 0x03 })]
        [InlineData("btnBlockPrint", "-Factory", new byte[] { 0x12, 0x56 })]
        [InlineData("btnPrintConfigInfo", "-Customer", new byte[] { 0x1d, 0x28, 0x41, 0x02, 0x00, 0x00, 0x02 })]
        [InlineData("btnPrintConfigCKSum", "-DQA", new byte[] { 0x12, 185, 164, 179, 204, 195, 252, 193, 238, 0x43, 0 })]
        public void DirectTestCommandsReachThePrinter(string button, string role, byte[] command)
        {
            using (var fake = new FakePrinter())
            using (var form = Open(fake, "TP805", role))
            {
                Click(form, button);
                Assert.Equal(command, fake.Peer.WaitFor(command.Length));
            }
        }

        [Fact]
        public void StatusWindowShowsWhatThePrinterAnswers()
        {
            using (var fake = new FakePrinter()
                .On(new byte[] { 0x10, 0x04, 0x04 }, new byte[] { 0x40 })
                .On(new byte[] { 0x10, 0x04, 0x01 }, new byte[] { 0x08 })
                .On(new byte[] { 0x10, 0x04, 0x02 }, new byte[] { 0x04 })
                .On(new byte[] { 0x10, 0x04, 0x03 }, new byte[] { 0x08 }))
            using (var form = Open(fake, "TP805"))
            {
                string status = null;
                bool open = false;
                Click(form, "btnPrinterStatus", dialog =>
                {
                    status = Field<TextBox>(dialog, "txtBoxPrinterStatus").Text;
                    open = Field<BasePrinter>(form, "printer").IsPortOpen;
                });
                // The four one-byte answers map to these four texts in this order, one per line.
                string[] expected = { MyResources.noPaper, MyResources.printerIsOffline, MyResources.coverIsOpen, MyResources.cutterError };
                Assert.Equal(expected, status.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries));
                // The status window leaves the port that the Printer Test window opened open.
                Assert.True(open);
            }
        }

        [Theory]
        [InlineData(1, new byte[] { 0x1b, 0x21, 0x3f }, new byte[] { 0x44 }, "coverIsOpen,noPaper")]
        [InlineData(1, new byte[] { 0x1b, 0x21, 0x3f }, new byte[] { 0x00 }, "IsNormal")]
        [InlineData(2, new byte[] { 0x1b, 0x1e, 0x7b, 0x7d, 0x05 }, new byte[] { 0x23, 0x86, 0x20, 0, 0, 0x08, 0, 0x3c, 0 }, "coverIsOpen,noPaper,ETBCommandCount")]
        public void StatusBytesAreDecodedPerProtocol(int protocol, byte[] request, byte[] reply, string texts)
        {
            using (var fake = new FakePrinter().On(request, reply))
            using (var status = new FormPrinterStatus { WhichProtocol = protocol })
            {
                status.SetPrinter(fake.Printer("TP805"));
                status.Show();
                // The names in texts are looked up as resource properties by reflection, so
                // "coverIsOpen,noPaper" becomes those two resource strings.
                string[] expected = texts.Split(',').Select(k => (string)typeof(MyResources).GetProperty(k).GetValue(null)).ToArray();
                // For protocol 2 the count taken from the reply, 4, is expected right after the
                // third text.
                if (protocol == 2)
                    expected[2] += "4";
                Assert.Equal(expected, Field<TextBox>(status, "txtBoxPrinterStatus").Text.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries));
            }
        }

        [Fact]
        public void PrintTextSendsTheTypedText()
        {
            using (var fake = new FakePrinter())
            using (var form = Open(fake, "TP805"))
            {
                Click(form, "btnPrintText", Press("btnPrint", d => Field<TextBox>(d, "txtText").Text = "Hello"));
                // A two-byte header, then the typed text and three line breaks: 2 + 5 + 6 = 13
                // bytes.
                byte[] expected = Concat(new byte[] { 0x1b, 0x53 }, Ascii("Hello\r\n\r\n\r\n"));
                Assert.Equal(expected, fake.Peer.WaitFor(expected.Length));
            }
        }

        [Fact]
        public void TwoDCodeTestPrintsQRCodeAndPDF417()
        {
            using (var fake = new FakePrinter())
            using (var form = Open(fake, "TP805"))
            {
                Click(form, "btn2DCodeTest", d =>
                {
                    Field<TextBox>(d, "txtData").Text = "ABC";
                    Field<Button>(d, "btnQRCode").PerformClick();
                    Field<Button>(d, "btnPDF417").PerformClick();
                });
                // Waits until 80 bytes have come or the time is up; both code sequences are then
                // searched for anywhere in what came.
                byte[] received = fake.Peer.WaitFor(80);
                Assert.True(Has(received, Concat(new byte[] { 0x1d, 0x28, 0x6b, 6, 0, 0x31, 0x50, 0x30 }, Ascii("ABC"), new byte[] { 0x1d, 0x28, 0x6b, 3, 0, 0x31, 0x51, 0x30 })));
                Assert.True(Has(received, Concat(new byte[] { 0x1d, 0x28, 0x6b, 6, 0, 0x30, 0x50, 0x30 }, Ascii("ABC"), new byte[] { 0x1d, 0x28, 0x6b, 3, 0, 0x30, 0x51, 0x30 })));
            }
        }

        /// <summary>TP582: 58 mm, no cutter; TP80BE: 80 mm with a cutter.</summary>
        [Theory]
        [InlineData("TP582", 8, false)]
        [InlineData("TP80BE", 16, true)]
        public void CodePageTestPrintsTheChosenTable(string model, int perRow, bool cut)
        {
            using (var fake = new FakePrinter())
            using (var form = Open(fake, model))
            {
                Click(form, "btnCodePageTest", Press("btnPrint", d => Field<ComboBox>(d, "cmbCodePage").SelectedIndex = 1));
                // For TP582, 8 per row gives 16 rows and 5 + 34 + 16 × 21 + 6 = 381 bytes. For
                // TP80BE, 16 per row gives 8 rows and 5 + 34 + 8 × 37 + 6 + 4 = 345, the last 4
                // being the cut.
                int rows = 128 / perRow;
                int length = 5 + "Code page 2 PC850 (Multilingual)\r\n".Length + rows * (5 + 2 * perRow) + 6 + (cut ? 4 : 0);
                byte[] received = fake.Peer.WaitFor(length);
                Assert.Equal(length, received.Length);
                // Picking index 1 puts 2 in the fifth header byte, matching "Code page 2" in the
                // title.
                Assert.Equal(new byte[] { 0x1b, 0x40, 0x1b, 0x74, 2 }, received.Take(5));
                // The last row starts at 256 - perRow, as "F8:" for 8 per row, followed by every
                // code as a space and the byte itself.
                byte[] lastRow = Concat(Ascii((256 - perRow).ToString("X2") + ":"), Enumerable.Range(256 - perRow, perRow).SelectMany(c => new byte[] { 0x20, (byte)c }).ToArray());
                Assert.True(Has(received, lastRow));
                // The cut sequence must appear for the model with a cutter and must be absent for
                // the one without.
                Assert.Equal(cut, Has(received, new byte[] { 0x1d, 0x56, 0x42, 0x01 }));
            }
        }

        [Fact]
        public void CutterTestCutsTenTimes()
        {
            using (var fake = new FakePrinter())
            using (var form = Open(fake, "PT723C"))
            {
                Click(form, "btnCP723");
                // 35 bytes of 10 then three more, 38 per cut; ten cuts give the 380 bytes awaited.
                byte[] once = Enumerable.Repeat((byte)10, 35).Concat(new byte[] { 29, 86, 0 }).ToArray();
                Assert.Equal(Enumerable.Repeat(once, 10).SelectMany(b => b), fake.Peer.WaitFor(380));
            }
        }

        [Fact]
        public void CashDrawerTestOpensTheDrawerAndReportsIt()
        {
            int asked = 0;
            // The counter makes the first query answer 1 and every later one 0, so the drawer
            // state differs between the read before and the read after the command.
            using (var fake = new FakePrinter().On(new byte[] { 0x1d, 0x72, 0x02 }, b => 3, b => new byte[] { (byte)(asked++ == 0 ? 1 : 0) }))
            using (var form = Open(fake, "TP805"))
            {
                Assert.Equal(new[] { MyResources.cashDrawerIsOpened }, Click(form, "btnMonyBoxTest1"));
                // 3 + 5 + 3 = 11 bytes: query, command, query again.
                Assert.Equal(new byte[] { 0x1d, 0x72, 0x02, 0x1b, 0x70, 0x00, 0x19, 0xfa, 0x1d, 0x72, 0x02 }, fake.Peer.WaitFor(11));
            }
        }

        [Fact]
        public void ReceiptSendsReceiptPrn()
        {
            string current = Environment.CurrentDirectory;
            // Receipt.prn is read by a relative path, so the working directory is moved to the
            // program folder and restored in finally, as it is process-wide.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            try
            {
                byte[] receipt = File.ReadAllBytes("Receipt.prn");
                using (var fake = new FakePrinter())
                using (var form = Open(fake, "TP80A"))
                {
                    Click(form, "btnPrintReceipt");
                    Assert.Equal(receipt, fake.Peer.WaitFor(receipt.Length));
                }
            }
            finally
            {
                Environment.CurrentDirectory = current;
            }
        }

        [Fact]
        public void VoltageReadoutShowsBothReadings()
        {
            using (var fake = new FakePrinter()
                .On(new byte[] { 29, 103, 50, 0, 21, 0 }, Concat(new byte[] { 2 }, Ascii("100500"), new byte[] { 0 }))
                .On(new byte[] { 29, 103, 50, 0, 50, 0 }, Concat(new byte[] { 2 }, Ascii("2450"), new byte[] { 0 })))
            using (var form = Open(fake, "PAT-120"))
            {
                // The expected message fills the two resource templates and joins them with a
                // newline; 12.56.ToString uses the current culture, so the decimal separator
                // follows the machine's settings.
                string expected = MyResources.md1.Replace("{0}", 12.56.ToString()) + Environment.NewLine + MyResources.md2.Replace("{1}", "2450");
                Assert.Equal(new[] { expected }, Click(form, "button4"));
            }
        }

        [Fact]
        public void LabelTestPrintsTheTextAsALabel()
        {
            using (var fake = new FakePrinter())
            using (var form = Open(fake, "HT300R"))
            {
                Click(form, "button5", Press("btnPrint", d => Field<TextBox>(d, "txtText").Text = "Hello"));
                // The label arrives as ASCII text; it must begin with its SIZE line and contain
                // the TEXT and PRINT lines carrying the typed text.
                string label = Encoding.ASCII.GetString(fake.Peer.WaitFor(60));
                Assert.StartsWith("SIZE ", label);
                Assert.Contains("TEXT 20,20,\"3\",0,1,1,\"Hello\"\r\nPRINT 1\r\n", label);
            }
        }

        [Theory]
        [InlineData("-Customer", "btnMonyBoxTest1,btnMonyBoxTest2,btnPrintConfigInfo,btnCutterTest,btnBarcodeTest,btnPrintText,btn2DCodeTest,btnCodePageTest,btnPrinterStatus", 335)]
        [InlineData("-Factory", "btnMonyBoxTest1,btnMonyBoxTest2,btnPrintConfigInfo,btnCharacterTest,btnCutterTest,btnBarcodeTest,btnBlockPrint,btnPrintConfigCKSum,btnPrintText,btn2DCodeTest,btnCodePageTest,btnPrinterStatus", 392)]
        public void ButtonsArePlacedByModelListAndRole(string role, string order, int height)
        {
            using (var fake = new FakePrinter())
            using (var form = Open(fake, "TP805", role))
            {
                // Visible buttons are sorted by row and then column, so the order reads left to
                // right, top to bottom.
                string[] placed = form.Controls.OfType<Button>().Where(b => b.Visible).OrderBy(b => b.Top).ThenBy(b => b.Left).Select(b => b.Name).ToArray();
                Assert.Equal(order.Split(','), placed);
                for (int i = 0; i < placed.Length; i++)
                {
                    Button button = Field<Button>(form, placed[i]);
                    // Two columns at 18 and 225, with rows 57 apart starting at 17. The Customer's
                    // 9 buttons end in a row at 17 + 4 × 57 = 245, and the height 335 is 90 more.
                    // The Factory's 12 end at 302, and 392 is again 90 more.
                    Assert.Equal(17 + i / 2 * 57, button.Top);
                    Assert.Equal(i % 2 == 0 ? 18 : 225, button.Left);
                }
                Assert.Equal(height, form.Height);
            }
        }

        [Theory]
        [InlineData(ExceptionAction.Prompt, true, false)]
        [InlineData(ExceptionAction.BackGround, false, true)]
        [InlineData(ExceptionAction.Prompt | ExceptionAction.BackGround, true, true)]
        public void ErrorHandlerShowsAndLogsPerFlag(ExceptionAction action, bool shown, bool logged)
        {
            string log = BaseLogger.CombineLogFileFullName("", "Error", "log", true, 0);
            // The log's length is taken before the call so that only bytes appended by this call
            // are examined, not entries from earlier runs.
            long before = File.Exists(log) ? new FileInfo(log).Length : 0;
            List<string> messages = Ui.Dismiss(() => new CurrentExceptionHandler().ProcessException(this, new ExceptionData("Port lost " + action, action)));
            // Prompt shows the message, BackGround logs it, and both flags together do both.
            Assert.Equal(shown ? new[] { "Port lost " + action } : new string[0], messages);
            byte[] written = File.Exists(log) ? File.ReadAllBytes(log).Skip((int)before).ToArray() : new byte[0];
            Assert.Equal(logged, Encoding.UTF8.GetString(written).Contains("Port lost " + action));
        }
    }
}
