using System;
using System.IO;
using System.Windows.Forms;
using BRITETO.Printer;

namespace JalnoTra
{
    /// <summary>
    /// Firmware update of the YModem models over the printer's own port (USB): the chosen file is
    /// sent with YModem, with progress and the result.
    /// </summary>
    public partial class FormDFUUpdata : Form
    {
        private BasePrinter printer;

        public FormDFUUpdata(BasePrinter printer)
        {
            InitializeComponent();
            this.printer = printer;
        }

        /// <summary>
        /// "YMode", or the other value the main window sets for its own list of models; shown in
        /// the title.
        /// </summary>
        public string FileType { get; set; }

        private void FormDFUUpdata_Load(object sender, EventArgs e)
        {
            Text = Text + " - " + FileType;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                txtFile.Text = openFileDialog1.FileName;
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            byte[] data = FormGDL.ReadChosenFile(txtFile.Text);
            if (data == null)
                return;
            try
            {
                printer.OpenPort();
            }
            catch (Exception)
            {
                MessageBox.Show(MyResources.choiceCom);
                return;
            }
            byte[] one = new byte[1];
            YModem ymodem = new YModem(
                block => printer.WriteData(block, block.Length),
                () => printer.ReadDataS(ref one, 0, 1, true) > 0 ? one[0] : -1);
            ymodem.Progress = ShowProgress;
            ShowProgress(0, data.Length);
            try
            {
                ymodem.Send(Path.GetFileName(txtFile.Text), data);
                MessageBox.Show(MyResources.DownloadSuccess);
            }
            catch (Exception ex)
            {
                MessageBox.Show(MyResources.DownloadFailed + ex.Message);
            }
        }

        private void ShowProgress(int sent, int total)
        {
            progressBar1.Maximum = total;
            progressBar1.Value = sent;
            progressBar1.Refresh();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
