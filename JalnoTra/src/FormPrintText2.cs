using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using BRITETO.Printer;

namespace JalnoTra
{
    /// <summary>
    /// Complex Test: prints typed or loaded text in the encoding of the program's language.
    /// </summary>
    public partial class FormPrintText2 : Form
    {
        private readonly ComponentResourceManager texts = new ComponentResourceManager(typeof(FormPrintText2));
        private readonly bool isUS;
        private BasePrinter printer;

        /// <param name="isUS">true: the English program, text goes out as Windows-1252; otherwise
        /// in the encoding of the UI language</param>
        public FormPrintText2(bool isUS)
        {
            InitializeComponent();
            this.isUS = isUS;
        }

        public void SetPrinter(BasePrinter printer)
        {
            this.printer = printer;
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = texts.GetString("msgFilter") })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        txtText.Text = File.ReadAllText(dialog.FileName, Encoding.Default);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(MyResources.loadFileError + ex.Message);
                    }
                }
            }
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            if (txtText.Text == "")
            {
                MessageBox.Show(texts.GetString("msgNoText"));
                return;
            }
            // "" lets PrintText take the encoding of the UI language.
            printer.PrintText(txtText.Text, isUS ? "Windows-1252" : "", 3, chkCut.Checked);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
