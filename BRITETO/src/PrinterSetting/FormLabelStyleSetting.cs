/*
 * A dialog that reads label layout values from a BasePrinter when it loads and shows them in text
 * boxes. The user edits a value and presses its button, which writes that value back to the
 * printer. Do limits keystrokes to digits and CheckValue caps each box as its text changes. The
 * text and number sizes are each held in two boxes and packed into one integer as wide * 16 +
 * high. SetPrinter must run before the form is shown, because the Load handler and every button
 * handler call through printer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BRITETO.Printer.PrinterConfigure;

namespace BRITETO.PrinterSetting
{
  public class FormLabelStyleSetting :Form
  {
    #region 字段
    private IContainer components;
    private Button btnLeftMargin;
    private GroupBox groupBox1;
    private Label label10;
    private Label label9;
    private Label label2;
    private TextBox txtRightMargin;
    private Button btnRightMargin;
    private Label label1;
    private TextBox txtLeftMargin;
    private GroupBox groupBox2;
    private Label label4;
    private TextBox txtLCDistance;
    private Button btnLCDistance;
    private GroupBox groupBox3;
    private Label label6;
    private TextBox txtCTDistance;
    private Button btnCTDistance;
    private GroupBox groupBox4;
    private Label label8;
    private TextBox txtFeed;
    private Button btnFeed;
    private GroupBox groupBox5;
    private Label label11;
    private TextBox txtTextSizeWide;
    private Button btnTextSize;
    private Label label12;
    private TextBox txtTextSizeHigh;
    private Label label3;
    private Label label5;
    private Label label7;
    private Label label14;
    private Label label13;
    private Button btnClose;
    private GroupBox groupBox6;
    private TextBox txtLabelText;
    private Button btnDownload;
    private GroupBox groupBox7;
    private Label label15;
    private Label label16;
    private Label label17;
    private TextBox txtNumberSizeWide;
    private Button btnNumberSize;
    private Label label18;
    private TextBox txtNumberSizeHigh;
    private Label label25;
    private Label label24;
    private Label label23;
    private Label label20;
    private Label label19;
    private Label label22;
    private Label label21;
    /// <summary>
    /// Assigned only by SetPrinter; the Load, Setting and download handlers all use this same
    /// instance.
    /// </summary>
    private BRITETO.Printer.BasePrinter printer;
    #endregion


      protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Every numeric box sends TextChanged to CheckValue and KeyPress to Do, and the seven value
    /// buttons share the one Setting handler. The form's Load event is wired to
    /// FormLabelStyleSetting_Load, so the boxes are filled only after a printer has been set.
    /// </summary>
    private void InitializeComponent()
    {
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormLabelStyleSetting));
          btnLeftMargin = new System.Windows.Forms.Button();
          groupBox1 = new System.Windows.Forms.GroupBox();
          label10 = new System.Windows.Forms.Label();
          label9 = new System.Windows.Forms.Label();
          label2 = new System.Windows.Forms.Label();
          txtRightMargin = new System.Windows.Forms.TextBox();
          btnRightMargin = new System.Windows.Forms.Button();
          label1 = new System.Windows.Forms.Label();
          txtLeftMargin = new System.Windows.Forms.TextBox();
          groupBox2 = new System.Windows.Forms.GroupBox();
          label25 = new System.Windows.Forms.Label();
          label3 = new System.Windows.Forms.Label();
          label4 = new System.Windows.Forms.Label();
          txtLCDistance = new System.Windows.Forms.TextBox();
          btnLCDistance = new System.Windows.Forms.Button();
          groupBox3 = new System.Windows.Forms.GroupBox();
          label24 = new System.Windows.Forms.Label();
          label5 = new System.Windows.Forms.Label();
          label6 = new System.Windows.Forms.Label();
          txtCTDistance = new System.Windows.Forms.TextBox();
          btnCTDistance = new System.Windows.Forms.Button();
          groupBox4 = new System.Windows.Forms.GroupBox();
          txtFeed = new System.Windows.Forms.TextBox();
          label23 = new System.Windows.Forms.Label();
          label7 = new System.Windows.Forms.Label();
          label8 = new System.Windows.Forms.Label();
          btnFeed = new System.Windows.Forms.Button();
          groupBox5 = new System.Windows.Forms.GroupBox();
          label20 = new System.Windows.Forms.Label();
          label19 = new System.Windows.Forms.Label();
          label14 = new System.Windows.Forms.Label();
          label13 = new System.Windows.Forms.Label();
          label11 = new System.Windows.Forms.Label();
          txtTextSizeWide = new System.Windows.Forms.TextBox();
          btnTextSize = new System.Windows.Forms.Button();
          label12 = new System.Windows.Forms.Label();
          txtTextSizeHigh = new System.Windows.Forms.TextBox();
          btnClose = new System.Windows.Forms.Button();
          groupBox6 = new System.Windows.Forms.GroupBox();
          txtLabelText = new System.Windows.Forms.TextBox();
          btnDownload = new System.Windows.Forms.Button();
          groupBox7 = new System.Windows.Forms.GroupBox();
          label22 = new System.Windows.Forms.Label();
          label21 = new System.Windows.Forms.Label();
          label15 = new System.Windows.Forms.Label();
          label16 = new System.Windows.Forms.Label();
          label17 = new System.Windows.Forms.Label();
          txtNumberSizeWide = new System.Windows.Forms.TextBox();
          btnNumberSize = new System.Windows.Forms.Button();
          label18 = new System.Windows.Forms.Label();
          txtNumberSizeHigh = new System.Windows.Forms.TextBox();
          groupBox1.SuspendLayout();
          groupBox2.SuspendLayout();
          groupBox3.SuspendLayout();
          groupBox4.SuspendLayout();
          groupBox5.SuspendLayout();
          groupBox6.SuspendLayout();
          groupBox7.SuspendLayout();
          this.SuspendLayout();
          // 
          // btnLeftMargin
          // 
          resources.ApplyResources(this.btnLeftMargin, "btnLeftMargin");
          this.btnLeftMargin.ImageKey = global::BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
          this.btnLeftMargin.Name = "btnLeftMargin";
          this.btnLeftMargin.UseVisualStyleBackColor = true;
          this.btnLeftMargin.Click += new System.EventHandler(this.Setting);
          // 
          // groupBox1
          // 
          resources.ApplyResources(this.groupBox1, "groupBox1");
          this.groupBox1.Controls.Add(this.label10);
          this.groupBox1.Controls.Add(this.label9);
          this.groupBox1.Controls.Add(this.label2);
          this.groupBox1.Controls.Add(this.txtRightMargin);
          this.groupBox1.Controls.Add(this.btnRightMargin);
          this.groupBox1.Controls.Add(this.label1);
          this.groupBox1.Controls.Add(this.txtLeftMargin);
          this.groupBox1.Controls.Add(this.btnLeftMargin);
          this.groupBox1.Name = "groupBox1";
          this.groupBox1.TabStop = false;
          // 
          // label10
          // 
          resources.ApplyResources(this.label10, "label10");
          this.label10.ImageKey = global::BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
          this.label10.Name = "label10";
          // 
          // label9
          // 
          resources.ApplyResources(this.label9, "label9");
          this.label9.ImageKey = global::BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
          this.label9.Name = "label9";
          // 
          // label2
          // 
          resources.ApplyResources(this.label2, "label2");
          this.label2.ImageKey = global::BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
          this.label2.Name = "label2";
          // 
          // txtRightMargin
          // 
          resources.ApplyResources(this.txtRightMargin, "txtRightMargin");
          this.txtRightMargin.Name = "txtRightMargin";
          this.txtRightMargin.TextChanged += new System.EventHandler(this.CheckValue);
          this.txtRightMargin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Do);
          // 
          // btnRightMargin
          // 
          resources.ApplyResources(this.btnRightMargin, "btnRightMargin");
          this.btnRightMargin.ImageKey = global::BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
          this.btnRightMargin.Name = "btnRightMargin";
          this.btnRightMargin.UseVisualStyleBackColor = true;
          this.btnRightMargin.Click += new System.EventHandler(this.Setting);
          // 
          // label1
          // 
          resources.ApplyResources(this.label1, "label1");
          this.label1.ImageKey = global::BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
          this.label1.Name = "label1";
          // 
          // txtLeftMargin
          // 
          resources.ApplyResources(this.txtLeftMargin, "txtLeftMargin");
          this.txtLeftMargin.Name = "txtLeftMargin";
          this.txtLeftMargin.TextChanged += new System.EventHandler(this.CheckValue);
          this.txtLeftMargin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Do);
          // 
          // groupBox2
          // 
          resources.ApplyResources(this.groupBox2, "groupBox2");
          this.groupBox2.Controls.Add(this.label25);
          this.groupBox2.Controls.Add(this.label3);
          this.groupBox2.Controls.Add(this.label4);
          this.groupBox2.Controls.Add(this.txtLCDistance);
          this.groupBox2.Controls.Add(this.btnLCDistance);
          this.groupBox2.Name = "groupBox2";
          this.groupBox2.TabStop = false;
          // 
          // label25
          // 
          resources.ApplyResources(this.label25, "label25");
          this.label25.ImageKey = global::BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
          this.label25.Name = "label25";
          // 
          // label3
          // 
          resources.ApplyResources(this.label3, "label3");
          this.label3.ImageKey = global::BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
          this.label3.Name = "label3";
          // 
          // label4
          // 
          resources.ApplyResources(this.label4, "label4");
          this.label4.ImageKey = global::BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
          this.label4.Name = "label4";
          // 
          // txtLCDistance
          // 
          resources.ApplyResources(this.txtLCDistance, "txtLCDistance");
          this.txtLCDistance.Name = "txtLCDistance";
          this.txtLCDistance.TextChanged += new System.EventHandler(this.CheckValue);
          this.txtLCDistance.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Do);
          // 
          // btnLCDistance
          // 
          resources.ApplyResources(this.btnLCDistance, "btnLCDistance");
          this.btnLCDistance.ImageKey = global::BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
          this.btnLCDistance.Name = "btnLCDistance";
          this.btnLCDistance.UseVisualStyleBackColor = true;
          this.btnLCDistance.Click += new System.EventHandler(this.Setting);
          // 
          // groupBox3
          // 
          resources.ApplyResources(this.groupBox3, "groupBox3");
          this.groupBox3.Controls.Add(this.label24);
          this.groupBox3.Controls.Add(this.label5);
          this.groupBox3.Controls.Add(this.label6);
          this.groupBox3.Controls.Add(this.txtCTDistance);
          this.groupBox3.Controls.Add(this.btnCTDistance);
          this.groupBox3.Name = "groupBox3";
          this.groupBox3.TabStop = false;
          // 
          // label24
          // 
          resources.ApplyResources(this.label24, "label24");
          this.label24.ImageKey = global::BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
          this.label24.Name = "label24";
          // 
          // label5
          // 
          resources.ApplyResources(this.label5, "label5");
          this.label5.ImageKey = global::BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
          this.label5.Name = "label5";
          // 
          // label6
          // 
          resources.ApplyResources(this.label6, "label6");
          this.label6.ImageKey = global::BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
          this.label6.Name = "label6";
          // 
          // txtCTDistance
          // 
          resources.ApplyResources(this.txtCTDistance, "txtCTDistance");
          this.txtCTDistance.Name = "txtCTDistance";
          this.txtCTDistance.TextChanged += new System.EventHandler(this.CheckValue);
          this.txtCTDistance.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Do);
          // 
          // btnCTDistance
          // 
          resources.ApplyResources(this.btnCTDistance, "btnCTDistance");
          this.btnCTDistance.ImageKey = global::BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
          this.btnCTDistance.Name = "btnCTDistance";
          this.btnCTDistance.UseVisualStyleBackColor = true;
          this.btnCTDistance.Click += new System.EventHandler(this.Setting);
          // 
          // groupBox4
          // 
          resources.ApplyResources(this.groupBox4, "groupBox4");
          this.groupBox4.Controls.Add(this.txtFeed);
          this.groupBox4.Controls.Add(this.label23);
          this.groupBox4.Controls.Add(this.label7);
          this.groupBox4.Controls.Add(this.label8);
          this.groupBox4.Controls.Add(this.btnFeed);
          this.groupBox4.Name = "groupBox4";
          this.groupBox4.TabStop = false;
          // 
          // txtFeed
          // 
          resources.ApplyResources(this.txtFeed, "txtFeed");
          this.txtFeed.Name = "txtFeed";
          this.txtFeed.TextChanged += new System.EventHandler(this.CheckValue);
          this.txtFeed.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Do);
          // 
          // label23
          // 
          resources.ApplyResources(this.label23, "label23");
          this.label23.ImageKey = global::BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
          this.label23.Name = "label23";
          // 
          // label7
          // 
          resources.ApplyResources(this.label7, "label7");
          this.label7.ImageKey = global::BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
          this.label7.Name = "label7";
          // 
          // label8
          // 
          resources.ApplyResources(this.label8, "label8");
          this.label8.ImageKey = global::BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
          this.label8.Name = "label8";
          // 
          // btnFeed
          // 
          resources.ApplyResources(this.btnFeed, "btnFeed");
          this.btnFeed.ImageKey = global::BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
          this.btnFeed.Name = "btnFeed";
          this.btnFeed.UseVisualStyleBackColor = true;
          this.btnFeed.Click += new System.EventHandler(this.Setting);
          // 
          // groupBox5
          // 
          resources.ApplyResources(this.groupBox5, "groupBox5");
          this.groupBox5.Controls.Add(this.label20);
          this.groupBox5.Controls.Add(this.label19);
          this.groupBox5.Controls.Add(this.label14);
          this.groupBox5.Controls.Add(this.label13);
          this.groupBox5.Controls.Add(this.label11);
          this.groupBox5.Controls.Add(this.txtTextSizeWide);
          this.groupBox5.Controls.Add(this.btnTextSize);
          this.groupBox5.Controls.Add(this.label12);
          this.groupBox5.Controls.Add(this.txtTextSizeHigh);
          this.groupBox5.Name = "groupBox5";
          this.groupBox5.TabStop = false;
          // 
          // label20
          // 
          resources.ApplyResources(this.label20, "label20");
          this.label20.ImageKey = global::BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
          this.label20.Name = "label20";
          // 
          // label19
          // 
          resources.ApplyResources(this.label19, "label19");
          this.label19.ImageKey = global::BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
          this.label19.Name = "label19";
          // 
          // label14
          // 
          resources.ApplyResources(this.label14, "label14");
          this.label14.ImageKey = global::BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
          this.label14.Name = "label14";
          // 
          // label13
          // 
          resources.ApplyResources(this.label13, "label13");
          this.label13.ImageKey = global::BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
          this.label13.Name = "label13";
          // 
          // label11
          // 
          resources.ApplyResources(this.label11, "label11");
          this.label11.ImageKey = global::BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
          this.label11.Name = "label11";
          // 
          // txtTextSizeWide
          // 
          resources.ApplyResources(this.txtTextSizeWide, "txtTextSizeWide");
          this.txtTextSizeWide.Name = "txtTextSizeWide";
          this.txtTextSizeWide.TextChanged += new System.EventHandler(this.CheckValue);
          this.txtTextSizeWide.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Do);
          // 
          // btnTextSize
          // 
          resources.ApplyResources(this.btnTextSize, "btnTextSize");
          this.btnTextSize.ImageKey = global::BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
          this.btnTextSize.Name = "btnTextSize";
          this.btnTextSize.UseVisualStyleBackColor = true;
          this.btnTextSize.Click += new System.EventHandler(this.Setting);
          // 
          // label12
          // 
          resources.ApplyResources(this.label12, "label12");
          this.label12.ImageKey = global::BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
          this.label12.Name = "label12";
          // 
          // txtTextSizeHigh
          // 
          resources.ApplyResources(this.txtTextSizeHigh, "txtTextSizeHigh");
          this.txtTextSizeHigh.Name = "txtTextSizeHigh";
          this.txtTextSizeHigh.TextChanged += new System.EventHandler(this.CheckValue);
          this.txtTextSizeHigh.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Do);
          // 
          // btnClose
          // 
          resources.ApplyResources(this.btnClose, "btnClose");
          this.btnClose.ImageKey = global::BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
          this.btnClose.Name = "btnClose";
          this.btnClose.UseVisualStyleBackColor = true;
          this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
          // 
          // groupBox6
          // 
          resources.ApplyResources(this.groupBox6, "groupBox6");
          this.groupBox6.Controls.Add(this.txtLabelText);
          this.groupBox6.Controls.Add(this.btnDownload);
          this.groupBox6.Name = "groupBox6";
          this.groupBox6.TabStop = false;
          // 
          // txtLabelText
          // 
          resources.ApplyResources(this.txtLabelText, "txtLabelText");
          this.txtLabelText.Name = "txtLabelText";
          // 
          // btnDownload
          // 
          resources.ApplyResources(this.btnDownload, "btnDownload");
          this.btnDownload.ImageKey = global::BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
          this.btnDownload.Name = "btnDownload";
          this.btnDownload.UseVisualStyleBackColor = true;
          this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
          // 
          // groupBox7
          // 
          resources.ApplyResources(this.groupBox7, "groupBox7");
          this.groupBox7.Controls.Add(this.label22);
          this.groupBox7.Controls.Add(this.label21);
          this.groupBox7.Controls.Add(this.label15);
          this.groupBox7.Controls.Add(this.label16);
          this.groupBox7.Controls.Add(this.label17);
          this.groupBox7.Controls.Add(this.txtNumberSizeWide);
          this.groupBox7.Controls.Add(this.btnNumberSize);
          this.groupBox7.Controls.Add(this.label18);
          this.groupBox7.Controls.Add(this.txtNumberSizeHigh);
          this.groupBox7.Name = "groupBox7";
          this.groupBox7.TabStop = false;
          // 
          // label22
          // 
          resources.ApplyResources(this.label22, "label22");
          this.label22.ImageKey = global::BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
          this.label22.Name = "label22";
          // 
          // label21
          // 
          resources.ApplyResources(this.label21, "label21");
          this.label21.ImageKey = global::BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
          this.label21.Name = "label21";
          // 
          // label15
          // 
          resources.ApplyResources(this.label15, "label15");
          this.label15.ImageKey = global::BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
          this.label15.Name = "label15";
          // 
          // label16
          // 
          resources.ApplyResources(this.label16, "label16");
          this.label16.ImageKey = global::BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
          this.label16.Name = "label16";
          // 
          // label17
          // 
          resources.ApplyResources(this.label17, "label17");
          this.label17.ImageKey = global::BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
          this.label17.Name = "label17";
          // 
          // txtNumberSizeWide
          // 
          resources.ApplyResources(this.txtNumberSizeWide, "txtNumberSizeWide");
          this.txtNumberSizeWide.Name = "txtNumberSizeWide";
          this.txtNumberSizeWide.TextChanged += new System.EventHandler(this.CheckValue);
          this.txtNumberSizeWide.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Do);
          // 
          // btnNumberSize
          // 
          resources.ApplyResources(this.btnNumberSize, "btnNumberSize");
          this.btnNumberSize.ImageKey = global::BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
          this.btnNumberSize.Name = "btnNumberSize";
          this.btnNumberSize.UseVisualStyleBackColor = true;
          this.btnNumberSize.Click += new System.EventHandler(this.Setting);
          // 
          // label18
          // 
          resources.ApplyResources(this.label18, "label18");
          this.label18.ImageKey = global::BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
          this.label18.Name = "label18";
          // 
          // txtNumberSizeHigh
          // 
          resources.ApplyResources(this.txtNumberSizeHigh, "txtNumberSizeHigh");
          this.txtNumberSizeHigh.Name = "txtNumberSizeHigh";
          this.txtNumberSizeHigh.TextChanged += new System.EventHandler(this.CheckValue);
          this.txtNumberSizeHigh.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Do);
          // 
          // FormLabelStyleSetting
          // 
          resources.ApplyResources(this, "$this");
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
          this.Controls.Add(this.groupBox7);
          this.Controls.Add(this.groupBox6);
          this.Controls.Add(this.btnClose);
          this.Controls.Add(this.groupBox3);
          this.Controls.Add(this.groupBox5);
          this.Controls.Add(this.groupBox4);
          this.Controls.Add(this.groupBox2);
          this.Controls.Add(this.groupBox1);
          this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
          this.MaximizeBox = false;
          this.MinimizeBox = false;
          this.Name = "FormLabelStyleSetting";
          this.ShowIcon = false;
          this.Load += new System.EventHandler(this.FormLabelStyleSetting_Load);
          this.groupBox1.ResumeLayout(false);
          this.groupBox1.PerformLayout();
          this.groupBox2.ResumeLayout(false);
          this.groupBox2.PerformLayout();
          this.groupBox3.ResumeLayout(false);
          this.groupBox3.PerformLayout();
          this.groupBox4.ResumeLayout(false);
          this.groupBox4.PerformLayout();
          this.groupBox5.ResumeLayout(false);
          this.groupBox5.PerformLayout();
          this.groupBox6.ResumeLayout(false);
          this.groupBox6.PerformLayout();
          this.groupBox7.ResumeLayout(false);
          this.groupBox7.PerformLayout();
          this.ResumeLayout(false);

    }

    #region 接口
    /// <summary>
    /// 指定打印机
    /// </summary>
    /// <param name="pr"></param>
    public void SetPrinter(BRITETO.Printer.BasePrinter pr)
    {
      printer = pr;
    }
    #endregion

    public FormLabelStyleSetting()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Only the keystrokes 0-9 and Backspace reach the box, so a minus sign cannot be typed. Text
    /// can still arrive in other ways, so the parse calls elsewhere must handle non-numeric text.
    /// </summary>
    private void Do(object sender, KeyPressEventArgs e)
    {
      if ((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != '\b')
      {
        e.Handled = true;
      }
    }

    private void btnClose_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    /// <summary>
    /// Finds the clicked button by comparing sender against each button field, parses the matching
    /// box and sends the value to the printer. An empty or unparsable box throws inside the try
    /// block, and the exception's message is shown with the error prefix.
    /// </summary>
    private void Setting(object sender, EventArgs e)
    {
      try
      {
        if (sender == btnLeftMargin)
        {
          printer.SetLabelTextLeftMargin(int.Parse(txtLeftMargin.Text.Trim()));
        }
        else if (sender == btnRightMargin)
        {
          printer.SetLabelTextRightMargin(int.Parse(txtRightMargin.Text.Trim()));
        }
        else if (sender == btnLCDistance)
        {
          printer.SetLabelLogoAndCounterDistance(int.Parse(txtLCDistance.Text.Trim()));
        }
        else if (sender == btnCTDistance)
        {
          printer.SetLabelCounterAndTextDistance(int.Parse(txtCTDistance.Text.Trim()));
        }
        else if (sender == btnFeed)
        {
          printer.SetLabelFeed(int.Parse(txtFeed.Text.Trim()));
        }
        else if (sender == btnNumberSize)
        {
          // Width goes in the upper four bits and height in the lower four; for example, wide 3
          // and high 2 give 3 * 16 + 2 = 50.
          printer.SetLabelCounterNumberSize(int.Parse(txtNumberSizeWide.Text.Trim()) * 16 + int.Parse(txtNumberSizeHigh.Text.Trim()));
        }
        else if (sender == btnTextSize)
        {
          printer.SetLabelCounterTextSize(int.Parse(txtTextSizeWide.Text.Trim()) * 16 + int.Parse(txtTextSizeHigh.Text.Trim()));
        }
        // Reached after whichever branch ran, including when sender matches none of the buttons.
        MessageBox.Show(ResourceMine.Success);
      }
      catch (Exception ee)
      {
        MessageBox.Show(ResourceMine.ImageErrorReason + ee.Message); 
      }
    }

    /// <summary>
    /// Whitespace-only input counts as empty and never reaches the printer; otherwise the trimmed
    /// text is sent.
    /// </summary>
    private void btnDownload_Click(object sender, EventArgs e)
    {
      if (txtLabelText.Text.Trim() == "")
      {
        MessageBox.Show(ResourceMine.ImportText);
        return;
      }
      try
      {
        printer.DownLoadLabelText(txtLabelText.Text.Trim());
        MessageBox.Show(ResourceMine.Success);
      }
      catch (Exception ee)
      {
        MessageBox.Show(ResourceMine.ImageErrorReason + ee.Message);
      }
    }

    /// <summary>
    /// Reverses the size packing: 50 % 16 = 2 goes to the high box and 50 / 16 = 3 to the wide box.
    /// A return of -1 leaves both boxes of that pair unchanged. The margin, feed and distance
    /// values are written without that check.
    /// </summary>
    private void FormLabelStyleSetting_Load(object sender, EventArgs e)
    {
      int ssize = printer.GetLabelCounterTextSize();
      if (ssize != -1)
      {
        txtTextSizeHigh.Text = (ssize % 16).ToString();
        txtTextSizeWide.Text = (ssize / 16).ToString();
      }
      ssize = printer.GetLabelCounterNumberSize();
      if (ssize != -1)
      {
        txtNumberSizeHigh.Text = (ssize % 16).ToString();
        txtNumberSizeWide.Text = (ssize / 16).ToString();
      }
      txtLeftMargin.Text = printer.GetLabelTextLeftMargin().ToString();
      txtRightMargin.Text = printer.GetLabelTextRightMargin().ToString();
      txtFeed.Text = printer.GetLabelFeed().ToString();
      txtCTDistance.Text = printer.GetLabelCounterAndTextDistance().ToString();
      txtLCDistance.Text = printer.GetLabelLogoAndCounterDistance().ToString();
    }

    /// <summary>
    /// Assigning a clamped value raises TextChanged again and re-enters this method, which then
    /// finds the value in range and stops. Empty or partly typed text throws FormatException, and
    /// huge digit strings throw OverflowException; both are swallowed so typing is not interrupted.
    /// </summary>
    private void CheckValue(object sender, EventArgs e)
    {
      try
      {
        if (sender == txtTextSizeHigh)
        {
          // Caps each size part at 8, so a packed value is at most 8 * 16 + 8 = 136.
          if (int.Parse(txtTextSizeHigh.Text.Trim()) > 8)
          {
            txtTextSizeHigh.Text = "8";
          }
          return;
        }
        else if (sender == txtTextSizeWide)
        {
          if (int.Parse(txtTextSizeWide.Text.Trim()) > 8)
          {
            txtTextSizeWide.Text = "8";
          }
          return;
        }
        else if (sender == txtNumberSizeHigh)
        {
          if (int.Parse(txtNumberSizeHigh.Text.Trim()) > 8)
          {
            txtNumberSizeHigh.Text = "8";
          }
          return;
        }
        else if (sender == txtNumberSizeWide)
        {
          if (int.Parse(txtNumberSizeWide.Text.Trim()) > 8)
          {
            txtNumberSizeWide.Text = "8";
          }
          return;
        }
        else if (sender == txtFeed)
        {
          // Feed and both distances are capped at 255.
          if (int.Parse(txtFeed.Text.Trim()) > 255)
          {
            txtFeed.Text = "255";
          }
          return;
        }
        else if (sender == txtCTDistance)
        {
          if (int.Parse(txtCTDistance.Text.Trim()) > 255)
          {
            txtCTDistance.Text = "255";
          }
          return;
        }
        else if (sender == txtLCDistance)
        {
          if (int.Parse(txtLCDistance.Text.Trim()) > 255)
          {
            txtLCDistance.Text = "255";
          }
          return;
        }
        else if (sender == txtLeftMargin)
        {
          // Caps the combined margins at 72 by lowering the box being edited; for example, left 50
          // with right 30 sums to 80, so left becomes 72 - 30 = 42.
          if (int.Parse(txtLeftMargin.Text.Trim()) + int.Parse(txtRightMargin.Text.Trim()) > 72)
          {
            txtLeftMargin.Text = (72 - int.Parse(txtRightMargin.Text.Trim())).ToString();
          }
          return;
        }
        else if (sender == txtRightMargin)
        {
          if (int.Parse(txtLeftMargin.Text.Trim()) + int.Parse(txtRightMargin.Text.Trim()) > 72)
          {
            txtRightMargin.Text = (72 - int.Parse(txtLeftMargin.Text.Trim())).ToString();
          }
          return;
        }
      }
      catch (FormatException)
      {
      }
      catch (OverflowException)
      {
      }
    }
  }
}
