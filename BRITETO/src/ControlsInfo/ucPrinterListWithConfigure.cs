/*
 * Lets the user keep a list of printers, each a model, a port type and that port's configure
 * string, held in a DataTable bound to lstPrinter and saved to a text file. The constructor loads
 * the file, fills the choices and binds the list. Picking a row copies its values into the fields,
 * and Add, Edit and Remove change the table; SaveList then rewrites the whole file and raises
 * PrinterListChanged. Other code reads the picked printer through GetCurrentPrinterType and
 * GetCurrentPortSettings, which need a row selected.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BRITETO.EntLib.Ports;
using BRITETO.Printer;

namespace BRITETO.ControlsInfo.Res
{
    /// <summary>
    /// The list of configured printers, each shown as "model | port type | port settings", with
    /// the fields to add, edit and remove one and a connection test. The list is kept in
    /// PrinterList.txt beside the program, one list text per line.
    /// </summary>
    public partial class ucPrinterListWithConfigure : UserControl
    {
        /// <summary>
        /// Resolved once from the program's base directory, so the list does not depend on the
        /// working directory.
        /// </summary>
        private static readonly string ListFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrinterList.txt");

        /// <summary>
        /// Gives the label and message texts by key, from the same resources InitializeComponent
        /// applies.
        /// </summary>
        private readonly ComponentResourceManager resources = new ComponentResourceManager(typeof(ucPrinterListWithConfigure));

        /// <summary>
        /// Starts true; while false, the connection test only shows a message and opens nothing.
        /// </summary>
        private bool canCheckConnected = true;

        /// <summary>
        /// ID (int) names the row in lstPrinter.SelectedValue; Text is the list text.
        /// </summary>
        public DataTable dtPrinters = new DataTable("Printers");

        /// <summary>
        /// Raised after every save and on every change of selection, including a change to no
        /// selection.
        /// </summary>
        public event EventHandler PrinterListChanged;

        public ucPrinterListWithConfigure()
        {
            InitializeComponent();
            // IDs start at 1 and keep counting after removals, so an ID names one row for the
            // table's lifetime and is not its position in the list.
            DataColumn id = dtPrinters.Columns.Add("ID", typeof(int));
            id.AutoIncrement = true;
            id.AutoIncrementSeed = 1;
            dtPrinters.Columns.Add("Model");
            dtPrinters.Columns.Add("PortType");
            dtPrinters.Columns.Add("Settings");
            // Text is an expression column, recomputed whenever one of the three parts changes;
            // for model M on LPT with the default device it reads "M | LPT | /dev/lp0", which is
            // also the line SaveList writes.
            dtPrinters.Columns.Add("Text", typeof(string), "Model + ' | ' + PortType + ' | ' + Settings");
            if (File.Exists(ListFile))
            {
                foreach (string line in File.ReadAllLines(ListFile).Where(l => l.Trim().Length > 0))
                {
                    // A saved line splits back at '|' into model, port type and settings, each
                    // trimmed of the spaces Text put around the separators; a line needs two
                    // separators.
                    string[] parts = line.Split('|');
                    AddRow(parts[0].Trim(), parts[1].Trim(), parts[2].Trim());
                }
            }
            // Models come from the comma-separated GlobalConst.AllPrinter with blank entries and
            // repeats dropped; cmbModel keeps its default style, so a model not in the list can
            // still be typed.
            cmbModel.Items.AddRange(GlobalConst.AllPrinter.Split(',').Where(m => m.Trim().Length > 0).Distinct().ToArray());
            cmbPortType.Items.AddRange(new object[] { "COM", "USB", "LPT", "TCPIP" });
            // Setting the index runs cmbPortType_SelectedIndexChanged, which sets the labels and
            // fields to the COM defaults.
            cmbPortType.SelectedIndex = 0;
            lstPrinter.DisplayMember = "Text";
            lstPrinter.ValueMember = "ID";
            // Rows are loaded before binding; after binding the selection is cleared, and the
            // handler is attached only afterwards, so neither step refills the fields or raises
            // PrinterListChanged.
            lstPrinter.DataSource = dtPrinters;
            lstPrinter.SelectedIndex = -1;
            lstPrinter.SelectedIndexChanged += lstPrinter_SelectedIndexChanged;
        }

        public bool CanCheckConnected
        {
            // Write-only; btnConnectTest_Click reads the flag at each click.
            set { canCheckConnected = value; }
        }

        public bool SelectedPrinter()
        {
            return lstPrinter.SelectedIndex >= 0;
        }

        /// <summary>
        /// The model name, as PrinterUtility.CreatePrinterObject takes it.
        /// </summary>
        public string GetCurrentPrinterType()
        {
            // Throws when nothing is selected, since CurrentRow then has no item; check
            // SelectedPrinter first.
            return CurrentRow()["Model"].ToString();
        }

        public IPortSettings GetCurrentPortSettings()
        {
            DataRow row = CurrentRow();
            // A new settings object on each call, built from the port type name and loaded from
            // the saved configure string, so changes to it do not reach the table.
            IPortSettings settings = NewSettings(row["PortType"].ToString());
            settings.SetByConfigureString(row["Settings"].ToString());
            return settings;
        }

        private DataRow CurrentRow()
        {
            // The bound item is a DataRowView over dtPrinters; a null SelectedItem makes this
            // throw.
            return ((DataRowView)lstPrinter.SelectedItem).Row;
        }

        private static IPortSettings NewSettings(string portType)
        {
            // Any port type other than COM, USB and LPT, including an unknown one read from the
            // list file, gets TCPIP settings.
            switch (portType)
            {
                case "COM":
                    return new SerialPortSettings();
                case "USB":
                    return new USBSettings();
                case "LPT":
                    return new ParallelPortSettings();
                default:
                    return new TCPIPSettings();
            }
        }

        private void AddRow(string model, string portType, string settings)
        {
            DataRow row = dtPrinters.NewRow();
            row["Model"] = model;
            row["PortType"] = portType;
            row["Settings"] = settings;
            // The ID column fills itself, and Text follows from the three values.
            dtPrinters.Rows.Add(row);
        }

        /// <summary>
        /// The settings typed in the fields, in the port settings' own configure string: COM
        /// "port,baud rate,data bits", USB "device,False", LPT "device", TCPIP "address,port".
        /// </summary>
        private string TypedSettings()
        {
            IPortSettings settings = NewSettings(cmbPortType.Text);
            // cmbNumber is shown only for COM and TCPIP, which take a second value; USB and LPT
            // get the device path alone, so USB's second value falls to False.
            if (cmbNumber.Visible)
                settings.SetPortProperties(txtAddress.Text.Trim(), cmbNumber.Text.Trim());
            else
                settings.SetPortProperties(txtAddress.Text.Trim());
            // The string comes from the settings class, so the saved form is the one that class's
            // SetByConfigureString reads.
            return settings.GenConfigureString();
        }

        private void ShowSettings(string settings)
        {
            // Only the first two comma parts are shown: a USB string "device,False" shows just the
            // device, and COM data bits stay out of the fields.
            string[] parts = settings.Split(',');
            txtAddress.Text = parts[0];
            // parts[1] is read only while cmbNumber is visible, that is, for COM and TCPIP
            // strings, which carry a second part.
            cmbNumber.Text = cmbNumber.Visible ? parts[1] : "";
        }

        private void SaveList()
        {
            // Rewrites the whole file from the Text column in table order, so the file matches the
            // table after each Add, Edit and Remove.
            File.WriteAllLines(ListFile, dtPrinters.Rows.Cast<DataRow>().Select(r => r["Text"].ToString()).ToArray());
            OnPrinterListChanged();
        }

        private void OnPrinterListChanged()
        {
            if (PrinterListChanged != null)
                PrinterListChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// The fields follow the port type: COM asks for the port and baud rate, USB and LPT for
        /// the device, TCPIP for the address and port; they start at the type's default settings.
        /// </summary>
        private void cmbPortType_SelectedIndexChanged(object sender, EventArgs e)
        {
            string portType = cmbPortType.Text;
            // Label texts come from resources by key: strPortName for COM, strIPAddress for TCPIP,
            // strDevice for USB and LPT.
            lblAddress.Text = resources.GetString(portType == "COM" ? "strPortName" : portType == "TCPIP" ? "strIPAddress" : "strDevice");
            lblNumber.Text = resources.GetString(portType == "COM" ? "strBaudRate" : "strIPPort");
            lblNumber.Visible = cmbNumber.Visible = portType == "COM" || portType == "TCPIP";
            // Cleared for every type so TCPIP offers no baud rates; COM lists each
            // SerialPortBaudRates value as its number.
            cmbNumber.Items.Clear();
            if (portType == "COM")
                cmbNumber.Items.AddRange(Enum.GetValues(typeof(SerialPortBaudRates)).Cast<int>().Select(b => b.ToString()).ToArray());
            // Resets the fields to the new type's defaults; when a list pick changes the type,
            // lstPrinter_SelectedIndexChanged overwrites them right after with the row's own
            // settings.
            ShowSettings(NewSettings(portType).GenConfigureString());
        }

        /// <summary>
        /// A pick enables the connection test unless the model is in
        /// GlobalConst.NIsHaveConnectTestPrinterList, as in the main window.
        /// </summary>
        private void lstPrinter_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The && keeps CurrentRow from being read when nothing is selected.
            btnConnectTest.Enabled = SelectedPrinter() && !GlobalConst.NIsHaveConnectTestPrinterList.Contains(CurrentRow()["Model"].ToString());
            if (SelectedPrinter())
            {
                DataRow row = CurrentRow();
                cmbModel.Text = row["Model"].ToString();
                // This may run cmbPortType_SelectedIndexChanged, which writes default values, so
                // ShowSettings must come after it; when the type is unchanged the event does not
                // fire and the field layout stays.
                cmbPortType.Text = row["PortType"].ToString();
                ShowSettings(row["Settings"].ToString());
            }
            // Raised for every change, so listeners also hear of a cleared selection.
            OnPrinterListChanged();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (cmbModel.Text.Trim().Length == 0)
            {
                MessageBox.Show(resources.GetString("msgNoModel"));
                return;
            }
            AddRow(cmbModel.Text.Trim(), cmbPortType.Text, TypedSettings());
            // A new row goes to the end of the table, so the last index is the new printer;
            // selecting it refills the fields with the same values and sets the test button as for
            // any pick.
            lstPrinter.SelectedIndex = dtPrinters.Rows.Count - 1;
            SaveList();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (!SelectedPrinter())
            {
                MessageBox.Show(resources.GetString("msgNoPrinter"));
                return;
            }
            // Read first: a change of the bound row refills the fields.
            string model = cmbModel.Text.Trim();
            string portType = cmbPortType.Text;
            string settings = TypedSettings();
            DataRow row = CurrentRow();
            // BeginEdit and EndEdit commit the three values as one edit, after which Text is
            // recomputed from all of them.
            row.BeginEdit();
            row["Model"] = model;
            row["PortType"] = portType;
            row["Settings"] = settings;
            row.EndEdit();
            // Repaints the list so the edited row shows its new Text.
            lstPrinter.Invalidate();
            SaveList();
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (!SelectedPrinter())
            {
                MessageBox.Show(resources.GetString("msgNoPrinter"));
                return;
            }
            // CurrentRow must be read before the selection is cleared.
            dtPrinters.Rows.Remove(CurrentRow());
            // Clears the selection so no printer stays picked once its row is gone.
            lstPrinter.SelectedIndex = -1;
            SaveList();
        }

        /// <summary>
        /// Opens the selected printer's port and asks it to answer (BasePrinter.TestConnection).
        /// </summary>
        private void btnConnectTest_Click(object sender, EventArgs e)
        {
            if (!SelectedPrinter())
            {
                MessageBox.Show(resources.GetString("msgNoPrinter"));
                return;
            }
            // Checked after the selection, so a missing pick is reported first.
            if (!canCheckConnected)
            {
                MessageBox.Show(resources.GetString("msgCannotCheck"));
                return;
            }
            // The printer object and its port come from the saved row, not from the fields, so
            // unsaved edits are not tested.
            BasePrinter printer = PrinterUtility.CreatePrinterObject(GetCurrentPrinterType());
            printer.SetPortsettings(GetCurrentPortSettings());
            try
            {
                // An exception from the test is shown by its own message, kept apart from a
                // printer that gave no answer.
                MessageBox.Show(resources.GetString(printer.TestConnection() ? "msgConnected" : "msgNoAnswer"));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
