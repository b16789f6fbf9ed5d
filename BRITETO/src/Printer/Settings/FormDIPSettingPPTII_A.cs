using System;
using System.Windows.Forms;
using BRITETO.EntLib.Ports;
using BRITETO.Printer.PrinterConfigure;

namespace BRITETO.Printer.Settings
{
    /// <summary>
    /// PPTII-A 参数设置: baud rate and print density, each sent as the one data byte of its
    /// command. The printer does not answer them.
    /// </summary>
    public partial class FormDIPSettingPPTII_A : Form
    {
        private BasePrinter printer;

        public FormDIPSettingPPTII_A()
        {
            InitializeComponent();
            // The baud rate byte is the rate's place in this list: 0 = 4800, 1 = 9600, ...
            foreach (SerialPortBaudRates rate in Enum.GetValues(typeof(SerialPortBaudRates)))
                cmbBaudRate.Items.Add((int)rate);
            cmbBaudRate.SelectedItem = (int)SerialPortBaudRates.BaudRate_9600;
        }

        public void SetPrinter(BasePrinter printer)
        {
            this.printer = printer;
        }

        private void btnSetBaudRate_Click(object sender, EventArgs e)
        {
            Set(Command.SET_PPTIIA_BAUDRATE, (byte)cmbBaudRate.SelectedIndex);
        }

        private void btnSetDensity_Click(object sender, EventArgs e)
        {
            byte density;
            if (!byte.TryParse(txtDensity.Text, out density))
            {
                MessageBox.Show(ResourceMine.InvalidByteValue);
                txtDensity.Focus();
                return;
            }
            Set(Command.SET_PPTIIA_PIN_DENSITY, density);
        }

        private void Set(Command command, byte value)
        {
            // SetPPTIIAInfo keeps the last byte of the command for the value.
            byte[] data = printer.CommandHelper.GetCommand(command);
            data[data.Length - 1] = value;
            try
            {
                printer.SetPPTIIAInfo(data, command);
                MessageBox.Show(ResourceMine.SettingsSuccess);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
