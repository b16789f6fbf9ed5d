using System;
using System.Windows.Forms;
using BRITETO.Printer;
using JalnoTra;

namespace CALNOTIX
{
    /// <summary>
    /// Test form of the models in GlobalConst.bi7cgju2: prints the typed text as a label in the
    /// printer's protocol.
    /// </summary>
    public partial class FormPrintLabelTest : Form
    {
        private BasePrinter printer;

        public FormPrintLabelTest(BasePrinter print)
        {
            InitializeComponent();
            printer = print;
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                string label = FormPrintTextTest.LabelText(printer.QueryProtocol(), txtText.Text);
                printer.PrintText(label, "", 0, false, printer.GetLanguageString());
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
