using System;
using System.Windows.Forms;
using BRITETO.Printer.PrinterConfigure;

namespace BRITETO.Printer.Settings
{
    /// <summary>
    /// 参数设置: reads the printer's parameter (DIP) bytes, writes the edited bytes back and keeps
    /// the protocol chosen for the later tools. The model-specific forms derive from it.
    /// </summary>
    public partial class FormSetting_Seagull : Form
    {
        private BasePrinter printer;
        private TextBox[] txtBytes;

        public FormSetting_Seagull()
        {
            InitializeComponent();
            txtBytes = new TextBox[] { txtByte1, txtByte2, txtByte3, txtByte4 };
        }

        /// <summary>
        /// Protocol code: 0 ESC, 1 TSC, 2 STAR, 3 CPCL, 4 ZPL, in the order of the list; -1 (no
        /// protocol found) selects none and is handed back as it came.
        /// </summary>
        public int WhichProtocol
        {
            get { return cmbProtocol.SelectedIndex; }
            set { cmbProtocol.SelectedIndex = value; }
        }

        public bool IsCustomer { get; set; }

        public bool IsFactory { get; set; }

        public void SetPrinter(BasePrinter printer)
        {
            this.printer = printer;
        }

        private void FormSetting_Seagull_Load(object sender, EventArgs e)
        {
            btnRead_Click(btnRead, e);
        }

        private void btnRead_Click(object sender, EventArgs e)
        {
            try
            {
                // The reply is 4 bytes, one field each.
                byte[] dip = printer.GetPrinterHardwareInfo(Command.GET_DIP);
                for (int i = 0; i < txtBytes.Length; i++)
                    txtBytes[i].Text = dip[i].ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnWrite_Click(object sender, EventArgs e)
        {
            // SetPrinterDIPInfoAndCheck writes the SET_DIP header over the start of the buffer; the
            // bytes follow it.
            int header = printer.CommandHelper.QueryCommandLength(Command.SET_DIP);
            byte[] dip = new byte[header + txtBytes.Length];
            for (int i = 0; i < txtBytes.Length; i++)
            {
                if (!byte.TryParse(txtBytes[i].Text, out dip[header + i]))
                {
                    MessageBox.Show(ResourceMine.InvalidByteValue);
                    txtBytes[i].Focus();
                    return;
                }
            }
            try
            {
                printer.SetPrinterDIPInfoAndCheck(dip, Command.SET_DIP, new byte[2]);
                MessageBox.Show(ResourceMine.SettingsSuccess);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
