/*
 * Lets the user choose picture files, checks them against the printer's count, dimension and byte
 * limits, and sends them in F or G mode with a progress bar. The constructor sets the printer's
 * protocol and registers OnDownloadNotice. That handler passes each download event to the static
 * ShowProgress, which the font download form also calls, and keeps the last error text in
 * errorMessage. btnDownload_Click runs CheckImages first and calls the printer only when it
 * returns null. maxCount starts at the printer's MaxImageCount, and a caller may lower it after
 * construction but before the user presses Download.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BRITETO.Printer;
using BRITETO.Printer.PrinterConfigure;

namespace JalnoTra
{
    /// <summary>
    /// Downloads the chosen picture files to the printer's NV memory, with progress.
    /// </summary>
    public partial class FormDownloadImages : Form
    {
        private readonly ComponentResourceManager texts = new ComponentResourceManager(typeof(FormDownloadImages));
        private readonly BasePrinter printer;
        private readonly bool fMode;
        private string errorMessage;
        /// <summary>How many pictures may be sent; Manage Images lowers it to the room left.</summary>
        internal int maxCount;

        /// <param name="fMode">true: F mode (FS q, DownloadImagesFMode), false: G mode (GS ( L)</param>
        /// <param name="whichProtocol">the protocol the image commands use (0 ESC/POS, 2 star)</param>
        public FormDownloadImages(BasePrinter printer, bool fMode, int whichProtocol)
        {
            InitializeComponent();
            this.printer = printer;
            this.fMode = fMode;
            // DownloadImagesFMode does not read the replace flag.
            chkOverride.Visible = !fMode;
            // The protocol is set on the printer object passed in, not on this form, so it applies
            // to later calls made through that printer.
            printer.iWhichProtocol = whichProtocol;
            // Only a default: FormManageImages overwrites it with the number of images that still
            // fit.
            maxCount = printer.MaxImageCount;
            printer.SetDownloadEvent(this, OnDownloadNotice);
        }

        private void OnDownloadNotice(DownloadNoticeEventArgs e)
        {
            // The null-coalescing keeps an earlier error when later non-error events return null,
            // so the message survives to the end of the download.
            errorMessage = ShowProgress(e, progressBar1, lblStatus, texts.GetString("msgProgress")) ?? errorMessage;
        }

        /// <summary>Shows a download's progress; returns the error message of an Error event.</summary>
        internal static string ShowProgress(DownloadNoticeEventArgs e, ProgressBar bar, Label label, string format)
        {
            if (e.EventType == DownloadNoticeEventType.CountPackets)
            {
                // A total of 0 still gives Maximum 1. Value is reset to 0 so each new download
                // starts an empty bar.
                bar.Maximum = Math.Max(1, e.TotalPackageCount);
                bar.Value = 0;
            }
            // Clamping keeps Value within Maximum, because ProgressBar throws when Value goes
            // above it.
            bar.Value = Math.Min(bar.Maximum, e.TotalDownloadedPackageCount);
            // The format gets the downloaded count as {0} and the total as {1}, for example "{0} /
            // {1}" gives "3 / 10".
            label.Text = string.Format(format, e.TotalDownloadedPackageCount, e.TotalPackageCount);
            bar.Refresh();
            label.Refresh();
            // Only an Error event yields text. Every other event type returns null.
            return e.EventType == DownloadNoticeEventType.Error ? e.ErrorMessage : null;
        }

        /// <summary>The message for pictures the printer cannot take, or null.</summary>
        private string CheckImages(string[] files)
        {
            // Checks run in this order: an empty list, then the count, then each file in list
            // order, and the first failure decides the message.
            if (files.Length == 0)
            {
                return ResourceMine.ImageErrror_NotSelectFile;
            }
            // With maxCount 0, every non-empty list is rejected here.
            if (files.Length > maxCount)
            {
                return string.Format(texts.GetString("msgTooMany"), maxCount);
            }
            foreach (string file in files)
            {
                if (!File.Exists(file))
                {
                    return string.Format(texts.GetString("msgMissing"), file);
                }
                try
                {
                    // Worked example for a 100 x 50 picture: (100+7)/8 = 13 bytes across, (50+7)/8
                    // = 7 rows, and 13 * 7 * 8 = 728 bytes.
                    using (Bitmap bmp = new Bitmap(file))
                    {
                        // The size as the download counts it: whole bytes across, height in rows of 8.
                        if (bmp.Width > printer.MaxImageWidth || bmp.Height > printer.MaxImageHeight
                            || (bmp.Width + 7) / 8 * ((bmp.Height + 7) / 8) * 8 > printer.MaxImageSize)
                        {
                            // The size limit is shown as MaxImageSize / 1024 with integer
                            // division, so it is rounded down to whole KB.
                            return string.Format(texts.GetString("msgTooLarge"), Path.GetFileName(file),
                                printer.MaxImageWidth, printer.MaxImageHeight, printer.MaxImageSize / 1024);
                        }
                    }
                }
                catch (ArgumentException)
                {
                    // new Bitmap throws ArgumentException for a file that is not a readable image.
                    return ResourceMine.ImageReadError + " " + file;
                }
            }
            return null;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Multiselect = true, Filter = texts.GetString("msgFilter") })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    lstFiles.Items.AddRange(dialog.FileNames);
                }
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            lstFiles.Items.Clear();
        }

        private void btnDownload_Click(object sender, EventArgs e)
        {
            // The items are strings because btnAdd_Click adds dialog file names.
            string[] files = lstFiles.Items.Cast<string>().ToArray();
            string message = CheckImages(files);
            if (message != null)
            {
                MessageBox.Show(message);
                return;
            }
            // Cleared here so that a failure shows only an error from this download.
            errorMessage = null;
            bool ok = fMode
                ? printer.DownloadImagesFMode(files, chkOverride.Checked, chkPrint.Checked, new byte[0])
                : printer.DownloadImagesGMode(files, chkOverride.Checked, chkPrint.Checked, new byte[0]);
            // When the download fails without an Error event, errorMessage is null and only the
            // reason prefix is shown.
            MessageBox.Show(ok ? ResourceMine.Success : ResourceMine.ImageErrorReason + errorMessage);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
