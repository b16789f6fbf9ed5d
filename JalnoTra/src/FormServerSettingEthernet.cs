/*
 * Reads and writes a printer's server IPv4 address and port. On load it opens the port if needed,
 * sends a query frame, waits, and fills four octet boxes and a port box from a six-byte reply.
 * Saving sends a fixed frame, an address frame and a closing frame, then closes the port and the
 * form. SetPrinter must be called before the form loads, since both paths use the printer. Key and
 * text handlers keep each octet box to digits no greater than 255.
 */
using System;
using System.Windows.Forms;


using BRITETO;
using BRITETO.Printer;

namespace JalnoTra
{
	public partial class FormServerSettingEthernet : System.Windows.Forms.Form
	{

		private System.ComponentModel.IContainer components;
        /// <summary>
        /// Null until SetPrinter is called.
        /// </summary>
        private BasePrinter printer;
        
		public FormServerSettingEthernet()
		{
			InitializeComponent();
		}

        public void SetPrinter(BasePrinter prn)
        {
            printer = prn;
        }
		private void btnClose_Click(object sender, System.EventArgs e)
		{
            Dispose();
			Close();
		}
        void FormSettingEthernet_Load(object sender, EventArgs e)
        {
            if (!printer.IsPortOpen)
            {
                printer.OpenPort();
            }

            byte[] buffer = new byte[] { 0x1d, 0x28, (byte)'E', 0x02, 0x00, 0x06, 0x0B };

            printer.WriteData(buffer, buffer.Length);
            // Gives the printer 100 ms to answer before the six-byte read.
            System.Threading.Thread.Sleep(100);
            byte[] reply = new byte[6];

            printer.ReadData(ref reply, 0, reply.Length);

            // Reply bytes 0 to 3 are stored in reverse, so reply[3] fills the first box and reply[0]
            // the last.
            this.txtSIP1.Text = reply[3].ToString();
            this.txtSIP2.Text = reply[2].ToString();
            this.txtSIP3.Text = reply[1].ToString();
            this.txtSIP4.Text = reply[0].ToString();

            // Port is read low byte first, as it is written, e.g. 0x28, 0x23 gives 40 + 35 * 256 = 9000.
            this.txtSIPPort.Text = (reply[4] + reply[5] * 256).ToString();
        }

		private void CheckImportNumber(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// A dot sends Tab to move focus to the next box, so "192.168" flows across boxes; the
			// dot itself is then rejected below.
			if(e.KeyChar == '.')
				SendKeys.Send("{TAB}");

			// Only digits and backspace (8) get through.
			if(e.KeyChar < '0' ||  e.KeyChar > '9')
			if(e.KeyChar != 8)
				e.Handled = true;		
		}

		private void CheckMAC(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{

			// Drops anything outside '0' to 'F' except backspace; the next test drops the symbols
			// between '9' and 'A', leaving 0-9 and A-F.
			if(e.KeyChar < '0' || e.KeyChar > 'F')
			{
				if(e.KeyChar != 8)
				{
					e.Handled = true;
					return;
				}		
			}

			if(e.KeyChar > '9' && e.KeyChar < 'A')
			{
				e.Handled = true;
			}
		}

		private void CheckValue(object sender, System.EventArgs e)
		{
			// Empty text is skipped; values over 255 are clamped, so typing 300 leaves "255".
			if(((TextBox)sender).Text.Trim().Length > 0 && int.Parse(((TextBox)sender).Text.Trim()) > 255)
				((TextBox)sender).Text = "255";
		}

		private void EnterSelectAll(object sender, System.EventArgs e)
		{
			((TextBox)sender).SelectAll();
		}

        private void btnServerIPSet_Click(object sender, EventArgs e)
        {
            try
            {
                if (!printer.IsPortOpen)
                {
                    printer.OpenPort();
                }
                byte[] frame = new byte[8] { 29, 40, 69, 3, 0, 1, (byte)'I', (byte)'N' };

                printer.WriteData(frame, frame.Length);

                byte[] addressFrame = new byte[15] { 0x1D, 0x28, (byte)'E', 0x04, 0x00, 0x05, 0x0B,
                                                0x06, 0x00, 0x00,0x00,0x00,0x00,0x00,0x00};


                // Octets go in reverse, as on load: txtSIP4 at index 9, txtSIP1 at 12.
                addressFrame[9] = byte.Parse(this.txtSIP4.Text);
                addressFrame[10] = byte.Parse(this.txtSIP3.Text);
                addressFrame[11] = byte.Parse(this.txtSIP2.Text);
                addressFrame[12] = byte.Parse(this.txtSIP1.Text);


                // Port is split low byte first, e.g. 9000 gives 40 then 35.
                addressFrame[13] = (byte)(int.Parse(this.txtSIPPort.Text.Trim()) % 256);
                addressFrame[14] = (byte)(int.Parse(this.txtSIPPort.Text.Trim()) / 256);

                printer.WriteData(addressFrame, addressFrame.Length);

                frame = new byte[9] { 29, 40, 69, 4, 0, 2, (byte)'O', (byte)'U', (byte)'T' };
                printer.WriteData(frame, frame.Length);
                printer.ClosePort();
                MessageBox.Show(MyResources.SavingSettingOK);
                this.Close();
            }
            catch (Exception exp)
            {
                // On any parse or port failure the port is closed if open and the form stays open.
                if (printer.IsPortOpen)
                {
                    printer.ClosePort();
                }
                MessageBox.Show(exp.Message);
            }
        }
	}
}
