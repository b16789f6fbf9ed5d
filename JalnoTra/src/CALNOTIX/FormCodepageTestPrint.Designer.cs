namespace CALNOTIX
{
    partial class FormCodepageTestPrint
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCodepageTestPrint));
            this.lblCodePage = new System.Windows.Forms.Label();
            this.cmbCodePage = new System.Windows.Forms.ComboBox();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblCodePage
            // 
            resources.ApplyResources(this.lblCodePage, "lblCodePage");
            this.lblCodePage.Name = "lblCodePage";
            // 
            // cmbCodePage
            // 
            resources.ApplyResources(this.cmbCodePage, "cmbCodePage");
            this.cmbCodePage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCodePage.Items.AddRange(new object[] { "0 PC437 (USA)", "2 PC850 (Multilingual)", "3 PC860 (Portuguese)", "4 PC863 (Canadian-French)", "5 PC865 (Nordic)", "16 WPC1252", "17 PC866 (Cyrillic)", "18 PC852 (Latin 2)", "19 PC858 (Euro)" });
            this.cmbCodePage.Name = "cmbCodePage";
            // 
            // btnPrint
            // 
            resources.ApplyResources(this.btnPrint, "btnPrint");
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // FormCodepageTestPrint
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.cmbCodePage);
            this.Controls.Add(this.lblCodePage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCodepageTestPrint";
            this.ShowIcon = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblCodePage;
        private System.Windows.Forms.ComboBox cmbCodePage;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnClose;
    }
}
