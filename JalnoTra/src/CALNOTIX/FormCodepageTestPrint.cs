using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using BRITETO.Printer;
using JalnoTra;

namespace CALNOTIX
{
    /// <summary>
    /// Prints the character table (0x80 to 0xFF) of the chosen ESC t code page.
    /// </summary>
    public partial class FormCodepageTestPrint : Form
    {
        private BasePrinter printer;
        private bool hasCutter;
        private bool is58mm;

        public FormCodepageTestPrint(bool hasCutter, bool is58mm)
        {
            InitializeComponent();
            this.hasCutter = hasCutter;
            this.is58mm = is58mm;
            cmbCodePage.SelectedIndex = 0;
        }

        public void SetPrinter(BasePrinter print)
        {
            printer = print;
        }

        /// <summary>
        /// ESC @, ESC t n, the page's name, then rows of "XX: c c ...", 8 characters a row at 58 mm
        /// and 16 at 80 mm, a 3-line feed and a cut when the model has a cutter.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                string page = cmbCodePage.Text;
                List<byte> table = new List<byte> { 0x1B, 0x40, 0x1B, 0x74, byte.Parse(page.Split(' ')[0]) };
                table.AddRange(Encoding.ASCII.GetBytes("Code page " + page + "\r\n"));
                int perRow = is58mm ? 8 : 16;
                for (int row = 0x80; row < 0x100; row += perRow)
                {
                    table.AddRange(Encoding.ASCII.GetBytes(row.ToString("X2") + ":"));
                    for (int i = 0; i < perRow; i++)
                    {
                        table.Add(0x20);
                        table.Add((byte)(row + i));
                    }
                    table.AddRange(new byte[] { 0x0D, 0x0A });
                }
                printer.WriteData(table.ToArray(), table.Count);
                printer.FeedLine(3);
                if (hasCutter)
                    printer.CutPaper();
            }
            catch (Exception ex)
            {
                CurrentProvider.ExceptionHandler.ProcessException(this, ex);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
