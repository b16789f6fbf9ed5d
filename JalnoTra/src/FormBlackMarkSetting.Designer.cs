namespace JalnoTra
{
    partial class FormBlackMarkSetting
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBlackMarkSetting));
            this.lblPSP = new System.Windows.Forms.Label();
            this.txtPrintStartPosition = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.lblCSP = new System.Windows.Forms.Label();
            this.txtCutterStartPosition = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.chkBlackMarkAutoLocate = new System.Windows.Forms.CheckBox();
            this.chkAutoCutPaper = new System.Windows.Forms.CheckBox();
            this.gpbSensorPosition = new System.Windows.Forms.GroupBox();
            this.rdoLeftB = new System.Windows.Forms.RadioButton();
            this.rdoCenter = new System.Windows.Forms.RadioButton();
            this.rdoLeft = new System.Windows.Forms.RadioButton();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnRead = new System.Windows.Forms.Button();
            this.btnWrite = new System.Windows.Forms.Button();
            this.gpbBMS = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtMarkLength = new System.Windows.Forms.TextBox();
            this.lblMarkLength = new System.Windows.Forms.Label();
            this.chkUseBlackMark = new System.Windows.Forms.CheckBox();
            this.gpbSensorPosition.SuspendLayout();
            this.gpbBMS.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblPSP
            // 
            resources.ApplyResources(this.lblPSP, "lblPSP");
            this.lblPSP.Name = "lblPSP";
            // 
            // txtPrintStartPosition
            // 
            resources.ApplyResources(this.txtPrintStartPosition, "txtPrintStartPosition");
            this.txtPrintStartPosition.Name = "txtPrintStartPosition";
            this.txtPrintStartPosition.TextChanged += new System.EventHandler(this.CheckValue);
            this.txtPrintStartPosition.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CheckImportNumber);
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // lblCSP
            // 
            resources.ApplyResources(this.lblCSP, "lblCSP");
            this.lblCSP.Name = "lblCSP";
            // 
            // txtCutterStartPosition
            // 
            resources.ApplyResources(this.txtCutterStartPosition, "txtCutterStartPosition");
            this.txtCutterStartPosition.Name = "txtCutterStartPosition";
            this.txtCutterStartPosition.TextChanged += new System.EventHandler(this.CheckValue);
            this.txtCutterStartPosition.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CheckImportNumber);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // chkBlackMarkAutoLocate
            // 
            resources.ApplyResources(this.chkBlackMarkAutoLocate, "chkBlackMarkAutoLocate");
            this.chkBlackMarkAutoLocate.Name = "chkBlackMarkAutoLocate";
            this.chkBlackMarkAutoLocate.UseVisualStyleBackColor = true;
            // 
            // chkAutoCutPaper
            // 
            resources.ApplyResources(this.chkAutoCutPaper, "chkAutoCutPaper");
            this.chkAutoCutPaper.Name = "chkAutoCutPaper";
            this.chkAutoCutPaper.UseVisualStyleBackColor = true;
            // 
            // gpbSensorPosition
            // 
            this.gpbSensorPosition.Controls.Add(this.rdoLeftB);
            this.gpbSensorPosition.Controls.Add(this.rdoCenter);
            this.gpbSensorPosition.Controls.Add(this.rdoLeft);
            resources.ApplyResources(this.gpbSensorPosition, "gpbSensorPosition");
            this.gpbSensorPosition.Name = "gpbSensorPosition";
            this.gpbSensorPosition.TabStop = false;
            // 
            // rdoLeftB
            // 
            resources.ApplyResources(this.rdoLeftB, "rdoLeftB");
            this.rdoLeftB.Name = "rdoLeftB";
            this.rdoLeftB.TabStop = true;
            this.rdoLeftB.UseVisualStyleBackColor = true;
            // 
            // rdoCenter
            // 
            resources.ApplyResources(this.rdoCenter, "rdoCenter");
            this.rdoCenter.Name = "rdoCenter";
            this.rdoCenter.TabStop = true;
            this.rdoCenter.UseVisualStyleBackColor = true;
            // 
            // rdoLeft
            // 
            resources.ApplyResources(this.rdoLeft, "rdoLeft");
            this.rdoLeft.Name = "rdoLeft";
            this.rdoLeft.TabStop = true;
            this.rdoLeft.UseVisualStyleBackColor = true;
            this.rdoLeft.CheckedChanged += new System.EventHandler(this.BlackMarkPositinChanged);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnRead
            // 
            resources.ApplyResources(this.btnRead, "btnRead");
            this.btnRead.Name = "btnRead";
            this.btnRead.UseVisualStyleBackColor = true;
            this.btnRead.Click += new System.EventHandler(this.Do);
            // 
            // btnWrite
            // 
            resources.ApplyResources(this.btnWrite, "btnWrite");
            this.btnWrite.Name = "btnWrite";
            this.btnWrite.UseVisualStyleBackColor = true;
            this.btnWrite.Click += new System.EventHandler(this.Do);
            // 
            // gpbBMS
            // 
            this.gpbBMS.Controls.Add(this.label1);
            this.gpbBMS.Controls.Add(this.txtMarkLength);
            this.gpbBMS.Controls.Add(this.lblMarkLength);
            this.gpbBMS.Controls.Add(this.label20);
            this.gpbBMS.Controls.Add(this.btnWrite);
            this.gpbBMS.Controls.Add(this.txtPrintStartPosition);
            this.gpbBMS.Controls.Add(this.btnRead);
            this.gpbBMS.Controls.Add(this.lblPSP);
            this.gpbBMS.Controls.Add(this.btnClose);
            this.gpbBMS.Controls.Add(this.label2);
            this.gpbBMS.Controls.Add(this.gpbSensorPosition);
            this.gpbBMS.Controls.Add(this.txtCutterStartPosition);
            this.gpbBMS.Controls.Add(this.chkAutoCutPaper);
            this.gpbBMS.Controls.Add(this.lblCSP);
            this.gpbBMS.Controls.Add(this.chkBlackMarkAutoLocate);
            resources.ApplyResources(this.gpbBMS, "gpbBMS");
            this.gpbBMS.Name = "gpbBMS";
            this.gpbBMS.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // txtMarkLength
            // 
            resources.ApplyResources(this.txtMarkLength, "txtMarkLength");
            this.txtMarkLength.Name = "txtMarkLength";
            // 
            // lblMarkLength
            // 
            resources.ApplyResources(this.lblMarkLength, "lblMarkLength");
            this.lblMarkLength.Name = "lblMarkLength";
            // 
            // chkUseBlackMark
            // 
            resources.ApplyResources(this.chkUseBlackMark, "chkUseBlackMark");
            this.chkUseBlackMark.Name = "chkUseBlackMark";
            this.chkUseBlackMark.UseVisualStyleBackColor = true;
            this.chkUseBlackMark.CheckedChanged += new System.EventHandler(this.chkUseBlackMark_CheckedChanged);
            // 
            // FormBlackMarkSetting
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gpbBMS);
            this.Controls.Add(this.chkUseBlackMark);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormBlackMarkSetting";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.FormBlackMarkSetting_Load);
            this.gpbSensorPosition.ResumeLayout(false);
            this.gpbSensorPosition.PerformLayout();
            this.gpbBMS.ResumeLayout(false);
            this.gpbBMS.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblPSP;
        private System.Windows.Forms.TextBox txtPrintStartPosition;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label lblCSP;
        private System.Windows.Forms.TextBox txtCutterStartPosition;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox chkBlackMarkAutoLocate;
        private System.Windows.Forms.CheckBox chkAutoCutPaper;
        private System.Windows.Forms.GroupBox gpbSensorPosition;
        private System.Windows.Forms.RadioButton rdoCenter;
        private System.Windows.Forms.RadioButton rdoLeft;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnRead;
        private System.Windows.Forms.Button btnWrite;
        private System.Windows.Forms.GroupBox gpbBMS;
        private System.Windows.Forms.CheckBox chkUseBlackMark;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtMarkLength;
        private System.Windows.Forms.Label lblMarkLength;
        private System.Windows.Forms.RadioButton rdoLeftB;
    }
}
