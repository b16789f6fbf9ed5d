namespace JalnoTra
{
    partial class FormAdvancedSettings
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAdvancedSettings));
            this.btnBlackMarkSetting = new System.Windows.Forms.Button();
            this.btnEthernetSetting = new System.Windows.Forms.Button();
            this.btnSetManufactureDate = new System.Windows.Forms.Button();
            this.btnUSBSetting = new System.Windows.Forms.Button();
            this.btnSellPrint = new System.Windows.Forms.Button();
            this.btnLabelStyleSetting = new System.Windows.Forms.Button();
            this.btnSetPrintDirection = new System.Windows.Forms.Button();
            this.btnSetBTFunction = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnBlackMarkSetting
            // 
            resources.ApplyResources(this.btnBlackMarkSetting, "btnBlackMarkSetting");
            this.btnBlackMarkSetting.Name = "btnBlackMarkSetting";
            this.btnBlackMarkSetting.UseVisualStyleBackColor = true;
            this.btnBlackMarkSetting.Click += new System.EventHandler(this.Do);
            // 
            // btnEthernetSetting
            // 
            resources.ApplyResources(this.btnEthernetSetting, "btnEthernetSetting");
            this.btnEthernetSetting.Name = "btnEthernetSetting";
            this.btnEthernetSetting.UseVisualStyleBackColor = true;
            this.btnEthernetSetting.Click += new System.EventHandler(this.Do);
            // 
            // btnSetManufactureDate
            // 
            resources.ApplyResources(this.btnSetManufactureDate, "btnSetManufactureDate");
            this.btnSetManufactureDate.Name = "btnSetManufactureDate";
            this.btnSetManufactureDate.UseVisualStyleBackColor = true;
            this.btnSetManufactureDate.Click += new System.EventHandler(this.Do);
            // 
            // btnUSBSetting
            // 
            resources.ApplyResources(this.btnUSBSetting, "btnUSBSetting");
            this.btnUSBSetting.Name = "btnUSBSetting";
            this.btnUSBSetting.UseVisualStyleBackColor = true;
            this.btnUSBSetting.Click += new System.EventHandler(this.Do);
            // 
            // btnSellPrint
            // 
            resources.ApplyResources(this.btnSellPrint, "btnSellPrint");
            this.btnSellPrint.Name = "btnSellPrint";
            this.btnSellPrint.UseVisualStyleBackColor = true;
            this.btnSellPrint.Click += new System.EventHandler(this.Do);
            // 
            // btnLabelStyleSetting
            // 
            resources.ApplyResources(this.btnLabelStyleSetting, "btnLabelStyleSetting");
            this.btnLabelStyleSetting.Name = "btnLabelStyleSetting";
            this.btnLabelStyleSetting.UseVisualStyleBackColor = true;
            this.btnLabelStyleSetting.Click += new System.EventHandler(this.Do);
            // 
            // btnSetPrintDirection
            // 
            resources.ApplyResources(this.btnSetPrintDirection, "btnSetPrintDirection");
            this.btnSetPrintDirection.Name = "btnSetPrintDirection";
            this.btnSetPrintDirection.UseVisualStyleBackColor = true;
            this.btnSetPrintDirection.Click += new System.EventHandler(this.Do);
            // 
            // btnSetBTFunction
            // 
            resources.ApplyResources(this.btnSetBTFunction, "btnSetBTFunction");
            this.btnSetBTFunction.Name = "btnSetBTFunction";
            this.btnSetBTFunction.UseVisualStyleBackColor = true;
            this.btnSetBTFunction.Click += new System.EventHandler(this.Do);
            // 
            // FormAdvancedSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnSetBTFunction);
            this.Controls.Add(this.btnSetPrintDirection);
            this.Controls.Add(this.btnLabelStyleSetting);
            this.Controls.Add(this.btnSellPrint);
            this.Controls.Add(this.btnUSBSetting);
            this.Controls.Add(this.btnSetManufactureDate);
            this.Controls.Add(this.btnEthernetSetting);
            this.Controls.Add(this.btnBlackMarkSetting);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAdvancedSettings";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.FormAdvancedSettings_Load);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btnBlackMarkSetting;
        private System.Windows.Forms.Button btnEthernetSetting;
        private System.Windows.Forms.Button btnSetManufactureDate;
        private System.Windows.Forms.Button btnUSBSetting;
        private System.Windows.Forms.Button btnSellPrint;
        private System.Windows.Forms.Button btnLabelStyleSetting;
        private System.Windows.Forms.Button btnSetPrintDirection;
        private System.Windows.Forms.Button btnSetBTFunction;
    }
}
