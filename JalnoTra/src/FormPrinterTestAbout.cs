using System;
using System.Reflection;
using System.Windows.Forms;

namespace JalnoTra
{
    /// <summary>
    /// The program's name and version.
    /// </summary>
    public partial class FormPrinterTestAbout : Form
    {
        public FormPrinterTestAbout()
        {
            InitializeComponent();
            // The version is appended to the label text from resources rather than replacing it.
            lblVersion.Text += Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
