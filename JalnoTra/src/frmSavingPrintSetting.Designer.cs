namespace JalnoTra
{
    partial class frmSavingPrintSetting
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSavingPrintSetting));
            this.label1 = new System.Windows.Forms.Label();
            this.cmbMoreTopSpace = new System.Windows.Forms.ComboBox();
            this.cmbMoreBottonSpace = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbVerticalSpacingSaving = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbNewLineSaving = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbHeightOfBarcode = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.btnQuit = new System.Windows.Forms.Button();
            this.btnSetting = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.label1.Name = "label1";
            // 
            // cmbMoreTopSpace
            // 
            resources.ApplyResources(this.cmbMoreTopSpace, "cmbMoreTopSpace");
            this.cmbMoreTopSpace.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMoreTopSpace.FormattingEnabled = true;
            this.cmbMoreTopSpace.Items.AddRange(new object[] {
            resources.GetString("cmbMoreTopSpace.Items"),
            resources.GetString("cmbMoreTopSpace.Items1")});
            this.cmbMoreTopSpace.Name = "cmbMoreTopSpace";
            // 
            // cmbMoreBottonSpace
            // 
            resources.ApplyResources(this.cmbMoreBottonSpace, "cmbMoreBottonSpace");
            this.cmbMoreBottonSpace.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMoreBottonSpace.FormattingEnabled = true;
            this.cmbMoreBottonSpace.Items.AddRange(new object[] {
            resources.GetString("cmbMoreBottonSpace.Items"),
            resources.GetString("cmbMoreBottonSpace.Items1")});
            this.cmbMoreBottonSpace.Name = "cmbMoreBottonSpace";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.label2.Name = "label2";
            // 
            // cmbVerticalSpacingSaving
            // 
            resources.ApplyResources(this.cmbVerticalSpacingSaving, "cmbVerticalSpacingSaving");
            this.cmbVerticalSpacingSaving.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVerticalSpacingSaving.FormattingEnabled = true;
            this.cmbVerticalSpacingSaving.Items.AddRange(new object[] {
            resources.GetString("cmbVerticalSpacingSaving.Items"),
            resources.GetString("cmbVerticalSpacingSaving.Items1"),
            resources.GetString("cmbVerticalSpacingSaving.Items2"),
            resources.GetString("cmbVerticalSpacingSaving.Items3")});
            this.cmbVerticalSpacingSaving.Name = "cmbVerticalSpacingSaving";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.label3.Name = "label3";
            // 
            // cmbNewLineSaving
            // 
            resources.ApplyResources(this.cmbNewLineSaving, "cmbNewLineSaving");
            this.cmbNewLineSaving.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNewLineSaving.FormattingEnabled = true;
            this.cmbNewLineSaving.Items.AddRange(new object[] {
            resources.GetString("cmbNewLineSaving.Items"),
            resources.GetString("cmbNewLineSaving.Items1"),
            resources.GetString("cmbNewLineSaving.Items2"),
            resources.GetString("cmbNewLineSaving.Items3")});
            this.cmbNewLineSaving.Name = "cmbNewLineSaving";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.label4.Name = "label4";
            // 
            // cmbHeightOfBarcode
            // 
            resources.ApplyResources(this.cmbHeightOfBarcode, "cmbHeightOfBarcode");
            this.cmbHeightOfBarcode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbHeightOfBarcode.FormattingEnabled = true;
            this.cmbHeightOfBarcode.Items.AddRange(new object[] {
            resources.GetString("cmbHeightOfBarcode.Items"),
            resources.GetString("cmbHeightOfBarcode.Items1"),
            resources.GetString("cmbHeightOfBarcode.Items2"),
            resources.GetString("cmbHeightOfBarcode.Items3")});
            this.cmbHeightOfBarcode.Name = "cmbHeightOfBarcode";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.label5.Name = "label5";
            // 
            // btnQuit
            // 
            resources.ApplyResources(this.btnQuit, "btnQuit");
            this.btnQuit.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.btnQuit.Name = "btnQuit";
            this.btnQuit.UseVisualStyleBackColor = true;
            this.btnQuit.Click += new System.EventHandler(this.btnQuit_Click);
            // 
            // btnSetting
            // 
            resources.ApplyResources(this.btnSetting, "btnSetting");
            this.btnSetting.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.UseVisualStyleBackColor = true;
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // frmSavingPrintSetting
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnSetting);
            this.Controls.Add(this.btnQuit);
            this.Controls.Add(this.cmbHeightOfBarcode);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cmbNewLineSaving);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cmbVerticalSpacingSaving);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cmbMoreBottonSpace);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cmbMoreTopSpace);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSavingPrintSetting";
            this.ShowIcon = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmSavingPrintSetting_FormClosed);
            this.Load += new System.EventHandler(this.frmSavingPrintSetting_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbMoreTopSpace;
        private System.Windows.Forms.ComboBox cmbMoreBottonSpace;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbVerticalSpacingSaving;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmbNewLineSaving;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cmbHeightOfBarcode;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnQuit;
        private System.Windows.Forms.Button btnSetting;
    }
}
