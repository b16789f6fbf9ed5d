using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using BRITETO.Printer;
using BRITETO.Printer.PrinterConfigure;
using JalnoTra;
using Xunit;

namespace Tests
{
    public class AdvancedSettingsTests
    {
        private static readonly string[] Buttons = { "btnBlackMarkSetting", "btnEthernetSetting", "btnSetManufactureDate", "btnUSBSetting", "btnSellPrint", "btnLabelStyleSetting", "btnSetPrintDirection", "btnSetBTFunction" };

        private static byte[] Bytes(params int[] values) => values.Select(v => (byte)v).ToArray();

        private static byte[] Ascii(string text) => Encoding.ASCII.GetBytes(text);

        private static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true)[0];

        /// <summary>The role switch Program.Main sets from the command line.</summary>
        private static void Role(string programType)
        {
            Program.ProgramType = programType;
        }

        /// <summary>FormAdvancedSettings as FormFunctionTest opens it, shown.</summary>
        private static FormAdvancedSettings Open(BasePrinter printer, string role, bool isFactory = false)
        {
            Role(role);
            var form = new FormAdvancedSettings(printer, "," + printer.ModelName + ",", 0) { IsFactory = isFactory, IsDealer = role == "-Dealer" };
            form.Show();
            return form;
        }

        /// <summary>Clicks a button of FormAdvancedSettings and drives the dialog it opens.</summary>
        private static System.Collections.Generic.List<string> Through(FormAdvancedSettings form, string button, Action<Form> drive)
        {
            return Ui.Dismiss(() => Find<Button>(form, button).PerformClick(), drive);
        }

        /// <summary>All the printer got, once it has been quiet a moment.</summary>
        private static byte[] Sent(FakePrinter fake) => fake.Peer.WaitFor(int.MaxValue, 300);

        [Theory]
        [InlineData("TP805", "-Customer", "btnBlackMarkSetting,btnEthernetSetting,btnUSBSetting,btnSellPrint")]
        [InlineData("KM-200", "-Customer", "")]
        [InlineData("KM-200", "-RAD", "btnSetManufactureDate")]
        [InlineData("TP85", "-Dealer", "btnBlackMarkSetting,btnEthernetSetting,btnUSBSetting,btnSellPrint,btnSetPrintDirection")]
        [InlineData("TP85", "-DQA", "btnBlackMarkSetting,btnEthernetSetting,btnUSBSetting,btnSellPrint,btnSetPrintDirection,btnSetBTFunction")]
        [InlineData("ELGIN i9", "-Factory", "btnEthernetSetting,btnUSBSetting,btnSellPrint,btnLabelStyleSetting")]
        public void ButtonsFollowTheModelListsAndTheRole(string model, string role, string enabled)
        {
            using (var form = Open(PrinterUtility.CreatePrinterObject(model), role))
                Assert.Equal(enabled, string.Join(",", Buttons.Where(b => Find<Button>(form, b).Enabled)));
        }

        [Fact]
        public void BlackMarkReadsOffsetsInMillimetresAndWritesOnlyTheChangedOnes()
        {
            byte[] read = Bytes(0x12, 0xB9, 0xA4, 0xB3, 0xCC, 0xC3, 0xFC, 0xC1, 0xEE, 0xF4, 0x01, 0x52);
            // 85 units are 10.625 mm and 43 units 5.375 mm: shown rounded, and not sent again unchanged.
            using (var fake = new FakePrinter().On(Bytes(0x1F, 0x1B, 0x24), Bytes(0x10, 0, 0, 0)).On(Bytes(0x1D, 0x49, 0x41), Ascii("_V1.40\0"))
                .On(read, Bytes(1, 0, 1, 0, 0, 0x55, 0x00, 1, 0x2B, 0x00)))
            using (var form = Open(fake.Printer("TP805"), "-Factory", true))
            {
                string print = null, cutter = null;
                int before = 0;
                bool sensorShown = false;
                var texts = Through(form, "btnBlackMarkSetting", dialog =>
                {
                    print = Find<TextBox>(dialog, "txtPrintStartPosition").Text;
                    cutter = Find<TextBox>(dialog, "txtCutterStartPosition").Text;
                    sensorShown = Find<GroupBox>(dialog, "gpbSensorPosition").Visible;
                    before = fake.Peer.Received.Length;
                    Find<Button>(dialog, "btnWrite").PerformClick();
                    Find<TextBox>(dialog, "txtPrintStartPosition").Text = "12";
                    Find<TextBox>(dialog, "txtCutterStartPosition").Text = "-6";
                    Find<Button>(dialog, "btnWrite").PerformClick();
                });
                Assert.Equal(new[] { "11", "-5", "True" }, new[] { print, cutter, sensorShown.ToString() });
                Assert.Equal(new[] { JalnoTra.MyResources.SettingNoModify, JalnoTra.MyResources.SavingSettingOK }, texts);
                // The unchanged Write sent nothing. 12 mm is 96 units (sign 0), -6 mm is 48 units (sign 1),
                // then the re-adjust command.
                Assert.Equal(Bytes(0x1D, 0x28, 0x46, 0x04, 0x00, 0x01, 0x00, 0x60, 0x00, 0x1D, 0x28, 0x46, 0x04, 0x00, 0x02, 0x01, 0x30, 0x00,
                    0x1D, 0x28, 0x4D, 0x02, 0x00, 0x01, 0x01), Sent(fake).Skip(before));
            }
        }

        [Fact]
        public void BlackMarkOffsetBelowItsMinimumIsClampedWhateverItsSign()
        {
            byte[] read = Bytes(0x12, 0xB9, 0xA4, 0xB3, 0xCC, 0xC3, 0xFC, 0xC1, 0xEE, 0xF4, 0x01, 0x52);
            using (var fake = new FakePrinter().On(Bytes(0x1F, 0x1B, 0x24), Bytes(0x10, 0, 0, 0)).On(Bytes(0x1D, 0x49, 0x41), Ascii("_V1.40\0"))
                .On(read, Bytes(1, 0, 1, 0, 0, 0x50, 0x00, 1, 0x28, 0x00)))
            using (var form = Open(fake.Printer("TP805"), "-Customer"))
            {
                var typed = new System.Collections.Generic.List<string>();
                Through(form, "btnBlackMarkSetting", dialog =>
                {
                    var print = Find<TextBox>(dialog, "txtPrintStartPosition");
                    foreach (string text in new[] { "-", "-30", "-3" })
                    {
                        print.Text = text;
                        typed.Add(print.Text);
                    }
                });
                // TP805's print start limit is -14 mm.
                Assert.Equal(new[] { "-", "-14", "-3" }, typed);
            }
        }

        [Fact]
        public void EthernetServerAddressIsReadAndWritten()
        {
            using (var fake = new FakePrinter().On(Bytes(0x1D, 0x28, 0x45, 0x02, 0x00, 0x06, 0x0B), Bytes(100, 1, 168, 192, 0x8C, 0x23)))
            using (var form = Open(fake.Printer("TP805"), "-Customer"))
            {
                string address = null;
                var texts = Through(form, "btnEthernetSetting", dialog =>
                {
                    address = string.Join(".", new[] { "txtSIP1", "txtSIP2", "txtSIP3", "txtSIP4" }.Select(n => Find<TextBox>(dialog, n).Text)) + ":" + Find<TextBox>(dialog, "txtSIPPort").Text;
                    Find<TextBox>(dialog, "txtSIP4").Text = "";
                    Find<Button>(dialog, "btnServerIPSet").PerformClick();
                    Find<TextBox>(dialog, "txtSIP4").Text = "200";
                    Find<Button>(dialog, "btnServerIPSet").PerformClick();
                });
                Assert.Equal("192.168.1.100:9100", address);
                Assert.Equal(2, texts.Count);
                Assert.NotEqual(JalnoTra.MyResources.SavingSettingOK, texts[0]);
                Assert.Equal(JalnoTra.MyResources.SavingSettingOK, texts[1]);
                // The port, left as read, goes back low byte first as it came.
                Assert.EndsWith(BitConverter.ToString(Bytes(0x1D, 0x28, 0x45, 0x04, 0x00, 0x05, 0x0B, 0x06, 0x00, 200, 1, 168, 192, 0x8C, 0x23, 0x1D, 0x28, 0x45, 0x04, 0x00, 0x02, 0x4F, 0x55, 0x54)),
                    BitConverter.ToString(Sent(fake)));
            }
        }

        [Fact]
        public void ManufactureDateIsSentAsText()
        {
            using (var fake = new FakePrinter())
            using (var form = Open(fake.Printer("KM-200"), "-Factory"))
            {
                var texts = Through(form, "btnSetManufactureDate", dialog =>
                {
                    Find<DateTimePicker>(dialog, "dtManufacture").Value = new DateTime(2024, 5, 6);
                    Find<Button>(dialog, "btnSetting").PerformClick();
                });
                Assert.Equal(new[] { JalnoTra.MyResources.sendCodeSuccess }, texts);
                Assert.Equal("ZZZSETDATE 20240506\r\n", Encoding.ASCII.GetString(Sent(fake)));
            }
        }

        [Fact]
        public void UsbModeIsReadAndSwitchedToVirtualSerial()
        {
            using (var fake = new FakePrinter().On(Bytes(0x1D, 0x28, 0x45, 0x02, 0x00, 0x10, 0x02), Bytes(0x37, 0x2C, 0x10, 0x02, 0x31, 0x00))
                .On(Bytes(0x1D, 0x28, 0x45, 0x03, 0x00, 0x01, 0x49, 0x4E), Bytes(0x31)))
            using (var form = Open(fake.Printer("TP805"), "-Customer"))
            {
                bool usb = false;
                var texts = Through(form, "btnUSBSetting", dialog =>
                {
                    usb = Find<RadioButton>(dialog, "rdoUSB").Checked;
                    Find<RadioButton>(dialog, "rdoVS").Checked = true;
                    Find<Button>(dialog, "btnSetting").PerformClick();
                });
                Assert.True(usb);
                Assert.Equal(new[] { JalnoTra.MyResources.SavingSettingOK }, texts);
                Assert.EndsWith(BitConverter.ToString(Bytes(0x1D, 0x28, 0x45, 0x03, 0x00, 0x0F, 0x02, 0x30, 0x00, 0x1D, 0x28, 0x45, 0x04, 0x00, 0x02, 0x4F, 0x55, 0x54)),
                    BitConverter.ToString(Sent(fake)));
            }
        }

        [Fact]
        public void SavingPrintSettingsAreReadAndWritten()
        {
            var fake = new FakePrinter().On(Bytes(0x1D, 0x28, 0x45, 0x03, 0x00, 0x01, 0x49, 0x4E), Bytes(0x31));
            foreach (var value in new[] { new[] { 0x65, '1' }, new[] { 0x66, '0' }, new[] { 0x67, '2' }, new[] { 0x68, '1' }, new[] { 0x69, '3' } })
                fake.On(Bytes(0x1D, 0x28, 0x45, 0x02, 0x00, 0x06, value[0]), Bytes(0x37, 0x26, 0x30, 0x36, 0x36, 0x35, value[1], 0x00));
            using (fake)
            using (var form = Open(fake.Printer("TP805"), "-Customer"))
            {
                string indexes = null;
                var texts = Through(form, "btnSellPrint", dialog =>
                {
                    indexes = string.Join(",", new[] { "cmbMoreTopSpace", "cmbMoreBottonSpace", "cmbVerticalSpacingSaving", "cmbNewLineSaving", "cmbHeightOfBarcode" }.Select(n => Find<ComboBox>(dialog, n).SelectedIndex));
                    Find<ComboBox>(dialog, "cmbMoreBottonSpace").SelectedIndex = 1;
                    Find<Button>(dialog, "btnSetting").PerformClick();
                });
                Assert.Equal("1,0,2,1,3", indexes);
                Assert.Equal(new[] { JalnoTra.MyResources.CodePageOK }, texts);
                Assert.Contains(BitConverter.ToString(Bytes(0x1D, 0x28, 0x45, 0x10, 0x00, 0x05, 0x65, 1, 0, 0x66, 1, 0, 0x67, 2, 0, 0x68, 1, 0, 0x69, 3, 0)),
                    BitConverter.ToString(Sent(fake)));
            }
        }

        [Fact]
        public void LabelStyleIsReadAndEachValueWritten()
        {
            var fake = new FakePrinter();
            foreach (var value in new[] { new[] { 1, 4 }, new[] { 2, 6 }, new[] { 3, 3 }, new[] { 4, 2 }, new[] { 5, 10 }, new[] { 6, 0x22 }, new[] { 7, 0x11 } })
                fake.On(Bytes(0x1F, 0x1B, 0x6C, value[0]), Bytes(value[1]));
            using (fake)
            using (var form = Open(fake.Printer("ELGIN i9"), "-Customer"))
            {
                string values = null;
                int before = 0;
                var texts = Through(form, "btnLabelStyleSetting", dialog =>
                {
                    before = fake.Peer.Received.Length;
                    values = string.Join(",", new[] { "txtLeftMargin", "txtRightMargin", "txtLCDistance", "txtCTDistance", "txtFeed", "txtNumberSizeWide", "txtNumberSizeHigh", "txtTextSizeWide" }.Select(n => Find<TextBox>(dialog, n).Text));
                    Find<Button>(dialog, "btnDownload").PerformClick();
                    Find<TextBox>(dialog, "txtLeftMargin").Text = "70";
                    Find<Button>(dialog, "btnLeftMargin").PerformClick();
                    Find<TextBox>(dialog, "txtNumberSizeWide").Text = "3";
                    Find<Button>(dialog, "btnNumberSize").PerformClick();
                });
                Assert.Equal("4,6,3,2,10,2,2,1", values);
                Assert.Equal(new[] { ResourceMine.ImportText, ResourceMine.Success, ResourceMine.Success }, texts);
                // The left margin gives way to the right one (6): 72 - 6 = 66; the number size is 3 * 16 + 2.
                Assert.Equal(Bytes(0x1F, 0x1B, 0x4C, 0x01, 66, 0x1F, 0x1B, 0x4C, 0x06, 0x32), Sent(fake).Skip(before));
            }
        }

        [Fact]
        public void PrintDirectionIsSent()
        {
            using (var fake = new FakePrinter())
            using (var form = Open(fake.Printer("TP85"), "-Customer"))
            {
                var texts = Through(form, "btnSetPrintDirection", dialog => Find<Button>(dialog, "btnRotate270").PerformClick());
                Assert.Equal(new[] { ResourceMine.SettingsSuccess }, texts);
                Assert.Equal(Bytes(0x1B, 0x7B, 0x01, 0x1B, 0x56, 0x01), Sent(fake));
            }
        }

        [Fact]
        public void BluetoothSettingsAreReadAndWritten()
        {
            string get = "\u001B\u001C& V1 getval \"";
            BasePrinter printer;
            using (var fake = new FakePrinter().On(Ascii(get + "bt_svcmask\"\r\n"), Ascii("\"001f\"\r\n"))
                .On(Ascii(get + "bt_multiconn\"\r\n"), Ascii("\"enable\"\r\n")).On(Ascii(get + "bt_randomaddr\"\r\n"), Ascii("\"disable\"\r\n")))
            using (var form = Open(printer = fake.Printer("TP85"), "-Factory"))
            {
                string shown = null;
                var texts = Through(form, "btnSetBTFunction", dialog =>
                {
                    // The port the dialog opened for its reads is closed again.
                    shown = Find<TextBox>(dialog, "txtMask").Text + "," + Find<RadioButton>(dialog, "rdbLFD").Checked + "," + Find<RadioButton>(dialog, "radioButton2").Checked
                        + "," + printer.IsPortOpen;
                    Find<RadioButton>(dialog, "radioButton2").Checked = true;
                    Find<Button>(dialog, "btnSetMask").PerformClick();
                });
                Assert.Equal("001F,True,False,False", shown);
                Assert.Equal(new[] { ResourceMine.SavingSettingOK }, texts);
                Assert.EndsWith("setval \"bt_multiconn\" \"enable\"\r\n\u001B\u001C& V1 setval \"bt_randomaddr\" \"enable\"\r\n\u001B\u001C& V1 setval \"bt_svcmask\" 001F\r\n",
                    Encoding.ASCII.GetString(Sent(fake)));
            }
        }
    }
}
