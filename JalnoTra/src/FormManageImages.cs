/*
 * Lists the images stored in the printer, shows its free and total space and how many more images
 * fit, and prints, deletes or downloads images. SetPrinter must be called before the form is
 * shown, because Load calls RefreshImages, which uses the printer. The images list and the list
 * box are filled in the same loop, so a list box index also indexes images. Every refresh
 * recomputes remainedQty, and the download dialog receives it as its maxCount. Each change
 * re-reads the list from the printer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using BRITETO.Printer;

namespace JalnoTra
{
    /// <summary>
    /// Manage Images: the NV images stored in the printer, its free space, and downloading,
    /// printing and deleting them.
    /// </summary>
    public partial class FormManageImages : Form
    {
        private readonly ComponentResourceManager texts = new ComponentResourceManager(typeof(FormManageImages));
        private BasePrinter printer;
        private bool fMode;
        private int whichProtocol;
        private List<byte[]> images = new List<byte[]>();
        private int remainedQty;

        public FormManageImages()
        {
            InitializeComponent();
        }

        /// <param name="fMode">true: downloads go by F mode (FS q), false: by G mode (GS ( L)</param>
        /// <param name="whichProtocol">the protocol the image commands use (0 ESC/POS, 2 star)</param>
        public void SetPrinter(BasePrinter printer, bool fMode, int whichProtocol)
        {
            this.printer = printer;
            this.fMode = fMode;
            this.whichProtocol = whichProtocol;
        }

        private void FormManageImages_Load(object sender, EventArgs e)
        {
            RefreshImages();
        }

        private void RefreshImages()
        {
            // The space queries read the reply without opening the port themselves.
            printer.OpenPort();
            // The whole list is replaced and the list box is rebuilt in the same order, so old
            // indexes no longer apply.
            images = printer.GetImageList();
            lstImages.Items.Clear();
            foreach (byte[] kc in images)
            {
                // Each entry is shown as the ASCII text of its bytes.
                lstImages.Items.Add(Encoding.ASCII.GetString(kc));
            }
            int space = printer.ImageQuerySpace();
            // The number of images that still fit comes from the free space and the current count.
            remainedQty = printer.CalcRemainedImageQty(space, images.Count);
            lblSpace.Text = string.Format(texts.GetString("msgSpace"), space, printer.ImageQueryTotalSpace(), remainedQty);
        }

        private byte[] SelectedImage()
        {
            if (lstImages.SelectedIndex < 0)
            {
                MessageBox.Show(texts.GetString("msgNoImage"));
                return null;
            }
            // The selected index is valid for images because both lists are filled together in
            // RefreshImages.
            return images[lstImages.SelectedIndex];
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            RefreshImages();
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            byte[] kc = SelectedImage();
            if (kc != null)
            {
                // The first two bytes of the entry are passed as the image's two arguments. An
                // entry shorter than two bytes throws IndexOutOfRangeException.
                printer.PrintImage(kc[0], kc[1], new byte[0]);
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            byte[] kc = SelectedImage();
            if (kc != null)
            {
                printer.OpenPort();
                printer.DeleteOneImage(kc[0], kc[1]);
                // Refreshing updates the list and the remaining count after the deletion.
                RefreshImages();
            }
        }

        private void btnDeleteAll_Click(object sender, EventArgs e)
        {
            printer.OpenPort();
            printer.DeleteAllImage();
            RefreshImages();
        }

        private void btnDownload_Click(object sender, EventArgs e)
        {
            FormDownloadImages formDownloadImages = new FormDownloadImages(printer, fMode, whichProtocol);
            // Set after construction so that it replaces the printer's MaxImageCount default with
            // the room left.
            formDownloadImages.maxCount = remainedQty;
            formDownloadImages.ShowDialog();
            // Runs however the dialog closed, so the list shows whatever the download stored.
            RefreshImages();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
