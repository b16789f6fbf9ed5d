/*
 * Sends a user-chosen manufacture date to the printer handed in through SetPrinter, which must be
 * called before the settings button is clicked. Models in GlobalConst.DeliPrinter_Date get a fixed
 * 16-byte frame with the date in three bytes, and every other model gets an ASCII text command.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using BRITETO.Printer;

namespace JalnoTra
{
    public partial class FormSetManufactureDate : Form
    {
        private BasePrinter printer;
        
        public FormSetManufactureDate()
        {
            InitializeComponent();
        }

        public void SetPrinter(BasePrinter print)
        {
            printer = print;          
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnSetting_Click(object sender, EventArgs e)
        {
            try
            {
                if (!printer.IsPortOpen)
                    printer.OpenPort();

                byte[] buf;

                // Wrapping the model name in commas makes it match a whole list entry rather than
                // part of a longer name.
                if (GlobalConst.DeliPrinter_Date.Contains("," + printer.ModelName + ","))
                {
                    buf = new byte[] {0X5A, 0X5A, 0X5A, 0X54,
                                      0X49, 0X4D, 0x45, 0X53,
                                      0X45, 0X54, 0X20, 0,
                                      0,     0,   0X0D,  0X0A};

                    // The year is sent as its offset from 2000, and month and day as they are,
                    // filling the three zero slots of the frame.
                    buf[11] = (byte)(this.dtManufacture.Value.Year - 2000);
                    buf[12] = (byte)(this.dtManufacture.Value.Month);
                    buf[13] = (byte)(this.dtManufacture.Value.Day);
                }
                else
                {
                    buf = Encoding.GetEncoding("ASCII").GetBytes(string.Format("ZZZSETDATE {0:yyyyMMdd}", this.dtManufacture.Value.Date) + "\r\n");
                }

                printer.WriteData(buf, buf.Length);
                MessageBox.Show(MyResources.sendCodeSuccess);
            }
            catch (Exception err)
            {
                CurrentProvider.ExceptionHandler.ProcessException(this, err);
            }
            finally
            {
                // Closes the port after success or failure, even when it was already open before
                // the click.
                printer.ClosePort();
            }
        }

        private void FormSetManufactureDate_Load(object sender, EventArgs e)
        {
            this.dtManufacture.Value = DateTime.Now;
        }


    }
}
