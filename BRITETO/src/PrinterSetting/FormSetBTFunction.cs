/*
 * Shows a Bluetooth settings dialog for one printer and sends the chosen actions to it. On load,
 * models in GlobalConst.IsbtnSetBTFunctionUseGDS have their current mask, multi-connection and
 * random-address values read back into the controls, while HM-A300 gets a reduced layout. All four
 * buttons share the Do handler, which branches on the sender and, depending on the model lists,
 * either goes through PrinterGDS or writes raw byte commands. Models in
 * GlobalConst.IsbtnSetBTFunctionRS are reset after saving, and each handler closes the port only
 * if it opened it.
 */
using System;
using System.Windows.Forms;
using BRITETO.Printer;
using BRITETO.Printer.PrinterConfigure;

namespace BRITETO.PrinterSetting
{
    /// <summary>
    /// 蓝牙相关设定
    /// </summary>
    public class FormSetBTFunction : Form
    {
        /// <summary>
        /// 操作的打印机
        /// </summary>
        private BasePrinter printer;
        /// <summary>
        /// 处理GDS类
        /// </summary>
        private PrinterGDS pg;

        private System.ComponentModel.IContainer components;
        private Button btnGetVer;
        private Button btnRestorePara;
        private Button btnIntoUpdate;
        private GroupBox groupBox1;
        private Button btnSetMask;
        private TextBox txtMask;
        private Label label8;
        private GroupBox groupBox8;
        private RadioButton rdbLFE;
        private RadioButton rdbLFD;
        private GroupBox groupBox2;
        private RadioButton radioButton1;
        private RadioButton radioButton2;
        private GroupBox groupBox3;

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="pr">操作的打印机</param>
        public FormSetBTFunction(BasePrinter pr)
        {
            InitializeComponent();
            printer = pr;
            // pg is built on the same printer object, so its reads and writes target the printer
            // whose port Do and the load handler open.
            pg = new PrinterGDS(pr);
        }

        #endregion

        #region 内部方法

        /// <summary>
        /// 执行操作
        /// </summary>
        /// <param name="sender">源对象</param>
        /// <param name="e">事件参数</param>
        private void Do(object sender, EventArgs e)
        {
            // Captured before the try so the finally block closes only a port this call opened; a
            // port the caller already had open stays open, even when a command throws.
            bool wasPortOpen = printer.IsPortOpen;

            try
            {
                if (!wasPortOpen) printer.OpenPort();
                byte[] cmds;
                if (sender == btnGetVer)
                {
                    // Model lists are tested for the name wrapped in commas, so a name that is
                    // only part of a longer entry does not match; for models outside this list the
                    // button sends nothing.
                    if (GlobalConst.IsbtnSetBTFunctionUseGDS.Contains("," + printer.ModelName + ","))
                    {
                        MessageBox.Show("蓝牙程序版本号:" + pg.GetVal(PrinterGDS.PARA_bt_get_version));
                    }
                }
                else if (sender == btnRestorePara)
                {
                    if (GlobalConst.IsbtnSetBTFunctionUseGDS.Contains("," + printer.ModelName + ","))
                    {
                        // Only GDS models get the Bluetooth parameter reset, and the saved notice
                        // shows here only when no printer reset follows, so RS-list models see a
                        // single message.
                        pg.DoActive(PrinterGDS.DO_bt_para_reset);
                        if (!GlobalConst.IsbtnSetBTFunctionRS.Contains("," + printer.ModelName + ","))
                        MessageBox.Show(ResourceMine.SavingSettingOK);
                    }
                    if (GlobalConst.IsbtnSetBTFunctionRS.Contains("," + printer.ModelName + ",") && sender != btnGetVer)
                    {
                        // RS-list models are reset through pg even when they are not GDS models.
                        pg.DoActive(PrinterGDS.DO_reset_printer);
                        MessageBox.Show(ResourceMine.ivheus2f9);
                    }
                }
                else if (sender == btnIntoUpdate)
                {
                    if (GlobalConst.IsbtnSetBTFunctionUseGDS.Contains("," + printer.ModelName + ","))
                    {
                        pg.DoActive(PrinterGDS.DO_bt_enter_ota);
                    }
                    else
                    {
                        // Models outside the GDS list get this fixed three-byte command written
                        // straight to the port instead of the GDS action.
                        cmds = new byte[] { 0x1b, 0x1b, 0x0a };
                        printer.WriteData(cmds, cmds.Length);
                    }
                    MessageBox.Show(ResourceMine.r8u2s94f);
                }
                else if (sender == btnSetMask)
                {
                    // Both options are always sent, on or off, so each click writes the current
                    // state of both radio groups; the raw commands differ only in the last byte,
                    // 0x01 for on and 0x00 for off.
                    if (rdbLFD.Checked)//开启多链接
                    {
                        if (GlobalConst.IsbtnSetBTFunctionUseGDS.Contains("," + printer.ModelName + ","))
                        {
                            pg.SetVal(PrinterGDS.PARA_bt_multiconn, "enable");
                        }
                        else
                        {
                            cmds = new byte[] { 0x12, 0x42, 0x4d, 0x01 };
                            printer.WriteData(cmds, cmds.Length);
                        }
                    }
                    else
                    {
                        if (GlobalConst.IsbtnSetBTFunctionUseGDS.Contains("," + printer.ModelName + ","))
                        {
                            pg.SetVal(PrinterGDS.PARA_bt_multiconn, "disable");
                        }
                        else
                        {
                            cmds = new byte[] { 0x12, 0x42, 0x4d, 0x00 };
                            printer.WriteData(cmds, cmds.Length);
                        }
                    }
                    if (radioButton2.Checked)//开启小程序选项
                    {
                        if (GlobalConst.IsbtnSetBTFunctionUseGDS.Contains("," + printer.ModelName + ","))
                        {
                            pg.SetVal(PrinterGDS.PARA_bt_randomaddr, "enable");
                        }
                        else
                        {
                            cmds = new byte[] { 0x12, 0x42, 0x52, 0x01 };
                            printer.WriteData(cmds, cmds.Length);
                        }
                    }
                    else
                    {
                        if (GlobalConst.IsbtnSetBTFunctionUseGDS.Contains("," + printer.ModelName + ","))
                        {
                            pg.SetVal(PrinterGDS.PARA_bt_randomaddr, "disable");
                        }
                        else
                        {
                            cmds = new byte[] { 0x12, 0x42, 0x52, 0x00 };
                            printer.WriteData(cmds, cmds.Length);
                        }
                    }
                    // The mask goes only to GDS models and only when the box is not blank after
                    // trimming.
                    if (txtMask.Text.Trim() != "")
                    {
                        if (GlobalConst.IsbtnSetBTFunctionUseGDS.Contains("," + printer.ModelName + ","))
                        {
                            pg.SetVal(PrinterGDS.PARA_bt_svcmask, txtMask.Text, false);
                        }
                    }
                    // RS-list models get a printer reset instead of the saved notice, followed by
                    // the success message.
                    if (!GlobalConst.IsbtnSetBTFunctionRS.Contains("," + printer.ModelName + ","))
                        MessageBox.Show(ResourceMine.SavingSettingOK);
                    else
                    {
                        pg.DoActive(PrinterGDS.DO_reset_printer);
                        MessageBox.Show(ResourceMine.SettingsSuccess);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one from OpenPort, is shown by its message and the
                // remaining commands of that click are skipped.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                if (!wasPortOpen && printer.IsPortOpen) printer.ClosePort();
            }
        }

        /// <summary>
        /// 掩码失去焦点
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">事件参数</param>
        private void txtMask_Leave(object sender, EventArgs e)
        {
            // Left-pads the trimmed text with zeros to four characters, e.g. "1F" becomes "001F"
            // and a blank box becomes "0000".
            string value = txtMask.Text.Trim();
            if (value.Length != 4)
            {
                string strZero = "0000";
                txtMask.Text = strZero.Substring(0, 4 - value.Length) + value;
            }
        }

        #endregion

        /// <summary>
        /// 加载
        /// </summary>
        private void FormSetBTFunction_Load(object sender, EventArgs e)
        {
            // HM-A300 hides the version and restore buttons and the mask box, shrinks the form to
            // 239 pixels high and reads nothing back.
            if (printer.ModelName == "HM-A300")
            {
                btnGetVer.Visible = false;
                btnRestorePara.Visible = false;
                groupBox1.Visible = false;
                Height = 210 + 29;
            }
            else
            {
                // Other models outside the GDS list keep the designer defaults, with rdbLFD and
                // radioButton2 checked.
                if (GlobalConst.IsbtnSetBTFunctionUseGDS.Contains("," + printer.ModelName + ","))
                {
                    // As in Do, the port is opened for the reads and closed again if it was opened
                    // here, and a failure is shown as a message.
                    bool wasPortOpen = printer.IsPortOpen;
                    try
                    {
                        if (!wasPortOpen) printer.OpenPort();
                        string value = pg.GetVal(PrinterGDS.PARA_bt_svcmask);
                        // Any reply other than "enable" for the two options checks the off button.
                        txtMask.Text = value.ToUpper();
                        value = pg.GetVal(PrinterGDS.PARA_bt_multiconn);
                        if (value == "enable")
                        {
                            rdbLFD.Checked = true;
                        }
                        else
                        {
                            rdbLFE.Checked = true;
                        }
                        value = pg.GetVal(PrinterGDS.PARA_bt_randomaddr);
                        if (value == "enable")
                        {
                            radioButton2.Checked = true;
                        }
                        else
                        {
                            radioButton1.Checked = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                    finally
                    {
                        if (!wasPortOpen && printer.IsPortOpen) printer.ClosePort();
                    }
                }
            }
        }

        #region 得到资源方式

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// All four buttons send Click to Do, which tells them apart by sender; txtMask is limited
        /// to four characters and pads itself on Leave.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnGetVer = new System.Windows.Forms.Button();
            this.btnRestorePara = new System.Windows.Forms.Button();
            this.btnIntoUpdate = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.btnSetMask = new System.Windows.Forms.Button();
            this.txtMask = new System.Windows.Forms.TextBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.rdbLFE = new System.Windows.Forms.RadioButton();
            this.rdbLFD = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnGetVer
            // 
            this.btnGetVer.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnGetVer.Location = new System.Drawing.Point(9, 280);
            this.btnGetVer.Name = "btnGetVer";
            this.btnGetVer.Size = new System.Drawing.Size(171, 30);
            this.btnGetVer.TabIndex = 148;
            this.btnGetVer.Text = "获取蓝牙程序版本号";
            this.btnGetVer.UseVisualStyleBackColor = true;
            this.btnGetVer.Click += new System.EventHandler(this.Do);
            // 
            // btnRestorePara
            // 
            this.btnRestorePara.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnRestorePara.Location = new System.Drawing.Point(9, 316);
            this.btnRestorePara.Name = "btnRestorePara";
            this.btnRestorePara.Size = new System.Drawing.Size(172, 30);
            this.btnRestorePara.TabIndex = 147;
            this.btnRestorePara.Text = "蓝牙参数还原";
            this.btnRestorePara.UseVisualStyleBackColor = true;
            this.btnRestorePara.Click += new System.EventHandler(this.Do);
            // 
            // btnIntoUpdate
            // 
            this.btnIntoUpdate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnIntoUpdate.Location = new System.Drawing.Point(9, 244);
            this.btnIntoUpdate.Name = "btnIntoUpdate";
            this.btnIntoUpdate.Size = new System.Drawing.Size(172, 30);
            this.btnIntoUpdate.TabIndex = 149;
            this.btnIntoUpdate.Text = "进入程序升级模式";
            this.btnIntoUpdate.UseVisualStyleBackColor = true;
            this.btnIntoUpdate.Click += new System.EventHandler(this.Do);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.txtMask);
            this.groupBox1.Location = new System.Drawing.Point(10, 133);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(150, 52);
            this.groupBox1.TabIndex = 150;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "蓝牙服务掩码";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label8.Location = new System.Drawing.Point(8, 23);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(41, 12);
            this.label8.TabIndex = 151;
            this.label8.Text = "掩码：";
            // 
            // btnSetMask
            // 
            this.btnSetMask.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnSetMask.Location = new System.Drawing.Point(32, 191);
            this.btnSetMask.Name = "btnSetMask";
            this.btnSetMask.Size = new System.Drawing.Size(104, 27);
            this.btnSetMask.TabIndex = 150;
            this.btnSetMask.Text = "设置";
            this.btnSetMask.UseVisualStyleBackColor = true;
            this.btnSetMask.Click += new System.EventHandler(this.Do);
            // 
            // txtMask
            // 
            this.txtMask.Location = new System.Drawing.Point(49, 20);
            this.txtMask.MaxLength = 4;
            this.txtMask.Name = "txtMask";
            this.txtMask.Size = new System.Drawing.Size(92, 21);
            this.txtMask.TabIndex = 33;
            this.txtMask.Leave += new System.EventHandler(this.txtMask_Leave);
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.rdbLFE);
            this.groupBox8.Controls.Add(this.rdbLFD);
            this.groupBox8.Location = new System.Drawing.Point(10, 20);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(150, 50);
            this.groupBox8.TabIndex = 151;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "多链接功能";
            // 
            // rdbLFE
            // 
            this.rdbLFE.AutoSize = true;
            this.rdbLFE.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rdbLFE.Location = new System.Drawing.Point(94, 21);
            this.rdbLFE.Name = "rdbLFE";
            this.rdbLFE.Size = new System.Drawing.Size(47, 16);
            this.rdbLFE.TabIndex = 1;
            this.rdbLFE.TabStop = true;
            this.rdbLFE.Text = "关闭";
            this.rdbLFE.UseVisualStyleBackColor = true;
            // 
            // rdbLFD
            // 
            this.rdbLFD.AutoSize = true;
            this.rdbLFD.Checked = true;
            this.rdbLFD.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rdbLFD.Location = new System.Drawing.Point(9, 21);
            this.rdbLFD.Name = "rdbLFD";
            this.rdbLFD.Size = new System.Drawing.Size(47, 16);
            this.rdbLFD.TabIndex = 0;
            this.rdbLFD.TabStop = true;
            this.rdbLFD.Text = "开启";
            this.rdbLFD.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.radioButton1);
            this.groupBox2.Controls.Add(this.radioButton2);
            this.groupBox2.Location = new System.Drawing.Point(10, 77);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(150, 50);
            this.groupBox2.TabIndex = 152;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "小程序功能";
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.radioButton1.Location = new System.Drawing.Point(94, 21);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(47, 16);
            this.radioButton1.TabIndex = 1;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "关闭";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Checked = true;
            this.radioButton2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.radioButton2.Location = new System.Drawing.Point(9, 21);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(47, 16);
            this.radioButton2.TabIndex = 0;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = "开启";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.groupBox8);
            this.groupBox3.Controls.Add(this.btnSetMask);
            this.groupBox3.Controls.Add(this.groupBox2);
            this.groupBox3.Controls.Add(this.groupBox1);
            this.groupBox3.Location = new System.Drawing.Point(9, 9);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(172, 226);
            this.groupBox3.TabIndex = 153;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "参数设置";
            // 
            // FormSetBTFunction
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(189, 353);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.btnIntoUpdate);
            this.Controls.Add(this.btnGetVer);
            this.Controls.Add(this.btnRestorePara);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSetBTFunction";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "蓝牙功能设置";
            this.Load += new System.EventHandler(this.FormSetBTFunction_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
