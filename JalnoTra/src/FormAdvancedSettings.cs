/*
 * Holds one printer connection and shows up to eight settings buttons for it. On load, each button
 * is enabled when the printer's model is in its list. Two of them, manufacture date and Bluetooth,
 * also need one of three program types. A single click handler then opens the matching dialog
 * modally and hands it the same printer object. IsFactory must be set before the black mark button
 * is clicked, because it is read at that point and passed on to that dialog only.
 */
using System;
using System.Windows.Forms;
using BRITETO.Printer;
using BRITETO.PrinterSetting;

namespace JalnoTra
{
    /// <summary>
    /// Opens the settings dialogs for the selected printer. Each button is enabled by the model's
    /// GlobalConst list and, where IsAdvancedSettings in FormFunctionTest adds one, by the same
    /// role condition.
    /// </summary>
    public partial class FormAdvancedSettings : Form
    {
        private BasePrinter printer;
        /// <summary>
        /// The model name wrapped in commas, such as ",TP805,", as FormFunctionTest passes it.
        /// </summary>
        private string strPrinterName;
        private int whichProtocol;
        private bool isFactory;
        private bool isDealer;

        /// <summary>
        /// Stores the printer, its comma-wrapped name and the protocol number. No port is opened
        /// here, and the button states are not settled until Load runs.
        /// </summary>
        public FormAdvancedSettings(BasePrinter printer, string printerName, int whichProtocol)
        {
            InitializeComponent();
            this.printer = printer;
            strPrinterName = printerName;
            this.whichProtocol = whichProtocol;
        }

        /// <summary>
        /// Write-only. It reaches only FormBlackMarkSetting, at the moment that dialog is created
        /// in Do.
        /// </summary>
        public bool IsFactory
        {
            set { isFactory = value; }
        }

        public bool IsDealer
        {
            set { isDealer = value; }
        }

        private void FormAdvancedSettings_Load(object sender, EventArgs e)
        {
            // Exact string comparison against three program types. Any other value, including
            // null, gives false, so the manufacture date and Bluetooth buttons stay disabled
            // whatever the model is.
            bool factoryRole = Program.ProgramType == "-Factory" || Program.ProgramType == "-RAD" || Program.ProgramType == "-DQA";
            // Each list is checked for the name in its comma-wrapped form, so the lists must hold
            // names in that same form.
            btnBlackMarkSetting.Enabled = GlobalConst.IsbtnBlackMarkSetting.Contains(strPrinterName);
            btnEthernetSetting.Enabled = GlobalConst.IsbtnEthernetSetting.Contains(strPrinterName);
            btnSetManufactureDate.Enabled = GlobalConst.IsbtnSetManufactureDate.Contains(strPrinterName) && factoryRole;
            btnUSBSetting.Enabled = GlobalConst.IsbtnUSBSetting.Contains(strPrinterName);
            btnSellPrint.Enabled = GlobalConst.IsbtnSellPrint.Contains(strPrinterName);
            btnLabelStyleSetting.Enabled = GlobalConst.IsbtnLabelStyleSetting.Contains(strPrinterName);
            btnSetPrintDirection.Enabled = GlobalConst.IsbtnSetPrintDirection.Contains(strPrinterName);
            btnSetBTFunction.Enabled = GlobalConst.IsbtnSetBTFunction.Contains(strPrinterName) && factoryRole;
        }

        /// <summary>
        /// Shared click handler: the sender decides which dialog gets the printer and opens. Each dialog
        /// is disposed when it closes.
        /// </summary>
        private void Do(object sender, EventArgs e)
        {
            // The branches compare the sender by reference to each button field. A sender that
            // matches none of them opens nothing.
            if (sender == btnBlackMarkSetting)
            {
                // The object initializer sets IsFactory before SetPrinter and ShowDialog, so the
                // dialog already knows the role when it first uses the printer.
                using (FormBlackMarkSetting form = new FormBlackMarkSetting { IsFactory = isFactory })
                {
                    form.SetPrinter(printer);
                    // ShowDialog blocks until the user closes the dialog, so only one settings
                    // dialog is ever open from this window at a time.
                    form.ShowDialog();
                }
            }
            else if (sender == btnEthernetSetting)
            {
                using (FormServerSettingEthernet form = new FormServerSettingEthernet())
                {
                    form.SetPrinter(printer);
                    form.ShowDialog();
                }
            }
            else if (sender == btnSetManufactureDate)
            {
                using (FormSetManufactureDate form = new FormSetManufactureDate())
                {
                    form.SetPrinter(printer);
                    form.ShowDialog();
                }
            }
            else if (sender == btnUSBSetting)
            {
                using (FormUSBSetting form = new FormUSBSetting())
                {
                    form.SetPrinter(printer);
                    form.ShowDialog();
                }
            }
            else if (sender == btnSellPrint)
            {
                using (frmSavingPrintSetting form = new frmSavingPrintSetting())
                {
                    form.SetPrinter(printer);
                    form.ShowDialog();
                }
            }
            else if (sender == btnLabelStyleSetting)
            {
                using (FormLabelStyleSetting form = new FormLabelStyleSetting())
                {
                    form.SetPrinter(printer);
                    form.ShowDialog();
                }
            }
            else if (sender == btnSetPrintDirection)
            {
                // This dialog and the Bluetooth one take the printer through their constructor
                // instead of SetPrinter.
                using (FormSetPrintDirection form = new FormSetPrintDirection(printer))
                {
                    form.ShowDialog();
                }
            }
            else if (sender == btnSetBTFunction)
            {
                using (FormSetBTFunction form = new FormSetBTFunction(printer))
                {
                    form.ShowDialog();
                }
            }
        }
    }
}
