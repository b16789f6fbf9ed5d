/*
 * Drives the main window under different roles and checks which buttons a picked printer enables.
 * Every test starts and ends with the printer list file deleted. The PrinterList collection keeps
 * xUnit from running these tests alongside the others that use that file. Windows are built as the
 * start builds them, with the role stored in the static Program.ProgramType, which Dispose resets;
 * private fields are reached through reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BRITETO.ControlsInfo.Res;
using BRITETO.Printer;
using JalnoTra;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The start and the main window's rules: the role switch, the printer list's text, and the
    /// buttons each pick enables.
    /// </summary>
    [Collection("PrinterList")]
    public class MainWindowTests : IDisposable
    {
        public MainWindowTests()
        {
            File.Delete(PrinterListTests.ListFile);
        }

        public void Dispose()
        {
            File.Delete(PrinterListTests.ListFile);
            // The role is static state, so leaving it set would carry one test's role into the
            // next.
            Program.ProgramType = "";
        }

        private static T Field<T>(object form, string name)
        {
            // A misspelt field name makes GetField return null and the call throw, which fails the
            // test rather than reading a wrong member.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>The main window as Program.Main creates it, shown.</summary>
        private static FormFunctionTest MainWindow(string role)
        {
            // The role goes into Program.ProgramType as well as into the arguments; that is the
            // same value the start test checks Main leaves there.
            Program.ProgramType = role;
            var form = new FormFunctionTest(new[] { role });
            form.Show();
            return form;
        }

        private static void Pick(FormFunctionTest form, int index)
        {
            // Setting SelectedIndex raises the list's selection change as a user's click would,
            // which is what updates the window's buttons and fields.
            Field<ucPrinterListWithConfigure>(form, "ucPrinterListWithConfigure1").lstPrinter.SelectedIndex = index;
        }

        [Fact]
        public void StartRunsTheMainWindowWithTheRoleAndAgainAfterALanguageSwitch()
        {
            var roles = new List<bool>();
            MethodInfo main = typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            // Every dialog that comes up records whether it is flagged Dealer and not Customer. On
            // the first one the English menu item is clicked, and a second entry proves a new
            // window came up with the same role, giving { true, true }.
            Ui.Dismiss(() => main.Invoke(null, new object[] { new[] { "-Dealer" } }), dialog =>
            {
                roles.Add(Field<bool>(dialog, "isDealer") && !Field<bool>(dialog, "isCustomer"));
                if (roles.Count == 1)
                    Field<ToolStripMenuItem>(dialog, "englishToolStripMenuItem").PerformClick();
            });
            Assert.Equal("-Dealer", Program.ProgramType);
            Assert.Equal(new[] { true, true }, roles);
        }

        [Fact]
        public void PickEnablesButtonsByTheModelAndPortTypeInTheListText()
        {
            using (FormFunctionTest form = MainWindow("-Customer"))
            {
                var list = Field<ucPrinterListWithConfigure>(form, "ucPrinterListWithConfigure1");
                // Four rows, indices 0 to 3. The last two share a model and differ only in port
                // type, so for them the port type alone decides the firmware button.
                PrinterListTests.Add(list, "CB5V", "TCPIP", "127.0.0.1", "9111");
                PrinterListTests.Add(list, "MPD2", "TCPIP", "127.0.0.1", "9111");
                PrinterListTests.Add(list, "HM-R300", "COM", "/tmp/ttyA", "115200");
                PrinterListTests.Add(list, "HM-R300", "LPT", "/tmp/ttyA", null);
                var parameter = Field<Button>(form, "btnParameterSetting");
                var firmware = Field<Button>(form, "btnFWUpdate");

                Pick(form, 0);
                // The picked model is held wrapped in commas, here ",CB5V,".
                Assert.Equal(",CB5V,", Field<string>(form, "strPrinterName"));
                Assert.False(parameter.Enabled);
                Assert.True(firmware.Enabled);
                Assert.True(list.btnConnectTest.Enabled);
                Pick(form, 1);
                Assert.True(parameter.Enabled);
                // A YModem model updates over COM (in its COM list) but not over LPT; it has no
                // connection test (NIsHaveConnectTestPrinterList).
                Pick(form, 2);
                Assert.True(firmware.Enabled);
                Assert.False(list.btnConnectTest.Enabled);
                Pick(form, 3);
                Assert.Equal(",HM-R300,", Field<string>(form, "strPrinterName"));
                Assert.False(firmware.Enabled);
            }
        }

        [Fact]
        public void AdvancedSettingsFollowsTheRole()
        {
            var enabled = new List<string>();
            foreach (string role in new[] { "-Customer", "-Factory", "-Technical", "-Dealer" })
                using (FormFunctionTest form = MainWindow(role))
                {
                    var list = Field<ucPrinterListWithConfigure>(form, "ucPrinterListWithConfigure1");
                    PrinterListTests.Add(list, "CB5V", "TCPIP", "127.0.0.1", "9111");
                    PrinterListTests.Add(list, "MPD2", "TCPIP", "127.0.0.1", "9111");
                    for (int i = 0; i < 2; i++)
                    {
                        Pick(form, i);
                        if (Field<Button>(form, "btnAdvancedSettings").Enabled)
                            enabled.Add(role + " " + list.GetCurrentPrinterType());
                    }
                    // Each role's window loads the list file. Deleting it here keeps the next role
                    // from starting with these two rows and adding two more, which would shift the
                    // indices picked.
                    File.Delete(PrinterListTests.ListFile);
                }
            // MPD2 is in the Technical and Dealer exclusion lists; a Customer gets no rule for either model.
            Assert.Equal(new[] { "-Factory CB5V", "-Factory MPD2", "-Technical CB5V", "-Dealer CB5V" }, enabled);
        }

        [Fact]
        public void FirmwareUpdateThatFailsShowsItsError()
        {
            // Starting and stopping a listener leaves a port nobody listens on, so connecting to
            // the printer added below fails.
            var closed = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            closed.Start();
            int port = ((System.Net.IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            using (FormFunctionTest form = MainWindow("-Customer"))
            {
                var firmware = Field<Button>(form, "btnFWUpdate");
                // Nothing picked, so the printer object is never built.
                Assert.Single(Ui.Dismiss(() => firmware.PerformClick()));
                // A model outside the USB list and the TP series, whose printer does not answer.
                PrinterListTests.Add(Field<ucPrinterListWithConfigure>(form, "ucPrinterListWithConfigure1"), "CB5V", "TCPIP", "127.0.0.1", port.ToString());
                Pick(form, 0);
                // Each click is expected to yield exactly one message: the first with no printer
                // picked, the second after the connection fails.
                Assert.Single(Ui.Dismiss(() => firmware.PerformClick()));
            }
        }

        [Fact]
        public void ToolButtonOpensItsToolForThePickedPrinter()
        {
            using (var fake = new FakePrinter())
            using (FormFunctionTest form = MainWindow("-Customer"))
            {
                var test = Field<Button>(form, "btnPrinterTest");
                // With the list still empty, the button only shows this prompt and opens no tool.
                Assert.Equal(new[] { "Please select a printer first." }, Ui.Dismiss(() => test.PerformClick()));
                PrinterListTests.Add(Field<ucPrinterListWithConfigure>(form, "ucPrinterListWithConfigure1"), "TP805", "TCPIP", "127.0.0.1", fake.Peer.Port.ToString());
                var opened = new List<string>();
                Ui.Dismiss(() => test.PerformClick(), dialog => opened.Add(dialog.GetType().Name));
                Assert.Equal(new[] { "FormPrinterTest" }, opened);
                // Once the tool window has been dismissed, the printer's port is expected to be
                // closed again.
                Assert.False(Field<BasePrinter>(form, "printer").IsPortOpen);
            }
        }
    }
}
