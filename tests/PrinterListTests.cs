/*
 * Adds, edits and removes rows in the printer list control. It checks that the list persists to
 * PrinterList.txt in the program folder and that a row's settings build a working printer. The
 * file is deleted before and after each test, and the PrinterList collection keeps the other tests
 * that use it from running alongside. Add and Shown are also used by the main window tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using BRITETO.ControlsInfo.Res;
using BRITETO.Printer;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The main window's printer list. It keeps PrinterList.txt beside the program, which the
    /// main window tests use as well.
    /// </summary>
    [Collection("PrinterList")]
    public class PrinterListTests : IDisposable
    {
        /// <summary>
        /// The program's folder rather than the working directory, so a second control instance
        /// loads the same file.
        /// </summary>
        public static readonly string ListFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrinterList.txt");

        public PrinterListTests()
        {
            File.Delete(ListFile);
        }

        public void Dispose()
        {
            File.Delete(ListFile);
        }

        /// <summary>Fills the fields and clicks Add, as the user does.</summary>
        public static void Add(ucPrinterListWithConfigure list, string model, string portType, string address, string number)
        {
            // The fields are filled before Add is clicked because the click reads them; the port
            // type is set as a selected item, so it must be one the combo holds.
            list.Controls["cmbModel"].Text = model;
            ((ComboBox)list.Controls["cmbPortType"]).SelectedItem = portType;
            list.Controls["txtAddress"].Text = address;
            list.Controls["cmbNumber"].Text = number;
            ((Button)list.Controls["btnAdd"]).PerformClick();
        }

        public static ucPrinterListWithConfigure Shown(Form form)
        {
            var list = new ucPrinterListWithConfigure();
            form.Controls.Add(list);
            form.Show();
            return list;
        }

        [Fact]
        public void AddedPrinterIsPickedAndItsSettingsReachThePrinter()
        {
            using (var fake = new FakePrinter().On(new byte[] { 0x1d, 0x61, 0xff }, new byte[] { 0x14, 0x00, 0x00, 0x0f }))
            using (var form = new Form())
            {
                ucPrinterListWithConfigure list = Shown(form);
                int changes = 0;
                list.PrinterListChanged += (s, e) => changes++;
                // With the list empty nothing is selected; adding a row picks it.
                Assert.False(list.SelectedPrinter());
                Add(list, "TP805", "TCPIP", "127.0.0.1", fake.Peer.Port.ToString());

                Assert.True(list.SelectedPrinter());
                Assert.True(changes > 0);
                Assert.Equal("TP805 | TCPIP | 127.0.0.1," + fake.Peer.Port, list.lstPrinter.Text);
                // The selected value is the row key; trimmed, it is matched against the ID column
                // of the backing table.
                string key = list.lstPrinter.SelectedValue.ToString().Trim();
                Assert.Equal("TP805", list.dtPrinters.Select("ID='" + key + "'")[0]["Model"]);
                BasePrinter printer = PrinterUtility.CreatePrinterObject(list.GetCurrentPrinterType());
                printer.SetPortsettings(list.GetCurrentPortSettings());
                printer.PrintText("Hi", "ASCII", 0, false);
                // Of the first four bytes received, the two after the first two are read as the
                // text, so "Hi" must sit at offsets 2 and 3.
                Assert.Equal("Hi", Encoding.ASCII.GetString(fake.Peer.WaitFor(4).Skip(2).Take(2).ToArray()));

                // The connection test sends the request paired with a reply above, and that reply
                // leads to the success message.
                var texts = Ui.Dismiss(() => list.btnConnectTest.PerformClick());
                Assert.Equal(new[] { "The printer answered: the connection works." }, texts);
                Assert.Contains(fake.Requests, r => r.SequenceEqual(new byte[] { 0x1d, 0x61, 0xff }));
            }
        }

        [Fact]
        public void ListIsKeptBesideTheProgramAndEditedInPlace()
        {
            using (var form = new Form())
            {
                ucPrinterListWithConfigure list = Shown(form);
                Add(list, "TP805", "TCPIP", "127.0.0.1", "9111");
                Add(list, "MPT-II", "COM", "/tmp/ttyA", "115200");
                list.lstPrinter.SelectedIndex = 0;
                list.Controls["txtAddress"].Text = "127.0.0.2";
                ((Button)list.Controls["btnEdit"]).PerformClick();
                list.lstPrinter.SelectedIndex = 1;
                Assert.Equal("/tmp/ttyA", list.Controls["txtAddress"].Text);
                Assert.Equal("115200", list.Controls["cmbNumber"].Text);
            }
            // A new control on a new form reads the saved file, which proves both adds and the
            // edit were written.
            using (var form = new Form())
            {
                ucPrinterListWithConfigure list = Shown(form);
                // The edited row keeps its place with the new address; the COM row's text carries
                // a third value, 8, that was never typed.
                Assert.Equal(new[] { "TP805 | TCPIP | 127.0.0.2,9111", "MPT-II | COM | /tmp/ttyA,115200,8" },
                    list.dtPrinters.Rows.Cast<System.Data.DataRow>().Select(r => r["Text"].ToString()));
                list.lstPrinter.SelectedIndex = 0;
                ((Button)list.Controls["btnRemove"]).PerformClick();
                Assert.False(list.SelectedPrinter());
                // The file holds one line per remaining row, in the same text the list shows.
                Assert.Equal(new[] { "MPT-II | COM | /tmp/ttyA,115200,8" }, File.ReadAllLines(ListFile));
                // Nothing is selected after the removal, so a second Remove only shows a prompt.
                var texts = Ui.Dismiss(() => ((Button)list.Controls["btnRemove"]).PerformClick());
                Assert.Equal(new[] { "Please select a printer in the list first." }, texts);
            }
        }
    }
}
