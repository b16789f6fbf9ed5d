/*
 * Edits a printer's black-mark settings through a dialog that reads them from the device as a
 * ten-byte reply and writes back only the ones that changed. SetPrinter must run before the form
 * loads, because Load uses the printer and its model name to decide support, the
 * millimetre-per-dot scale, which offset limits apply and which controls show. Do serves both the
 * Read and Write buttons: Read fills the controls from bArrRead, and Write compares the controls
 * with that same buffer to build one joined command. Offsets are shown in millimetres but
 * exchanged with the printer in dots.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using BRITETO.Printer;

namespace JalnoTra
{
    public partial class FormBlackMarkSetting : Form
    {
        private BasePrinter printer;
        /// <summary>
        /// Holds the last reply from Read: bytes 0 to 3 are the use, sensor, auto-locate and
        /// auto-cut codes, bytes 4, 5 and 6 the print offset sign and low and high dot bytes, and
        /// bytes 7, 8 and 9 the same for the cutter offset. Write compares the controls with this
        /// buffer, so it sends whatever differs from the last read.
        /// </summary>
        private byte[] bArrRead = new byte[10];
        private static bool thisOpened = false;
        private bool isFactory = false;
        private bool isDealer = false;
        private bool isTechnical = false;
        //客户权限
        private bool isCustomer = true;
        /// <summary>
        /// Model name wrapped in commas before every Contains check against the GlobalConst series
        /// lists.
        /// </summary>
        private string PrinterName = "";
        /// <summary>
        /// Lowest offsets in millimetres that CheckValue lets stand; set by BlackMarkPositinChanged
        /// for the model and sensor position, and 0 until it has matched a model.
        /// </summary>
        private int MinPSP = 0;
        private int MinCSP = 0;
        /// <summary>
        /// Millimetres per printer dot, set in Load to 0.176 for PPD3 models and 0.125 otherwise.
        /// Read multiplies dot counts by it and Write divides millimetres by it.
        /// </summary>
        private double mmPerDot = 0;

        /// <summary>
        /// Lets only digits, '-' and backspace (code 8) reach the box; any other key is swallowed
        /// by setting Handled.
        /// </summary>
        private void CheckImportNumber(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar < 48) | (e.KeyChar > 57))
            {
                if (e.KeyChar != '-' && e.KeyChar != 8)
                {
                    e.Handled = true;
                }
            }
        }
        public FormBlackMarkSetting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must be called before the form is shown, since Load and every later handler dereference
        /// printer and use PrinterName.
        /// </summary>
        public void SetPrinter(BasePrinter print)
        {
            printer = print;
            PrinterName = "," + printer.ModelName + ",";
        }

        /// <summary>
        /// Write-only; Load shows the sensor-position group only when this was set to true.
        /// </summary>
        public bool IsFactory
        {
            set { isFactory = value; }
        }

        #region//自定义事件
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Tells the Read and Write buttons apart by sender. The port is opened if it was closed
        /// and is left open afterwards. Any exception, for example int.Parse on an empty offset
        /// box, ends the action with the exception message shown.
        /// </summary>
        private void Do(object sender, EventArgs e)
        {
            try
            {
                if (!printer.IsPortOpen)
                {
                    printer.OpenPort();
                    thisOpened = true;
                }
                if (sender == btnRead)
                {
                    // The reply is read after a 100 ms pause and must be exactly 10 bytes; any
                    // other count stops the read before a control is changed.
                    byte[] bytGetBMSSetting = new byte[] { 0x12, 0xB9, 0xA4, 0xB3, 0xCC, 0xC3, 0xFC, 0xC1, 0xEE, 0xF4, 0x01, 0x52 };
                    printer.WriteData(bytGetBMSSetting, bytGetBMSSetting.Length);
                    System.Threading.Thread.Sleep(100);
                    int n = printer.ReadData(ref bArrRead);
                    if (n != 10)
                    {
                        MessageBox.Show(MyResources.ReciveDataError);
                        return;
                    }
                    // Setting Checked below raises CheckedChanged only when the value changes, so
                    // this call applies the enabled state and PPD3 limits in every case.
                    chkUseBlackMark_CheckedChanged(chkUseBlackMark, e);
                    //BMS使用设置
                    chkUseBlackMark.Checked = bArrRead[0] == 0 ? false : true;
                    //传感器位置设置
                    rdoLeft.Checked = bArrRead[1] == 0 ? true : false;
                    // Codes 0, 1 and 2 check rdoLeft, rdoCenter and rdoLeftB; any other code
                    // leaves all three unchecked.
                    rdoCenter.Checked = bArrRead[1] == 1 ? true : false;
                    rdoLeftB.Checked = bArrRead[1] == 2 ? true : false;
                    //自动定位
                    chkBlackMarkAutoLocate.Checked = bArrRead[2] == 0 ? false : true;
                    //自动切纸
                    chkAutoCutPaper.Checked = bArrRead[3] == 0 ? false : true;
                    //打印起点
                    txtPrintStartPosition.Text = Math.Round((bArrRead[5] + bArrRead[6] * 256) * mmPerDot).ToString();
                    // Byte 4 equal to 1 marks a negative print offset, and bytes 5 and 6 are the
                    // dot count, low byte first. For example 80 and 0 at 0.125 mm per dot give 10,
                    // shown as -10 when byte 4 is 1.
                    if (bArrRead[4] == 1)
                    {
                        txtPrintStartPosition.Text = "-" + txtPrintStartPosition.Text;
                    }
                    //切刀起点
                    txtCutterStartPosition.Text = Math.Round((bArrRead[8] + bArrRead[9] * 256) * mmPerDot).ToString();
                    if (bArrRead[7] == 1)
                    {
                        txtCutterStartPosition.Text = "-" + txtCutterStartPosition.Text;
                    }
                    // PPD3 models report the mark length in a separate two-byte reply, low byte
                    // first, scaled by mmPerDot in the same way.
                    if (GlobalConst.PPD3_Serial.Contains(PrinterName))
                    {
                        byte[] markLengthReply = new byte[2];
                        byte[] bytGetBMSMarkLength = new byte[] { 0x12, 0xB9, 0xA4, 0xB3, 0xCC, 0xC3, 0xFC, 0xC1, 0xEE, 0xF4, 0x01, 0x42, 0x52 };
                        printer.WriteData(bytGetBMSMarkLength, bytGetBMSMarkLength.Length);
                        System.Threading.Thread.Sleep(100);
                        n = printer.ReadData(ref markLengthReply);
                        if (n != 2)
                        {
                            MessageBox.Show(MyResources.ReciveDataError);
                            return;
                        }
                        txtMarkLength.Text = Math.Round((markLengthReply[0] + markLengthReply[1] * 256) * mmPerDot).ToString();
                    }
                    // Refreshes the offset limits and hint labels for the sensor position just
                    // read, since rdoLeft's own CheckedChanged fires only when its state changes.
                    BlackMarkPositinChanged(sender, e);
                }
                else if (sender == btnWrite)
                {
                    // temCom gathers the command of every changed setting; it stays null when
                    // nothing differs from bArrRead, and that decides which message is shown at
                    // the end.
                    byte[] temCom = null;
                    byte[] temCom2 = null;
                    // Set only when an offset changes; reAdjustCom is then appended after every
                    // other command.
                    bool reAdjust = false;
                    byte[] reAdjustCom = new byte[] { 0x1D, 0x28, 0x4D, 0x02, 0x00, 0x01, 0x01 };
                    //BMS使用设置
                    if (bArrRead[0] != (chkUseBlackMark.Checked ? 1 : 0))
                    {
                        // Byte 12 carries the checkbox state as 1 or 0, the same coding used for
                        // byte 0 of the read reply.
                        temCom2 = new byte[] { 0x12, 0xB9, 0xA4, 0xB3, 0xCC, 0xC3, 0xFC, 0xC1, 0xEE, 0xF4, 0x01, 0x4F, 0x00 };
                        temCom2[12] = (byte)(chkUseBlackMark.Checked ? 1 : 0);
                        temCom = printer.UnionArray(temCom2, null);

                    }
                    //传感器位置设置
                    if (bArrRead[1] != (rdoLeft.Checked ? 0 : (rdoCenter.Checked ? 1 : 2)))
                    {
                        // Byte 11 selects the sensor position: it keeps its initial value for
                        // rdoLeft and is replaced for rdoCenter or rdoLeftB.
                        temCom2 = new byte[] { 0x12, 0xB9, 0xA4, 0xB3, 0xCC, 0xC3, 0xFC, 0xC1, 0xEE, 0xF4, 0x01, 0x4C };
                        if (rdoCenter.Checked)
                            temCom2[11] = 0x4D;
                        else if (rdoLeftB.Checked)
                            temCom2[11] = 0x4E;
                        temCom = printer.UnionArray(temCom2, temCom);
                    }
                    //自动定位
                    if (bArrRead[2] != (chkBlackMarkAutoLocate.Checked ? 1 : 0))
                    {
                        temCom2 = new byte[] { 0x12, 0xB9, 0xA4, 0xB3, 0xCC, 0xC3, 0xFC, 0xC1, 0xEE, 0xF4, 0x01, 0x46, 0x00 };
                        temCom2[12] = (byte)(chkBlackMarkAutoLocate.Checked ? 1 : 0);
                        temCom = printer.UnionArray(temCom2, temCom);
                    }
                    //自动切纸
                    if (bArrRead[3] != (chkAutoCutPaper.Checked ? 1 : 0))
                    {
                        temCom2 = new byte[] { 0x12, 0xB9, 0xA4, 0xB3, 0xCC, 0xC3, 0xFC, 0xC1, 0xEE, 0xF4, 0x01, 0x43, 0x00 };
                        temCom2[12] = (byte)(chkAutoCutPaper.Checked ? 1 : 0);
                        temCom = printer.UnionArray(temCom2, temCom);
                    }
                    //打印起点
                    // The magnitude is compared in whole millimetres, as Read rounded it for the box,
                    // so an offset left as read is not sent again.
                    if ((bArrRead[4] != (int.Parse(txtPrintStartPosition.Text) < 0 ? 1 : 0)) ||
                        ((Math.Round((bArrRead[5] + bArrRead[6] * 256) * mmPerDot) != Math.Abs(int.Parse(txtPrintStartPosition.Text)))))
                    {
                        int value = int.Parse(txtPrintStartPosition.Text);
                        // Byte 5 is 1 here for the print offset and 2 in the cutter command below;
                        // byte 6 is the sign and bytes 7 and 8 the dot count, low byte first. For
                        // example -6 mm at 0.125 mm per dot gives sign 1 and 48 dots, sent as 48
                        // and 0.
                        temCom2 = new byte[] { 0x1d, 0x28, 0x46, 0x04, 0x00, 0x01, 0x00, 0x00, 0x00 };
                        temCom2[6] = (byte)(value > 0 ? 0 : 1);
                        // Turns millimetres back into dots; the two bytes below hold at most 65535
                        // dots.
                        value = (int)Math.Round(Math.Abs(value) / mmPerDot);
                        temCom2[7] = (byte)(value % 256);
                        temCom2[8] = (byte)(value / 256);
                        temCom = printer.UnionArray(temCom, temCom2);
                        reAdjust = true;
                    }
                    //切刀起点
                    if ((bArrRead[7] != (int.Parse(txtCutterStartPosition.Text) < 0 ? 1 : 0)) || 
                        ((Math.Round((bArrRead[8] + bArrRead[9] * 256) * mmPerDot) != Math.Abs(int.Parse(txtCutterStartPosition.Text)))))
                    {
                        int value = int.Parse(txtCutterStartPosition.Text);
                        // Same layout as the print offset command, with byte 5 set to 2.
                        temCom2 = new byte[] { 0x1d, 0x28, 0x46, 0x04, 0x00, 0x02, 0x00, 0x00, 0x00 };
                        temCom2[6] = (byte)(value > 0 ? 0 : 1);
                        value = (int)Math.Round(Math.Abs(value) / mmPerDot);
                        temCom2[7] = (byte)(value % 256);
                        temCom2[8] = (byte)(value / 256);
                        temCom = printer.UnionArray(temCom, temCom2);
                        reAdjust = true;
                    }
                    // For PPD3 models the mark length is added on every Write, even when
                    // unchanged, so temCom is never null for them.
                    if (GlobalConst.PPD3_Serial.Contains(PrinterName))
                    {
                        temCom2 = new byte[] { 0x12, 0xB9, 0xA4, 0xB3, 0xCC, 0xC3, 0xFC, 0xC1, 0xEE, 0xF4, 0x01, 0x42, 0x57, 0x00, 0x00 };
                        // For example 10 mm at 0.176 mm per dot is 56.8, rounded to 57 dots and
                        // sent as 57 and 0.
                        int markLengthDots = (int)Math.Round(int.Parse(txtMarkLength.Text) / mmPerDot);
                        temCom2[13] = (byte)(markLengthDots % 256);
                        temCom2[14] = (byte)(markLengthDots / 256);
                        temCom = printer.UnionArray(temCom, temCom2);
                    }
                    //保存设置
                    if (temCom != null)
                    {
                        if (reAdjust)
                        {
                            temCom = printer.UnionArray(temCom, reAdjustCom);
                        }
                        // All queued changes go out in one write; no reply is read to confirm
                        // them.
                        printer.WriteData(temCom,temCom.Length);
                        MessageBox.Show(MyResources.SavingSettingOK);
                    }
                    else
                        MessageBox.Show(MyResources.SettingNoModify);

            }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Sets the minimum print and cutter offsets and their hint labels by model series; only
        /// the TP803 and TP806 limits depend on whether rdoLeft is checked. A model in none of
        /// these lists keeps the previous minimums.
        /// </summary>
        private void BlackMarkPositinChanged(object sender, EventArgs e)
        {
            if (GlobalConst.TP803_Serial.Contains(PrinterName) || GlobalConst.TP806_Serial.Contains(PrinterName))
            {
                if (rdoLeft.Checked)
                {
                    lblPSP.Text = "(>=-6mm)";
                    lblCSP.Text = "(>=-20mm)";
                    MinPSP = -6;
                    MinCSP = -20;
                }
                else
                {
                    lblPSP.Text = "(>=-15mm)";
                    lblCSP.Text = "(>=-30mm)";
                    MinPSP = -15;
                    MinCSP = -30;
                }
            }
            else if (GlobalConst.TP805_Serial.Contains(PrinterName))
            {
                lblPSP.Text = "(>=-14mm)";
                lblCSP.Text = "(>=-25mm)";
                MinPSP = -14;
                MinCSP = -25;
            }
            else if (GlobalConst.PPD_Serial.Contains(PrinterName))
            {
                lblPSP.Text = "(>=-25mm)";
                lblCSP.Text = "(>=-50mm)";
                MinPSP = -25;
                MinCSP = -50;
            }
        }

        /// <summary>
        /// Clamps text below the minimum, whatever its sign. A lone '-' while typing is left as it is.
        /// </summary>
        private void CheckValue(object sender, EventArgs e)
        {
            // Runs on every TextChanged; when it replaces the text, the new value raises
            // TextChanged again and then passes the check.
            if (sender == txtPrintStartPosition)
            {
                if (txtPrintStartPosition.Text.Trim().Length > 0 && txtPrintStartPosition.Text.Trim() != "-" && int.Parse(txtPrintStartPosition.Text.Trim()) < MinPSP)
                {
                    txtPrintStartPosition.Text = MinPSP.ToString();
                }
            }
            else
            {
                if (sender == txtCutterStartPosition)
                {
                    if (txtCutterStartPosition.Text.Trim().Length > 0 && txtCutterStartPosition.Text.Trim() != "-" && int.Parse(txtCutterStartPosition.Text.Trim()) < MinCSP)
                    {
                        txtCutterStartPosition.Text = MinCSP.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Shows the sensor group only when IsFactory was set, then tests bit 0x10 of the first
        /// hardware-info byte; without that bit the form closes with an unsupported message and
        /// reads nothing.
        /// </summary>
        private void FormBlackMarkSetting_Load(object sender, EventArgs e)
        {
            gpbSensorPosition.Visible = isFactory;
            byte[] HardInfo = printer.GetPrinterHardwareInfo(Command.GET_HARDWARE_SETTING);
            if ((HardInfo[0] & 0x10) > 0)
            {
                // This first read runs while mmPerDot is still 0, so offsets show 0. The read after
                // mmPerDot is set supplies the real values.
                Do(btnRead, e);
            }
            else
            {
                Close();
                MessageBox.Show(MyResources.UnsupportedBlackMark);
                return;
            }

            // mmPerDot and the PPD3 controls must be set before this second read so that its
            // offsets are scaled correctly.
            mmPerDot = GlobalConst.PPD3_Serial.Contains(PrinterName) ? 0.176 : 0.125;
            SetPPD3Ctl();
            Do(btnRead, e);
        }

        /// <summary>
        /// Mark-length controls show only for PPD3 models, and rdoLeftB only when
        /// CheckVersionESC(140) returns 1 and the model is in NewBlackMarkSetting.
        /// </summary>
        private void SetPPD3Ctl() {
            bool isPPD3 = GlobalConst.PPD3_Serial.Contains(PrinterName);
            txtMarkLength.Visible = isPPD3;
            label1.Visible = isPPD3;
            lblMarkLength.Visible = isPPD3;
            // PPD3 models cannot change the sensor position or auto-cut; on other models the
            // enabled state that SetControlsEnabled just set stays.
            gpbSensorPosition.Enabled &= !isPPD3;
            chkAutoCutPaper.Enabled &= !isPPD3;
            rdoLeftB.Visible = (printer.CheckVersionESC(140) == 1 && GlobalConst.NewBlackMarkSetting.Contains(PrinterName));
        }

        /// <summary>
        /// Enables or disables the editing controls as a group from the use-black-mark checkbox,
        /// then calls SetPPD3Ctl again, because it has just set gpbSensorPosition and
        /// chkAutoCutPaper from blnEnabled.
        /// </summary>
        private void SetControlsEnabled(bool blnEnabled)
        {
            txtPrintStartPosition.Enabled = blnEnabled;
            txtCutterStartPosition.Enabled = blnEnabled;
            chkBlackMarkAutoLocate.Enabled = blnEnabled;
            chkAutoCutPaper.Enabled = blnEnabled;
            gpbSensorPosition.Enabled = blnEnabled;
            label2.Enabled = blnEnabled;
            label20.Enabled = blnEnabled;
            lblCSP.Enabled = blnEnabled;
            lblPSP.Enabled = blnEnabled;
            txtMarkLength.Enabled = blnEnabled;
            SetPPD3Ctl();
        }

        private void chkUseBlackMark_CheckedChanged(object sender, EventArgs e)
        {
            SetControlsEnabled(chkUseBlackMark.Checked);
        }

        #endregion
    }
}
