/*
 * Reads a whole file into memory, opens the printer port and writes the bytes in 1024-byte pieces,
 * advancing a progress bar counted in bytes. ReadChosenFile reports a read failure itself, so the
 * caller only stops when it gets null. A failure to open the port and a failure while writing give
 * separate messages.
 */
using System;
using System.IO;
using System.Windows.Forms;
using BRITETO.Printer;

namespace JalnoTra
{
    /// <summary>
    /// General download: the chosen file is sent to the printer as it is, 1024 bytes at a time,
    /// with progress and the result.
    /// </summary>
    public partial class FormGDL : Form
    {
        private BasePrinter printer;

        public FormGDL(BasePrinter printer)
        {
            InitializeComponent();
            this.printer = printer;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                txtFile.Text = openFileDialog1.FileName;
        }

        private void btnDownload_Click(object sender, EventArgs e)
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
            try
            {
                // Value goes back to 0 before the new Maximum is set, so the bar starts empty. An
                // empty file gives Maximum 0, skips the loop and reports success.
                progressBar1.Value = 0;
                progressBar1.Maximum = data.Length;
                // One buffer is reused for every piece. On the last piece only the first count
                // bytes are new, which is why count is passed to WriteData.
                byte[] chunk = new byte[1024];
                for (int offset = 0; offset < data.Length; offset += chunk.Length)
                {
                    // Worked example for a 2500-byte file: the counts are 1024, 1024 and 452, and
                    // the bar reads 1024, 2048, then 2500.
                    int count = Math.Min(chunk.Length, data.Length - offset);
                    Array.Copy(data, offset, chunk, 0, count);
                    printer.WriteData(chunk, count);
                    progressBar1.Value = offset + count;
                    progressBar1.Refresh();
                }
                MessageBox.Show(MyResources.DownloadSuccess);
            }
            catch (Exception ex)
            {
                // An exception ends the loop at that piece, and the pieces before it have already
                // been written.
                MessageBox.Show(MyResources.DownloadFailed + ex.Message);
            }
        }

        /// <summary>
        /// The chosen file's bytes; null, after its message, when the file cannot be read.
        /// </summary>
        internal static byte[] ReadChosenFile(string fileName)
        {
            try
            {
                return File.ReadAllBytes(fileName);
            }
            catch (Exception)
            {
                MessageBox.Show(MyResources.loadFileError + fileName);
                return null;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
