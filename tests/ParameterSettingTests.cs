/*
 * Opens two parameter forms directly against a fake printer and checks the bytes they send. Input
 * that does not fit a byte is refused with a message and sends nothing, and the fallback form
 * hands back the protocol chosen in it.
 */
using System.Linq;
using System.Windows.Forms;
using BRITETO.Printer;
using BRITETO.Printer.PrinterConfigure;
using BRITETO.Printer.Settings;
using Xunit;

namespace Tests
{
    public class ParameterSettingTests
    {
        /// <summary>
        /// Searches child controls at any depth; Single fails the test when the name matches none
        /// or several.
        /// </summary>
        private static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        [Fact]
        public void FallbackFormReadsWritesDipBytesAndHandsBackTheProtocol()
        {
            using (var fake = new FakePrinter()
                .On(new byte[] { 0x1F, 0x1B, (byte)Command.GET_DIP }, new byte[] { 1, 2, 3, 4 })
                .On(new byte[] { 0x1F, 0x1B, (byte)Command.SET_DIP }, new byte[] { 0, 0 }, 7))
            // As FormFunctionTest's fallback branch creates it.
            using (var form = new FormSetting_Seagull())
            {
                form.WhichProtocol = 0;
                form.SetPrinter(fake.Printer("TP805"));
                // Showing the form reads the four values, which the fake answers with 1, 2, 3 and
                // 4.
                Ui.Dismiss(() => form.Show());
                TextBox[] fields = { Find<TextBox>(form, "txtByte1"), Find<TextBox>(form, "txtByte2"), Find<TextBox>(form, "txtByte3"), Find<TextBox>(form, "txtByte4") };
                Assert.Equal(new[] { "1", "2", "3", "4" }, fields.Select(f => f.Text));

                fields[3].Text = "200";
                Assert.Equal(new[] { ResourceMine.SettingsSuccess }, Ui.Dismiss(() => Find<Button>(form, "btnWrite").PerformClick()));
                // The write resends all four fields after the command header, with only the edited
                // fourth one changed: 1, 2, 3, 200.
                Assert.Equal(new byte[] { 0x1F, 0x1B, (byte)Command.SET_DIP, 1, 2, 3, 200 }, fake.Requests.Last());

                int sent = fake.Peer.Received.Length;
                // 256 does not fit in a byte.
                fields[1].Text = "256";
                Assert.Equal(new[] { ResourceMine.InvalidByteValue }, Ui.Dismiss(() => Find<Button>(form, "btnWrite").PerformClick()));
                // The short wait times out and returns the old length, which shows no request left
                // after the refusal.
                Assert.Equal(sent, fake.Peer.WaitFor(sent + 1, 300).Length);

                Find<ComboBox>(form, "cmbProtocol").SelectedIndex = 3;
                form.Close();
                Assert.Equal(3, form.WhichProtocol);
            }
        }

        [Fact]
        public void PPTIIAFormSendsBaudRateAndDensityBytesAndRefusesABadDensity()
        {
            using (var fake = new FakePrinter())
            using (var form = new FormDIPSettingPPTII_A())
            {
                form.SetPrinter(fake.Printer("PPTII-A"));
                form.Show();
                // The chosen 115200 goes out as the byte 6 after the baud-rate header, while the
                // density 5 below is sent as typed.
                Find<ComboBox>(form, "cmbBaudRate").SelectedItem = 115200;
                Assert.Equal(new[] { ResourceMine.SettingsSuccess }, Ui.Dismiss(() => Find<Button>(form, "btnSetBaudRate").PerformClick()));
                Find<TextBox>(form, "txtDensity").Text = "5";
                Ui.Dismiss(() => Find<Button>(form, "btnSetDensity").PerformClick());
                Assert.Equal(new byte[] { 0x1F, 0x1B, (byte)Command.SET_PPTIIA_BAUDRATE, 6, 0x1F, 0x1B, (byte)Command.SET_PPTIIA_PIN_DENSITY, 5 }, fake.Peer.WaitFor(8));

                Find<TextBox>(form, "txtDensity").Text = "dark";
                Assert.Equal(new[] { ResourceMine.InvalidByteValue }, Ui.Dismiss(() => Find<Button>(form, "btnSetDensity").PerformClick()));
                // Still 8 bytes after 300 ms, so the non-numeric density was never sent.
                Assert.Equal(8, fake.Peer.WaitFor(9, 300).Length);
            }
        }
    }
}
