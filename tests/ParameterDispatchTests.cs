using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BRITETO.ControlsInfo.Res;
using BRITETO.Printer;
using BRITETO.Printer.Settings;
using JalnoTra;
using Xunit;

namespace Tests
{
    /// <summary>
    /// FormFunctionTest's Parameter Setting button: which form each model gets, and the Star
    /// models' switch around the dialog.
    /// </summary>
    [Collection("PrinterList")]
    public class ParameterDispatchTests : IDisposable
    {
        public ParameterDispatchTests()
        {
            File.Delete(PrinterListTests.ListFile);
        }

        public void Dispose()
        {
            File.Delete(PrinterListTests.ListFile);
        }

        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        private static object Member(object o, string name)
        {
            FieldInfo field = o.GetType().GetField(name, Any);
            return field != null ? field.GetValue(o) : o.GetType().GetProperty(name, Any).GetValue(o);
        }

        /// <summary>
        /// Presses Parameter Setting with the model selected in the main window's list and its
        /// printer on the fake; onDialog drives the form that opens. Returns that form's type.
        /// </summary>
        private static Type PressParameterSetting(FormFunctionTest main, string model, FakePrinter fake, Action<Form> onDialog = null)
        {
            // The printer is added to the main window's list as the user adds it, which picks it.
            main.Show();
            PrinterListTests.Add((ucPrinterListWithConfigure)Member(main, "ucPrinterListWithConfigure1"), model, "TCPIP", "127.0.0.1", fake.Peer.Port.ToString());

            Type opened = null;
            var messages = Ui.Dismiss(
                () => typeof(FormFunctionTest).GetMethod("Do", Any).Invoke(main, new[] { Member(main, "btnParameterSetting"), EventArgs.Empty }),
                dialog => { opened = opened ?? dialog.GetType(); onDialog?.Invoke(dialog); });
            Assert.Empty(messages);
            return opened;
        }

        private static FakePrinter Fake() => new FakePrinter()
            .On(new byte[] { 0x1F, 0x1B, (byte)Command.GET_DIP }, new byte[] { 0, 0, 0, 0 })
            .On(new byte[] { 0x1B, 0x1B, 0x81 }, new byte[] { 0, 0, 0, 1 });

        [Fact]
        public void TheFirstModelListHoldingTheModelPicksTheFormAndTheFallbackHandsBackTheProtocol()
        {
            var cases = new[]
            {
                // HT300 is also in HLP106B_ParameterSetting, which comes later.
                Tuple.Create("HT300", typeof(FormSetting_HT)),
                Tuple.Create("HLP106B", typeof(FormSetting_106B_Seagull)),
                Tuple.Create("PPTII-A", typeof(FormDIPSettingPPTII_A)),
                Tuple.Create("TP805", typeof(FormSetting_TP80)),
            };
            foreach (var c in cases)
                using (var fake = Fake())
                using (var main = new FormFunctionTest())
                    Assert.Equal(c.Item2, PressParameterSetting(main, c.Item1, fake));

            using (var fake = Fake())
            using (var main = new FormFunctionTest())
            {
                Type opened = PressParameterSetting(main, "UNLISTED-1", fake, dialog => ((ComboBox)dialog.Controls.Find("cmbProtocol", true)[0]).SelectedIndex = 3);
                Assert.Equal(typeof(FormSetting_Seagull), opened);
                Assert.Equal(3, Member(main, "WhichProtocol"));
            }
        }

        [Fact]
        public void StarModelIsSwitchedBeforeTheDialogAndBackAfterIt()
        {
            using (var fake = Fake())
            using (var main = new FormFunctionTest())
            {
                Assert.Equal(typeof(FormSetting_MPT_EII), PressParameterSetting(main, "MPTEII", fake));
                byte[] expected = { 0x1B, 0x1B, 0x81, 0x1B, 0x1B, 0x80, 0x00, 0x1F, 0x1B, 0x2B, 0x1B, 0x1B, 0x80, 0x01 };
                Assert.Equal(expected, fake.Peer.WaitFor(expected.Length));
            }
        }
    }
}
