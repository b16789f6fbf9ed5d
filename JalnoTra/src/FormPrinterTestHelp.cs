/*
 * A help window that loads a local page into a web browser control. The constructor picks the page
 * from the application base directory by culture name. Only "zh-CN" gets the Chinese file.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JalnoTra
{
    public class FormPrinterTestHelp : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.WebBrowser webBrowser1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPrinterTestHelp));
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // webBrowser1
            // 
            resources.ApplyResources(this.webBrowser1, "webBrowser1");
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            // 
            // FormPrinterTestHelp
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.webBrowser1);
            this.Name = "FormPrinterTestHelp";
            this.ShowIcon = false;
            this.ResumeLayout(false);
        }

        public FormPrinterTestHelp(string culName)
        {
            InitializeComponent();
            // The comparison is an exact, case-sensitive match, so "zh-TW", "zh" or null all load
            // the English page.
            if (culName == "zh-CN")
            {
                webBrowser1.Navigate(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "HelpTestChinese.mht");
            }
            else
            {
                webBrowser1.Navigate(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "HelpTestEnglish.mht");
            }
        }
    }
}
