using System;
using System.Windows.Forms;
using BRITETO.Printer;

namespace JalnoTra
{
    /// <summary>
    /// Code Page Setting: sets the printer's character code table (ESC t n; ESC GS t n in the star
    /// command set).
    /// </summary>
    public partial class FormCodeTableSetting : Form
    {
        // The ESC/POS code table numbers n and their code pages.
        private static readonly int[] codeTables = { 0, 1, 2, 3, 4, 5, 16, 17, 18, 19 };
        private static readonly string[] codePages = { "PC437 (USA)", "Katakana", "PC850 (Multilingual)", "PC860 (Portuguese)",
            "PC863 (Canadian-French)", "PC865 (Nordic)", "WPC1252", "PC866 (Cyrillic #2)", "PC852 (Latin 2)", "PC858 (Euro)" };
        private BasePrinter printer;

        /// <summary>The printer's protocol: 0 ESC/POS, 2 star.</summary>
        public int WhichProtocol { get; set; }

        public FormCodeTableSetting()
        {
            InitializeComponent();
            for (int i = 0; i < codeTables.Length; i++)
            {
                cboCodePage.Items.Add(codeTables[i] + ": " + codePages[i]);
            }
            cboCodePage.SelectedIndex = 0;
        }

        public void SetPrinter(BasePrinter printer)
        {
            this.printer = printer;
        }

        private void btnSet_Click(object sender, EventArgs e)
        {
            byte n = (byte)codeTables[cboCodePage.SelectedIndex];
            byte[] command = WhichProtocol == printer.STAR_Protocol ? new byte[] { 0x1B, 0x1D, 0x74, n } : new byte[] { 0x1B, 0x74, n };
            printer.WriteData(command, command.Length);
            MessageBox.Show(MyResources.sendCodeSuccess);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
