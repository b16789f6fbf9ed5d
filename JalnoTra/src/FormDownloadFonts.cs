using System;
using System.ComponentModel;
using System.Windows.Forms;
using BRITETO.Printer;
using BRITETO.Printer.PrinterConfigure;

namespace JalnoTra
{
    /// <summary>
    /// Downloads a font (or, in "HeadFile" mode, a firmware file) to the printer with the call that
    /// fits the mode, with progress and the result.
    /// </summary>
    public partial class FormDownloadFonts : Form
    {
        private readonly ComponentResourceManager texts = new ComponentResourceManager(typeof(FormDownloadFonts));
        private readonly BasePrinter printer;
        private readonly string mode;
        private readonly bool isTSC;
        private string errorMessage;

        public FormDownloadFonts(BasePrinter printer) : this(printer, "")
        {
        }

        public FormDownloadFonts(BasePrinter printer, string mode) : this(printer, mode, false)
        {
        }

        /// <param name="mode">"DownloadGDSFont", "ghtybn", "HeadFile", or "" for DC2 F / the TSC path</param>
        /// <param name="isTSC">true: the label (TSC) download path</param>
        public FormDownloadFonts(BasePrinter printer, string mode, bool isTSC)
        {
            InitializeComponent();
            this.printer = printer;
            this.mode = mode;
            this.isTSC = isTSC;
            lblFontName.Visible = txtFontName.Visible = mode == "DownloadGDSFont";
            chkTestPrint.Visible = isTSC;
            printer.SetDownloadEvent(this, OnDownloadNotice);
        }

        private void OnDownloadNotice(DownloadNoticeEventArgs e)
        {
            errorMessage = FormDownloadImages.ShowProgress(e, progressBar1, lblStatus, "{0} / {1}") ?? errorMessage;
        }

        /// <summary>Sends the file with the BasePrinter call of this mode.</summary>
        private bool Download(string file)
        {
            switch (mode)
            {
                case "DownloadGDSFont":
                    // A named font is a user font; otherwise the GDS font_download command.
                    return txtFontName.Text == "" ? printer.DownloadFontsTSC(file, "Font") : printer.DownloadUserFont(file, txtFontName.Text);
                case "ghtybn":
                    return printer.q2p9zFont(file);
                case "HeadFile":
                    return printer.q2p9z2a7(file);
                default:
                    return isTSC ? printer.DownloadFontsTSC(file, chkTestPrint.Checked ? "TestPrintFile" : "Font") : printer.DownloadFonts(file);
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    txtFile.Text = dialog.FileName;
                }
            }
        }

        private void btnDownload_Click(object sender, EventArgs e)
        {
            errorMessage = null;
            // A missing file is reported by the call itself, as an Error event.
            bool ok = Download(txtFile.Text);
            MessageBox.Show(ok ? ResourceMine.Success : errorMessage ?? texts.GetString("msgFailed"));
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
