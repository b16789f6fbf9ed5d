/*
 * Prints the typed text either as plain ESC text or as a label program built by LabelText, which
 * FormPrintLabelTest also calls. WhichProtocol chooses the path, and SetPrinter must run before
 * printing.
 */
using System;
using System.Text;
using System.Windows.Forms;
using BRITETO.Printer;
using JalnoTra;

namespace CALNOTIX
{
    /// <summary>
    /// Prints the typed text in the protocol FormPrinterTest found (0 ESC, 1 TSC, 2 STAR, 3 CPCL,
    /// 4 ZPL).
    /// </summary>
    public partial class FormPrintTextTest : Form
    {
        private BasePrinter printer;
        /// <summary>
        /// Stays 0 (plain ESC text) unless WhichProtocol is set.
        /// </summary>
        private int protocol = 0;

        public FormPrintTextTest()
        {
            InitializeComponent();
        }

        public int WhichProtocol
        {
            set { protocol = value; }
        }

        public void SetPrinter(BasePrinter print)
        {
            printer = print;
        }

        /// <summary>
        /// The text as the protocol prints it: a label for TSC, CPCL and ZPL, one text line per
        /// typed line; plain lines with a 3-line feed otherwise.
        /// </summary>
        internal static string LabelText(int protocol, string text)
        {
            // Dropping CR lets CRLF and LF input split the same way; empty text still yields one
            // empty line, so a label gets one text command.
            string[] lines = text.Replace("\r", "").Split('\n');
            StringBuilder label = new StringBuilder();
            switch (protocol)
            {
                case 1:
                    label.Append("SIZE 60 mm,40 mm\r\nGAP 2 mm,0 mm\r\nCLS\r\n");
                    for (int i = 0; i < lines.Length; i++)
                        label.AppendFormat("TEXT 20,{0},\"3\",0,1,1,\"{1}\"\r\n", 20 + i * 40, lines[i]);
                    label.Append("PRINT 1\r\n");
                    break;
                case 3:
                    // The label height is 40 dots per line plus 40: three lines give 160, leaving
                    // room below the last row at 100.
                    label.AppendFormat("! 0 200 200 {0} 1\r\n", 40 + lines.Length * 40);
                    for (int i = 0; i < lines.Length; i++)
                        label.AppendFormat("TEXT 4 0 20 {0} {1}\r\n", 20 + i * 40, lines[i]);
                    label.Append("PRINT\r\n");
                    break;
                case 4:
                    label.Append("^XA");
                    for (int i = 0; i < lines.Length; i++)
                        label.AppendFormat("^FO20,{0}^A0N,30,30^FD{1}^FS", 20 + i * 40, lines[i]);
                    label.Append("^XZ\r\n");
                    break;
                default:
                    // Codes other than 1, 3 and 4, such as 2 or -1, land here: the first CRLF ends
                    // the last line and the other three add blank lines.
                    label.Append(string.Join("\r\n", lines)).Append("\r\n\r\n\r\n\r\n");
                    break;
            }
            return label.ToString();
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                // Code 0 sends the raw text through the overload that takes no encoding name;
                // every other code sends the built program with the printer's language string.
                if (protocol == 0)
                    printer.PrintText(txtText.Text, "", 3, false);
                else
                    printer.PrintText(LabelText(protocol, txtText.Text), "", 0, false, printer.GetLanguageString());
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
