/*
 * Builds ESC/POS GS ( k byte sequences from the text box and writes them to the printer.
 * SetPrinter must run before either button, because it stores the printer and enables PDF417 by
 * model. Print2DCode sends the QR setup if needed, then the store, print and feed commands. Errors
 * go to the shared exception handler with this form as owner.
 */
using System;
using System.Text;
using System.Windows.Forms;
using BRITETO.Printer;
using JalnoTra;

namespace CALNOTIX
{
    /// <summary>
    /// Prints the typed data as an ESC/POS 2D code (GS ( k): QR, and PDF417 for the models in
    /// GlobalConst.CapPDF417.
    /// </summary>
    public partial class Form2DCodeTest : Form
    {
        private const byte PDF417 = 0x30;
        private const byte QR_CODE = 0x31;
        private BasePrinter printer;

        public Form2DCodeTest()
        {
            InitializeComponent();
        }

        public void SetPrinter(BasePrinter print)
        {
            printer = print;
            // Wrapping the name in commas matches whole entries only, so a model named AB does not
            // match ABC; the list needs commas at both ends for its first and last names to match.
            btnPDF417.Enabled = GlobalConst.CapPDF417.Contains("," + printer.ModelName + ",");
        }

        /// <summary>
        /// Stores the data in the symbol (function 80) and prints it (function 81), then feeds 3
        /// lines. QR gets model 2 and module size 6 first.
        /// </summary>
        private void Print2DCode(byte symbol)
        {
            byte[] data = Encoding.GetEncoding(printer.GetLanguageString()).GetBytes(txtData.Text);
            if (symbol == QR_CODE)
            {
                // Function 65 selects model 2 (0x32) and function 67 sets module size 6; each
                // pL/pH pair counts the bytes that follow it.
                byte[] setup = { 0x1D, 0x28, 0x6B, 4, 0, QR_CODE, 0x41, 0x32, 0, 0x1D, 0x28, 0x6B, 3, 0, QR_CODE, 0x43, 6 };
                printer.WriteData(setup, setup.Length);
            }
            // pL/pH count the three bytes cn, fn and m plus the encoded data: 10 data bytes give
            // 13 (pL 13, pH 0), and 300 give 303 (pL 47, pH 1).
            int length = data.Length + 3;
            byte[] store = printer.UnionArray(new byte[] { 0x1D, 0x28, 0x6B, (byte)length, (byte)(length >> 8), symbol, 0x50, 0x30 }, data);
            printer.WriteData(store, store.Length);
            byte[] print = { 0x1D, 0x28, 0x6B, 3, 0, symbol, 0x51, 0x30 };
            printer.WriteData(print, print.Length);
            printer.FeedLine(3);
        }

        private void btnQRCode_Click(object sender, EventArgs e)
        {
            try
            {
                Print2DCode(QR_CODE);
            }
            catch (Exception ex)
            {
                CurrentProvider.ExceptionHandler.ProcessException(this, ex);
            }
        }

        private void btnPDF417_Click(object sender, EventArgs e)
        {
            try
            {
                Print2DCode(PDF417);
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
