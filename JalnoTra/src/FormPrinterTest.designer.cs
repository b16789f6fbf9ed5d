namespace JalnoTra
{
  partial class FormPrinterTest
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPrinterTest));
            this.btnPrintConfigInfo = new System.Windows.Forms.Button();
            this.btnPrintText = new System.Windows.Forms.Button();
            this.btnCodePageTest = new System.Windows.Forms.Button();
            this.btnCutPaper10Times = new System.Windows.Forms.Button();
            this.btnMonyBoxTest2 = new System.Windows.Forms.Button();
            this.btnPrinterStatus = new System.Windows.Forms.Button();
            this.btnBlockPrint = new System.Windows.Forms.Button();
            this.btnCharacterTest = new System.Windows.Forms.Button();
            this.btnBarcodeTest = new System.Windows.Forms.Button();
            this.btnMonyBoxTest1 = new System.Windows.Forms.Button();
            this.btn2DCodeTest = new System.Windows.Forms.Button();
            this.btnPrintConfigCKSum = new System.Windows.Forms.Button();
            this.btnPrintReceipt = new System.Windows.Forms.Button();
            this.btnHalfCutTest = new System.Windows.Forms.Button();
            this.btnCutterTest = new System.Windows.Forms.Button();
            this.btnCP723 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.button5 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnPrintConfigInfo
            // 
            resources.ApplyResources(this.btnPrintConfigInfo, "btnPrintConfigInfo");
            this.btnPrintConfigInfo.Name = "btnPrintConfigInfo";
            this.btnPrintConfigInfo.UseVisualStyleBackColor = true;
            this.btnPrintConfigInfo.Click += new System.EventHandler(this.Do);
            // 
            // btnPrintText
            // 
            resources.ApplyResources(this.btnPrintText, "btnPrintText");
            this.btnPrintText.Name = "btnPrintText";
            this.btnPrintText.UseVisualStyleBackColor = true;
            this.btnPrintText.Click += new System.EventHandler(this.Do);
            // 
            // btnCodePageTest
            // 
            resources.ApplyResources(this.btnCodePageTest, "btnCodePageTest");
            this.btnCodePageTest.Name = "btnCodePageTest";
            this.btnCodePageTest.UseVisualStyleBackColor = true;
            this.btnCodePageTest.Click += new System.EventHandler(this.Do);
            // 
            // btnCutPaper10Times
            // 
            resources.ApplyResources(this.btnCutPaper10Times, "btnCutPaper10Times");
            this.btnCutPaper10Times.Name = "btnCutPaper10Times";
            this.btnCutPaper10Times.UseVisualStyleBackColor = true;
            this.btnCutPaper10Times.Click += new System.EventHandler(this.Do);
            // 
            // btnMonyBoxTest2
            // 
            resources.ApplyResources(this.btnMonyBoxTest2, "btnMonyBoxTest2");
            this.btnMonyBoxTest2.Name = "btnMonyBoxTest2";
            this.btnMonyBoxTest2.UseVisualStyleBackColor = true;
            this.btnMonyBoxTest2.Click += new System.EventHandler(this.Do);
            // 
            // btnPrinterStatus
            // 
            resources.ApplyResources(this.btnPrinterStatus, "btnPrinterStatus");
            this.btnPrinterStatus.Name = "btnPrinterStatus";
            this.btnPrinterStatus.UseVisualStyleBackColor = true;
            this.btnPrinterStatus.Click += new System.EventHandler(this.Do);
            // 
            // btnBlockPrint
            // 
            resources.ApplyResources(this.btnBlockPrint, "btnBlockPrint");
            this.btnBlockPrint.Name = "btnBlockPrint";
            this.btnBlockPrint.UseVisualStyleBackColor = true;
            this.btnBlockPrint.Click += new System.EventHandler(this.Do);
            // 
            // btnCharacterTest
            // 
            resources.ApplyResources(this.btnCharacterTest, "btnCharacterTest");
            this.btnCharacterTest.Name = "btnCharacterTest";
            this.btnCharacterTest.UseVisualStyleBackColor = true;
            this.btnCharacterTest.Click += new System.EventHandler(this.Do);
            // 
            // btnBarcodeTest
            // 
            resources.ApplyResources(this.btnBarcodeTest, "btnBarcodeTest");
            this.btnBarcodeTest.Name = "btnBarcodeTest";
            this.btnBarcodeTest.UseVisualStyleBackColor = true;
            this.btnBarcodeTest.Click += new System.EventHandler(this.Do);
            // 
            // btnMonyBoxTest1
            // 
            resources.ApplyResources(this.btnMonyBoxTest1, "btnMonyBoxTest1");
            this.btnMonyBoxTest1.Name = "btnMonyBoxTest1";
            this.btnMonyBoxTest1.UseVisualStyleBackColor = true;
            this.btnMonyBoxTest1.Click += new System.EventHandler(this.Do);
            // 
            // btn2DCodeTest
            // 
            resources.ApplyResources(this.btn2DCodeTest, "btn2DCodeTest");
            this.btn2DCodeTest.Name = "btn2DCodeTest";
            this.btn2DCodeTest.UseVisualStyleBackColor = true;
            this.btn2DCodeTest.Click += new System.EventHandler(this.Do);
            // 
            // btnPrintConfigCKSum
            // 
            resources.ApplyResources(this.btnPrintConfigCKSum, "btnPrintConfigCKSum");
            this.btnPrintConfigCKSum.Name = "btnPrintConfigCKSum";
            this.btnPrintConfigCKSum.UseVisualStyleBackColor = true;
            this.btnPrintConfigCKSum.Click += new System.EventHandler(this.Do);
            // 
            // btnPrintReceipt
            // 
            resources.ApplyResources(this.btnPrintReceipt, "btnPrintReceipt");
            this.btnPrintReceipt.Name = "btnPrintReceipt";
            this.btnPrintReceipt.UseVisualStyleBackColor = true;
            this.btnPrintReceipt.Click += new System.EventHandler(this.Do);
            // 
            // btnHalfCutTest
            // 
            resources.ApplyResources(this.btnHalfCutTest, "btnHalfCutTest");
            this.btnHalfCutTest.Name = "btnHalfCutTest";
            this.btnHalfCutTest.UseVisualStyleBackColor = true;
            this.btnHalfCutTest.Click += new System.EventHandler(this.Do);
            // 
            // btnCutterTest
            // 
            resources.ApplyResources(this.btnCutterTest, "btnCutterTest");
            this.btnCutterTest.Name = "btnCutterTest";
            this.btnCutterTest.UseVisualStyleBackColor = true;
            this.btnCutterTest.Click += new System.EventHandler(this.Do);
            // 
            // btnCP723
            // 
            resources.ApplyResources(this.btnCP723, "btnCP723");
            this.btnCP723.Name = "btnCP723";
            this.btnCP723.UseVisualStyleBackColor = true;
            this.btnCP723.Click += new System.EventHandler(this.Do);
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.Do);
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.Do);
            // 
            // button3
            // 
            resources.ApplyResources(this.button3, "button3");
            this.button3.Name = "button3";
            this.button3.UseVisualStyleBackColor = true;
            // 
            // button4
            // 
            resources.ApplyResources(this.button4, "button4");
            this.button4.Name = "button4";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.Do);
            // 
            // timer1
            // 
            this.timer1.Interval = 10;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // button5
            // 
            resources.ApplyResources(this.button5, "button5");
            this.button5.Name = "button5";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.Do);
            // 
            // FormPrinterTest
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.button5);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.btnCP723);
            this.Controls.Add(this.btnCutterTest);
            this.Controls.Add(this.btnHalfCutTest);
            this.Controls.Add(this.btnPrintReceipt);
            this.Controls.Add(this.btnPrintConfigCKSum);
            this.Controls.Add(this.btn2DCodeTest);
            this.Controls.Add(this.btnMonyBoxTest1);
            this.Controls.Add(this.btnCharacterTest);
            this.Controls.Add(this.btnBarcodeTest);
            this.Controls.Add(this.btnBlockPrint);
            this.Controls.Add(this.btnPrinterStatus);
            this.Controls.Add(this.btnCutPaper10Times);
            this.Controls.Add(this.btnMonyBoxTest2);
            this.Controls.Add(this.btnPrintText);
            this.Controls.Add(this.btnCodePageTest);
            this.Controls.Add(this.btnPrintConfigInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormPrinterTest";
            this.ShowIcon = false;
            this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.Button btnPrintConfigInfo;
    private System.Windows.Forms.Button btnPrintText;
    private System.Windows.Forms.Button btnCodePageTest;
    private System.Windows.Forms.Button btnCutPaper10Times;
    private System.Windows.Forms.Button btnMonyBoxTest2;
    private System.Windows.Forms.Button btnPrinterStatus;
    private System.Windows.Forms.Button btnBlockPrint;
    private System.Windows.Forms.Button btnCharacterTest;
    private System.Windows.Forms.Button btnBarcodeTest;
    private System.Windows.Forms.Button btnMonyBoxTest1;
    private System.Windows.Forms.Button btn2DCodeTest;
    private System.Windows.Forms.Button btnPrintConfigCKSum;
    private System.Windows.Forms.Button btnPrintReceipt;
    private System.Windows.Forms.Button btnHalfCutTest;
    private System.Windows.Forms.Button btnCutterTest;
    private System.Windows.Forms.Button btnCP723;
    private System.Windows.Forms.Button button2;
    private System.Windows.Forms.Button button1;
    private System.Windows.Forms.Button button3;
    private System.Windows.Forms.Button button4;
    private System.Windows.Forms.Timer timer1;
    private System.Windows.Forms.Button button5;

  }
}
