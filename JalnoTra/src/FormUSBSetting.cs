/*
 * Reads and changes which of two USB interface modes, shown as rdoVS and rdoUSB, the printer uses.
 * SetPrinter must run first: it decides whether the model takes key commands, and both Load and
 * the Setting button then use either one Command_Key parameter or a raw command sequence. Each
 * action opens the port only if it was closed and closes it again in finally, so a port the caller
 * opened stays open. Failures show a message instead of propagating.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using BRITETO.Printer;

namespace JalnoTra
{
    public partial class FormUSBSetting : Form
    {
        private BasePrinter printer;
        //22730以上机型
        private bool keyCmdSupport = false;
        //22730以上机型
        private Command_Key cpKeyCmd;

        public FormUSBSetting()
        {
            InitializeComponent();
        }

        public void SetPrinter(BasePrinter print)
        {
            printer = print;
            cpKeyCmd = new Command_Key(print);

            // Model name wrapped in commas for the KeyCMD lookup, in the same way as the other
            // model list checks.
            keyCmdSupport = GlobalConst.KeyCMD.Contains("," + printer.ModelName + ",");
        }

        #region//自定义事件


        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// USB设备设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSetting_Click(object sender, EventArgs e)
        {
            //查询打印机是否是开启状态
            bool blnIsOpen = printer.IsPortOpen;
            try
            {
                if (!blnIsOpen)
                {
                    printer.OpenPort();
                }

                if (keyCmdSupport)
                {
                    // Parameter value 1 selects rdoVS and 0 rdoUSB; Load reads the same parameter
                    // back.
                    cpKeyCmd.SetVal(1, Command_Key.PARA_usb_interface_select, (byte)(rdoVS.Checked ? 1 : 0));
                }
                else
                {
                    //此段命令会使打印机复位

                    byte[] reply = new byte[1];
                    // One ten-byte buffer is reused for all three commands, so each write sends
                    // only its own length (8, 9 and 9 bytes).
                    byte[] command = new byte[10];

                    //查询代码页,如果不执行此条命令，直接执行选择语言，会导致该项设置无效
                    command[0] = 0x1D;
                    command[1] = 0x28;
                    command[2] = 0x45;
                    command[3] = 0x03;
                    command[4] = 0x00;
                    command[5] = 0x01;
                    command[6] = 0x49;
                    command[7] = 0x4E;
                    printer.WriteData(command, 8);

                    //给打印机一点时间进行响应
                    System.Threading.Thread.Sleep(10);

                    //V5p系列返回值为3BYTE,其余机型返回1BYTE
                    if (GlobalConst.IsUSBSetRead372000.Contains("," + printer.ModelName + ","))
                    {
                        // These models must answer with exactly three bytes starting with 0x37,
                        // and the others with at least one byte equal to 0x31; any other reply
                        // stops before the mode is written.
                        reply = new byte[3];
                        int Length = printer.ReadData(ref reply);
                        if (Length != 3 || reply[0] != 0x37)
                        {
                            MessageBox.Show(MyResources.CodePageFailure);
                            return;
                        }
                    }
                    else
                    {
                        int Length = printer.ReadData(ref reply);
                        if (Length == 0 || reply[0] != 0x31)
                        {
                            MessageBox.Show(MyResources.CodePageFailure);
                            return;
                        }
                    }

                    //选择语言
                    command[0] = 0x1D;
                    command[1] = 0x28;
                    command[2] = 0x45;
                    command[3] = 0x03;
                    command[4] = 0x00;
                    command[5] = 0x0F;
                    command[6] = 0x02;
                    // 0x30 for rdoVS and 0x31 for rdoUSB, the same bytes that Load checks in the
                    // reply.
                    command[7] = (byte)(rdoVS.Checked ? 0x30 : 0x31);
                    command[8] = 0x00;
                    printer.WriteData(command, 9);

                    //执行命令使修改生效
                    command[0] = 0x1D;
                    command[1] = 0x28;
                    command[2] = 0x45;
                    command[3] = 0x04;
                    command[4] = 0x00;
                    command[5] = 0x02;
                    command[6] = 0x4F;
                    command[7] = 0x55;
                    command[8] = 0x54;
                    printer.WriteData(command, 9);
                }
                // Shown after the key-command call or the last raw write; neither path reads a
                // confirmation.
                MessageBox.Show(MyResources.SavingSettingOK);
            }
            catch (Exception)
            {
                MessageBox.Show(MyResources.CodePageFailure);
            }
            finally
            {
                // Closes the port only when this method opened it.
                if (blnIsOpen == false && printer.IsPortOpen)
                {
                    printer.ClosePort();
                }
            }
        }

        /// <summary>
        /// Checks the radio that matches the printer's current mode when the form opens; on the raw
        /// path an empty reply closes the form with an error message.
        /// </summary>
        private void FormUSBSetting_Load(object sender, EventArgs e)
        {
            //查询打印机是否是开启状态
            bool blnIsOpen = printer.IsPortOpen;
            try
            {
                if (!printer.IsPortOpen)
                {
                    printer.OpenPort();
                }

                if (keyCmdSupport)
                {
                    //16 0 2 : USB接口设置  程序控制程度：III
                    byte val = 0;
                    cpKeyCmd.GetVal(1, Command_Key.PARA_usb_interface_select, ref val);
                    // Any value other than 1 checks rdoUSB.
                    if (val == 1)
                    {
                        rdoVS.Checked = true;
                    }
                    else
                    {
                        rdoUSB.Checked = true;
                    }
                }
                else
                {
                    //读取语言
                    byte[] reply = new byte[6];
                    byte[] command = new byte[10];
                    command[0] = 0x1D;
                    command[1] = 0x28;
                    command[2] = 0x45;
                    command[3] = 0x02;
                    command[4] = 0x00;
                    command[5] = 0x10;
                    command[6] = 0x02;

                    printer.WriteData(command, 7);

                    //给打印机一点时间进行响应
                    System.Threading.Thread.Sleep(50);

                    // The mode byte sits at index 4 of the reply. Only a nonzero length is
                    // checked, and if byte 4 is neither 0x30 nor 0x31 both radios end unchecked.
                    int Length = printer.ReadData(ref reply, 0, reply.Length, 3);
                    if (Length > 0)
                    {
                        rdoVS.Checked = (reply[4] == 0x30);
                        rdoUSB.Checked = (reply[4] == 0x31);
                    }
                    else
                    {
                        Close();
                        MessageBox.Show(MyResources.USBSettingError, MyResources.InforMes);
                    }
                }
            }
            catch (Exception)
            {
                // Any exception here shows the same code-page failure text as btnSetting_Click.
                MessageBox.Show(MyResources.CodePageFailure);
            }
            finally
            {
                if (blnIsOpen == false && printer.IsPortOpen)
                {
                    printer.ClosePort();
                }
            }
        }
        #endregion
    }
}
