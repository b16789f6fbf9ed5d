namespace BRITETO.Printer.Settings
{
    partial class FormSetting_Seagull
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSetting_Seagull));
            this.grpParameters = new System.Windows.Forms.GroupBox();
            this.lblByte1 = new System.Windows.Forms.Label();
            this.txtByte1 = new System.Windows.Forms.TextBox();
            this.lblByte2 = new System.Windows.Forms.Label();
            this.txtByte2 = new System.Windows.Forms.TextBox();
            this.lblByte3 = new System.Windows.Forms.Label();
            this.txtByte3 = new System.Windows.Forms.TextBox();
            this.lblByte4 = new System.Windows.Forms.Label();
            this.txtByte4 = new System.Windows.Forms.TextBox();
            this.lblProtocol = new System.Windows.Forms.Label();
            this.cmbProtocol = new System.Windows.Forms.ComboBox();
            this.btnRead = new System.Windows.Forms.Button();
            this.btnWrite = new System.Windows.Forms.Button();
            this.grpParameters.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpParameters
            // 
            resources.ApplyResources(this.grpParameters, "grpParameters");
            this.grpParameters.Controls.Add(this.lblByte1);
            this.grpParameters.Controls.Add(this.txtByte1);
            this.grpParameters.Controls.Add(this.lblByte2);
            this.grpParameters.Controls.Add(this.txtByte2);
            this.grpParameters.Controls.Add(this.lblByte3);
            this.grpParameters.Controls.Add(this.txtByte3);
            this.grpParameters.Controls.Add(this.lblByte4);
            this.grpParameters.Controls.Add(this.txtByte4);
            this.grpParameters.Name = "grpParameters";
            this.grpParameters.TabStop = false;
            // 
            // lblByte1
            // 
            resources.ApplyResources(this.lblByte1, "lblByte1");
            this.lblByte1.AutoSize = true;
            this.lblByte1.Name = "lblByte1";
            // 
            // txtByte1
            // 
            resources.ApplyResources(this.txtByte1, "txtByte1");
            this.txtByte1.Name = "txtByte1";
            // 
            // lblByte2
            // 
            resources.ApplyResources(this.lblByte2, "lblByte2");
            this.lblByte2.AutoSize = true;
            this.lblByte2.Name = "lblByte2";
            // 
            // txtByte2
            // 
            resources.ApplyResources(this.txtByte2, "txtByte2");
            this.txtByte2.Name = "txtByte2";
            // 
            // lblByte3
            // 
            resources.ApplyResources(this.lblByte3, "lblByte3");
            this.lblByte3.AutoSize = true;
            this.lblByte3.Name = "lblByte3";
            // 
            // txtByte3
            // 
            resources.ApplyResources(this.txtByte3, "txtByte3");
            this.txtByte3.Name = "txtByte3";
            // 
            // lblByte4
            // 
            resources.ApplyResources(this.lblByte4, "lblByte4");
            this.lblByte4.AutoSize = true;
            this.lblByte4.Name = "lblByte4";
            // 
            // txtByte4
            // 
            resources.ApplyResources(this.txtByte4, "txtByte4");
            this.txtByte4.Name = "txtByte4";
            // 
            // lblProtocol
            // 
            resources.ApplyResources(this.lblProtocol, "lblProtocol");
            this.lblProtocol.AutoSize = true;
            this.lblProtocol.Name = "lblProtocol";
            // 
            // cmbProtocol
            // 
            resources.ApplyResources(this.cmbProtocol, "cmbProtocol");
            this.cmbProtocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbProtocol.Items.AddRange(new object[] { "ESC", "TSC", "STAR", "CPCL", "ZPL" });
            this.cmbProtocol.Name = "cmbProtocol";
            // 
            // btnRead
            // 
            resources.ApplyResources(this.btnRead, "btnRead");
            this.btnRead.Name = "btnRead";
            this.btnRead.UseVisualStyleBackColor = true;
            this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
            // 
            // btnWrite
            // 
            resources.ApplyResources(this.btnWrite, "btnWrite");
            this.btnWrite.Name = "btnWrite";
            this.btnWrite.UseVisualStyleBackColor = true;
            this.btnWrite.Click += new System.EventHandler(this.btnWrite_Click);
            // 
            // FormSetting_Seagull
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnWrite);
            this.Controls.Add(this.btnRead);
            this.Controls.Add(this.cmbProtocol);
            this.Controls.Add(this.lblProtocol);
            this.Controls.Add(this.grpParameters);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSetting_Seagull";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.FormSetting_Seagull_Load);
            this.grpParameters.ResumeLayout(false);
            this.grpParameters.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox grpParameters;
        private System.Windows.Forms.Label lblByte1;
        private System.Windows.Forms.TextBox txtByte1;
        private System.Windows.Forms.Label lblByte2;
        private System.Windows.Forms.TextBox txtByte2;
        private System.Windows.Forms.Label lblByte3;
        private System.Windows.Forms.TextBox txtByte3;
        private System.Windows.Forms.Label lblByte4;
        private System.Windows.Forms.TextBox txtByte4;
        private System.Windows.Forms.Label lblProtocol;
        private System.Windows.Forms.ComboBox cmbProtocol;
        private System.Windows.Forms.Button btnRead;
        private System.Windows.Forms.Button btnWrite;
    }
}
