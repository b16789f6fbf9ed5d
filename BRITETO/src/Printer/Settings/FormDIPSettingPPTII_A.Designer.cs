namespace BRITETO.Printer.Settings
{
    partial class FormDIPSettingPPTII_A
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDIPSettingPPTII_A));
            this.lblBaudRate = new System.Windows.Forms.Label();
            this.cmbBaudRate = new System.Windows.Forms.ComboBox();
            this.btnSetBaudRate = new System.Windows.Forms.Button();
            this.lblDensity = new System.Windows.Forms.Label();
            this.txtDensity = new System.Windows.Forms.TextBox();
            this.btnSetDensity = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblBaudRate
            // 
            resources.ApplyResources(this.lblBaudRate, "lblBaudRate");
            this.lblBaudRate.AutoSize = true;
            this.lblBaudRate.Name = "lblBaudRate";
            // 
            // cmbBaudRate
            // 
            resources.ApplyResources(this.cmbBaudRate, "cmbBaudRate");
            this.cmbBaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBaudRate.Name = "cmbBaudRate";
            // 
            // btnSetBaudRate
            // 
            resources.ApplyResources(this.btnSetBaudRate, "btnSetBaudRate");
            this.btnSetBaudRate.Name = "btnSetBaudRate";
            this.btnSetBaudRate.UseVisualStyleBackColor = true;
            this.btnSetBaudRate.Click += new System.EventHandler(this.btnSetBaudRate_Click);
            // 
            // lblDensity
            // 
            resources.ApplyResources(this.lblDensity, "lblDensity");
            this.lblDensity.AutoSize = true;
            this.lblDensity.Name = "lblDensity";
            // 
            // txtDensity
            // 
            resources.ApplyResources(this.txtDensity, "txtDensity");
            this.txtDensity.Name = "txtDensity";
            // 
            // btnSetDensity
            // 
            resources.ApplyResources(this.btnSetDensity, "btnSetDensity");
            this.btnSetDensity.Name = "btnSetDensity";
            this.btnSetDensity.UseVisualStyleBackColor = true;
            this.btnSetDensity.Click += new System.EventHandler(this.btnSetDensity_Click);
            // 
            // FormDIPSettingPPTII_A
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnSetDensity);
            this.Controls.Add(this.txtDensity);
            this.Controls.Add(this.lblDensity);
            this.Controls.Add(this.btnSetBaudRate);
            this.Controls.Add(this.cmbBaudRate);
            this.Controls.Add(this.lblBaudRate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDIPSettingPPTII_A";
            this.ShowIcon = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblBaudRate;
        private System.Windows.Forms.ComboBox cmbBaudRate;
        private System.Windows.Forms.Button btnSetBaudRate;
        private System.Windows.Forms.Label lblDensity;
        private System.Windows.Forms.TextBox txtDensity;
        private System.Windows.Forms.Button btnSetDensity;
    }
}
