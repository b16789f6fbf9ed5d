/*
 * Offers four buttons that set the printer's print direction by writing one six-byte command. All
 * four share the Set handler, which picks two flag bytes by sender and opens the port only when it
 * is closed.
 */
using System;
using System.Windows.Forms;
using BRITETO.Printer;
using BRITETO.Printer.PrinterConfigure;

namespace BRITETO.PrinterSetting
{
    /// <summary>
    /// 打印方向设置
    /// </summary>
    public class FormSetPrintDirection : Form
    {
        #region 成员变量

        private System.ComponentModel.IContainer components;
        private Button btnRotate0;
        private Button btnRotate90;
        private Button btnRotate180;
        private Button btnRotate270;
        private BasePrinter printer;

        #endregion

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
        /// Text, size and position of the form and buttons come from the form's resource file;
        /// every button's Click goes to Set.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSetPrintDirection));
            this.btnRotate0 = new System.Windows.Forms.Button();
            this.btnRotate90 = new System.Windows.Forms.Button();
            this.btnRotate180 = new System.Windows.Forms.Button();
            this.btnRotate270 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnRotate0
            // 
            resources.ApplyResources(this.btnRotate0, "btnRotate0");
            this.btnRotate0.Name = "btnRotate0";
            this.btnRotate0.UseVisualStyleBackColor = true;
            this.btnRotate0.Click += new System.EventHandler(this.Set);
            // 
            // btnRotate90
            // 
            resources.ApplyResources(this.btnRotate90, "btnRotate90");
            this.btnRotate90.Name = "btnRotate90";
            this.btnRotate90.UseVisualStyleBackColor = true;
            this.btnRotate90.Click += new System.EventHandler(this.Set);
            // 
            // btnRotate180
            // 
            resources.ApplyResources(this.btnRotate180, "btnRotate180");
            this.btnRotate180.Name = "btnRotate180";
            this.btnRotate180.UseVisualStyleBackColor = true;
            this.btnRotate180.Click += new System.EventHandler(this.Set);
            // 
            // btnRotate270
            // 
            resources.ApplyResources(this.btnRotate270, "btnRotate270");
            this.btnRotate270.Name = "btnRotate270";
            this.btnRotate270.UseVisualStyleBackColor = true;
            this.btnRotate270.Click += new System.EventHandler(this.Set);
            // 
            // FormSetPrintDirection
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnRotate270);
            this.Controls.Add(this.btnRotate180);
            this.Controls.Add(this.btnRotate90);
            this.Controls.Add(this.btnRotate0);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSetPrintDirection";
            this.ShowIcon = false;
            this.ResumeLayout(false);
        }

        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="pt">设备接口</param>
        public FormSetPrintDirection(BasePrinter pt)
        {
            InitializeComponent();
            printer = pt;
        }

        #endregion

        #region 内部方法

        /// <summary>
        /// 设置
        /// </summary>
        private void Set(object sender, EventArgs e)
        {
            // Remembered so the finally block closes the port only if this call opened it.
            bool wasPortOpen = printer.IsPortOpen;
            try
            {
                if (!printer.IsPortOpen) printer.OpenPort();
                // Only bytes 2 and 5 change: 0 degrees leaves both at 0x00, 90 sets byte 5, 180
                // sets byte 2, and 270 sets both to 0x01.
                byte[] cmdBytes = new byte[] { 0x1b, 0x7b, 0x00, 0x1b, 0x56, 0x00 };
                if (sender == btnRotate0)
                {

                }
                else if (sender == btnRotate90)
                {
                    cmdBytes[5] = 0x01;
                }
                else if (sender == btnRotate180)
                {
                    cmdBytes[2] = 0x01;
                }
                else
                {
                    // Any other sender, in practice btnRotate270, sets both flags.
                    cmdBytes[2] = 0x01;
                    cmdBytes[5] = 0x01;
                }
                printer.WriteData(cmdBytes, cmdBytes.Length);
                MessageBox.Show(ResourceMine.SettingsSuccess);
            }
            catch (Exception)
            {
                // The exception detail is dropped and only a generic failure message is shown.
                MessageBox.Show(ResourceMine.SettingsFailure);
            }
            finally
            {
                if (!wasPortOpen && printer.IsPortOpen) printer.ClosePort();
            }
        }

        #endregion
    }
}
