/*
 * Sends a chosen file over a serial port with YModem and shows progress on a bar. The click
 * handler first reads the file, and stops if the read gives null. It then builds and opens a port
 * from ComSetting and wraps that port in a block writer and a single-byte reader for the YModem
 * sender. The port is closed in a finally block once the send ends. Everything runs on the UI
 * thread.
 */
using System;
using System.IO;
using System.Windows.Forms;
using BRITETO.EntLib.Ports;

namespace JalnoTra
{
    /// <summary>
    /// Firmware update of the YModem models over a serial port: the port of ComSetting is opened
    /// and the chosen file is sent with YModem, with progress and the result.
    /// </summary>
    public partial class FormDFUByYModem : Form
    {
        public FormDFUByYModem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The serial port settings as the printer list keeps them: "port,baud rate,data bits".
        /// </summary>
        public string ComSetting { get; set; }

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
            SerialPortSettings settings = new SerialPortSettings();
            IPort port;
            // Any failure while parsing ComSetting, creating the port or opening it shows the
            // choose-port message and returns. The port is not closed on this path.
            try
            {
                settings.SetByConfigureString(ComSetting);
                port = PortUtility.CreatePortObjectFromPortSettins(settings);
                port.OpenPort();
            }
            catch (Exception)
            {
                MessageBox.Show(MyResources.choiceCom);
                return;
            }
            // A one-byte buffer reused by every read call of the delegate below.
            byte[] one = new byte[1];
            YModem ymodem = new YModem(
                block => port.WriteData(block, 0, block.Length),
                delegate
                {
                    try
                    {
                        // Returns the received byte as 0 to 255. It returns -1 when nothing was
                        // read or the read timed out, so the sender can tell "no data" apart from
                        // a zero byte.
                        return port.ReadData(one, 0, 1, true) > 0 ? one[0] : -1;
                    }
                    catch (TimeoutException)
                    {
                        return -1;
                    }
                });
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
            finally
            {
                // Runs whether the send succeeded or threw, so the port is released after every
                // attempt that got past opening.
                port.ClosePort();
            }
        }

        private void ShowProgress(int sent, int total)
        {
            // Maximum is set before Value because a ProgressBar throws when Value exceeds Maximum.
            // Refresh repaints the bar while the send keeps the UI thread busy.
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
