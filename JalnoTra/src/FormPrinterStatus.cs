/*
 * A dialog that asks a printer for its status and lists the answers in a text box. SetPrinter must
 * be called before the form is shown, because Load runs a refresh that uses the printer at once. A
 * refresh clears the text and opens the port if needed. Models in the MPT_III_Status list get a
 * one-byte query. Otherwise WhichProtocol picks the ESC, STAR or TSC query. Each query writes a
 * command, reads the reply bytes and tests bits against the comBine masks, adding one resource
 * string per set flag. thisOpened records whether the form opened the port, and only then does the
 * form close it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JalnoTra
{
    public class FormPrinterStatus : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnFreshPrinterStatus;
        private System.Windows.Forms.TextBox txtBoxPrinterStatus;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.GroupBox groupBoxPrinterStatus;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPrinterStatus));
            this.btnFreshPrinterStatus = new System.Windows.Forms.Button();
            this.txtBoxPrinterStatus = new System.Windows.Forms.TextBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.groupBoxPrinterStatus = new System.Windows.Forms.GroupBox();
            this.groupBoxPrinterStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnFreshPrinterStatus
            // 
            resources.ApplyResources(this.btnFreshPrinterStatus, "btnFreshPrinterStatus");
            this.btnFreshPrinterStatus.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.btnFreshPrinterStatus.Name = "btnFreshPrinterStatus";
            this.btnFreshPrinterStatus.UseVisualStyleBackColor = true;
            this.btnFreshPrinterStatus.Click += new System.EventHandler(this.btnFreshPrinterStatus_Click);
            // 
            // txtBoxPrinterStatus
            // 
            resources.ApplyResources(this.txtBoxPrinterStatus, "txtBoxPrinterStatus");
            this.txtBoxPrinterStatus.Name = "txtBoxPrinterStatus";
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // groupBoxPrinterStatus
            // 
            resources.ApplyResources(this.groupBoxPrinterStatus, "groupBoxPrinterStatus");
            this.groupBoxPrinterStatus.Controls.Add(this.txtBoxPrinterStatus);
            this.groupBoxPrinterStatus.Name = "groupBoxPrinterStatus";
            this.groupBoxPrinterStatus.TabStop = false;
            // 
            // FormPrinterStatus
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxPrinterStatus);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnFreshPrinterStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormPrinterStatus";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.FormPrinterStatus_Load);
            this.groupBoxPrinterStatus.ResumeLayout(false);
            this.groupBoxPrinterStatus.PerformLayout();
            this.ResumeLayout(false);
        }

        public FormPrinterStatus()
        {
            InitializeComponent();
        }

        /// <summary>
        /// One shared buffer, filled by each call of selectPrinterStatusInfo.
        /// </summary>
        private byte[] readPaperStatus = new byte[1];
        /// <summary>
        /// comBine[i] has bit 7-i set, so comBine[1] is 0x40, comBine[2] is 0x20, comBine[4] is
        /// 0x08 and comBine[5] is 0x04.
        /// </summary>
        private byte[] comBine = new byte[] { 0x80, 0x40, 0x20, 0x10, 0x08, 0x04, 0x02, 0x01 };
        /// <summary>
        /// Any value other than ESC_PROTOCOL or STAR_PROTOCOL takes the TSC path, because that path
        /// is the final else.
        /// </summary>
        public int WhichProtocol = TSC_PROTOCOL; 
        private const int ESC_PROTOCOL = 0;
        private const int TSC_PROTOCOL = 1;
        private const int STAR_PROTOCOL = 2;
        /// <summary>
        /// 设置打印机
        /// </summary>
        ///<param name="print">打印机类</param>
        public void SetPrinter(BRITETO.Printer.BasePrinter print)
        {
            // The previous printer's port is closed only if this form opened it.
            if (printer != null && thisOpened && printer.IsPortOpen)
            {
                printer.ClosePort();
                thisOpened = false;
            }
            
            printer = print;
            
            // A port that is already open stays owned by the caller, and thisOpened is not set
            // here.
            if (!printer.IsPortOpen)
            {
                printer.OpenPort();
                thisOpened = true;
            }
        }
        
        /// <summary>
        /// 刷新打印机报出来的状态信息
        /// </summary>
        ///<param name="sender">无用</param>
        ///<param name="e">无用</param>
        private void btnFreshPrinterStatus_Click(object sender, EventArgs e)
        {
            // A failure in the protocol queries is shown as a message. A failed read leaves the
            // text box showing whatever was appended before it.
            try
            {
                // The text is cleared first because the ESC and TSC paths add to it with +=.
                txtBoxPrinterStatus.Text = "";
                if (!printer.IsPortOpen)
                    printer.OpenPort();
                
                // Commas are added around the model name so that only a whole comma-delimited
                // entry matches, not part of a longer name.
                if (BRITETO.Printer.GlobalConst.MPT_III_Status
                    .Contains("," + printer.ModelName + ","))
                {
                    try
                    {
                        byte[] readData = new byte[1];
                        byte[] sendData = new byte[] { 0x1b, 0x76 };
                        printer.WriteData(sendData, sendData.Length);
                        // The 20 ms pause gives the printer time to answer before the read.
                        System.Threading.Thread.Sleep(20);
                        printer.ReadData(ref readData, 0, readData.Length);
                        // A reply byte of 0 shows msgPR, and any other value shows msgPNR.
                        txtBoxPrinterStatus.Text = readData[0] == 0 ?
                            JalnoTra.MyResources.msgPR :
                            JalnoTra.MyResources.msgPNR;
                    }
                    catch (Exception exception)
                    {
                        MessageBox.Show(exception.Message);
                    }                    
                    // This return is inside the try, so the finally block still closes a port the
                    // form opened.
                    return;
                }
                if (WhichProtocol == ESC_PROTOCOL)
                {
                    // The paper line comes first, then the offline details, then the error bits,
                    // all added to the same text.
                    selectPrinterStatusInfo();
                    printerStatusAndIfOffline();
                    PrinterErrorStatus();
                }
                else
                    if (WhichProtocol == STAR_PROTOCOL)
                    {
                        PrinterSTARStatus();
                    }
                    else
                    {
                        PrinterTSCStatus();
                    }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // A port this form opened is closed after every refresh, and the next refresh
                // reopens it. A port the caller had open stays open.
                if (printer != null && thisOpened && printer.IsPortOpen)
                    printer.ClosePort();
            }
        }

        /// <summary>
        /// This closes the port only if this form opened it, and it will throw if SetPrinter was
        /// never called.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            if (thisOpened)
                printer.ClosePort();
            this.Close();
        }

        /// <summary>
        /// 检查打印机是否脱机
        /// </summary>
        private void printerStatusAndIfOffline()
        {
            bool ifOffline = false;
            byte[] readData = new byte[1];
            //选择即时实时命令,检查打印机是否脱机
            printer.SendSimpleCommand(BRITETO.Printer.Command.PRINTER_STATUS);
            printer.ReadData(ref readData, 0, readData.Length);
            // Only when bit 0x08 is set is a second query sent for the offline cause.
            ifOffline = (readData[0] & comBine[4]) > 0;
            if (ifOffline)
            {
                txtBoxPrinterStatus.Text += MyResources.printerIsOffline + "\r\n";
                bool ifCoverOpen;
                bool ifFeedButtonPressed;
                bool ifNoPaper;
                bool ifError;
                byte[] readData1 = new byte[1];
                printer.SendSimpleCommand(BRITETO.Printer.Command.PRINTER_OFFLINE_STATUS);
                printer.ReadData(ref readData1, 0, readData1.Length);
                ifCoverOpen = (readData1[0] & comBine[5]) > 0;
                if (ifCoverOpen)
                    txtBoxPrinterStatus.Text += MyResources.coverIsOpen + "\r\n";
                ifFeedButtonPressed = (readData1[0] & comBine[4]) > 0;
                if (ifFeedButtonPressed)
                    txtBoxPrinterStatus.Text += MyResources.pressedFeedButton + "\r\n";
                ifNoPaper = (readData1[0] & comBine[2]) > 0;
                if (ifNoPaper)
                    txtBoxPrinterStatus.Text += MyResources.noPaper + "\r\n";
                // This is true only when the whole byte is 0x00, so it cannot appear together with
                // the three lines above.
                ifError = readData1[0] == 0;
                if (ifError)
                    txtBoxPrinterStatus.Text += MyResources.printerError + "\r\n";
            }
        }

        /// <summary>
        /// 检查是否有其他原因(如切刀卡住,热敏头过热,等)
        /// </summary>
        private void PrinterErrorStatus()
        {
            bool ifCutterError = false;
            bool ifUnrecoverableError;
            bool ifOverheated;
            byte[] readData = new byte[1];
            printer.SendSimpleCommand(BRITETO.Printer.Command.PRINTER_ERROR_STATUS);
            printer.ReadData(ref readData, 0, readData.Length);
            // The masks are 0x08 for the cutter, 0x20 for unrecoverable and 0x40 for overheating.
            // They are tested independently, so a reply of 0x48 adds both the cutter and the
            // overheating lines.
            ifCutterError = (readData[0] & comBine[4]) > 0;
            if (ifCutterError)
                txtBoxPrinterStatus.Text += MyResources.cutterError + "\r\n";
            ifUnrecoverableError = (readData[0] & comBine[2]) > 0;
            if (ifUnrecoverableError)
                txtBoxPrinterStatus.Text += MyResources.unRecoverableError + "\r\n";
            ifOverheated = (readData[0] & comBine[1]) > 0;
            if (ifOverheated)
                txtBoxPrinterStatus.Text += MyResources.ToHot + "\r\n";
        }
        private BRITETO.Printer.BasePrinter printer;
        /// <summary>
        /// Whether this window opened the port; kept per window.
        /// </summary>
        private bool thisOpened = false;

        private void selectPrinterStatusInfo()
        {
            printer.SendSimpleCommand(BRITETO.Printer.Command.GET_PRINTER_PAPER_STATUS);
            printer.ReadData(ref readPaperStatus, 0, readPaperStatus.Length);
            // The masks are 0x08 for near end and 0x40 for no paper. The results are kept in
            // fields and not in locals.
            paperNearEnd = (readPaperStatus[0] & comBine[4]) > 0;
            paperNotPresent = (readPaperStatus[0] & comBine[1]) > 0;
            if (paperNotPresent)
                txtBoxPrinterStatus.Text += "\r\n" + MyResources.noPaper + "\r\n";
            // Exactly one of noPaper and hasPaper is shown, and near-end is added only when paper
            // is present. A reply of 0x48 shows noPaper alone, and 0x08 shows hasPaper and
            // paperNearEnd.
            if (paperNotPresent == false)
                txtBoxPrinterStatus.Text += "\r\n" + MyResources.hasPaper + "\r\n";
            if (paperNearEnd && paperNotPresent == false)
                txtBoxPrinterStatus.Text += "\r\n" + MyResources.paperNearEnd + "\r\n";
        }
        private bool paperAdquate;
        private bool paperNotPresent;
        private bool paperNearEnd;

        private void FormPrinterStatus_Load(object sender, EventArgs e)
        {
            // Showing the form queries the printer at once, so the printer must already be set.
            btnFreshPrinterStatus_Click(sender, e);
        }

        private void PrinterTSCStatus()
        {
            bool ifOk = false;
            bool noPaper;
            bool coverOpen;
            byte[] sendData = new byte[] { 0x1B, 0x21, 0X3F };
            byte[] readData = new byte[1];
            printer.WriteData(sendData, sendData.Length);
            printer.ReadData(ref readData, 0, readData.Length);
            // The bit 0x40 means cover open and 0x04 means no paper, so 0x44 adds both lines. A
            // nonzero byte with neither bit set adds no line.
            coverOpen = (readData[0] & comBine[1]) > 0;
            if (coverOpen)
                txtBoxPrinterStatus.Text += MyResources.coverIsOpen + "\r\n";
            noPaper = (readData[0] & comBine[5]) > 0;
            if (noPaper)
                txtBoxPrinterStatus.Text += MyResources.noPaper + "\r\n";
            ifOk = readData[0] == 0;
            if (ifOk)
                txtBoxPrinterStatus.Text += MyResources.IsNormal + "\r\n";
        }

        private void PrinterSTARStatus()
        {
            // The text is built in r and assigned at the end, so this path replaces the box
            // contents instead of adding to them.
            string r = "";
            bool flagSet;
            byte[] sendData = new byte[] { 0x1B, 0x1E, 0x7B, 0x7D, 0x05 };
            // The reply is nine bytes, of which bytes 2 to 5 and 7 are read.
            byte[] readData = new byte[9];
            printer.WriteData(sendData, sendData.Length);
            printer.ReadData(ref readData, 0, readData.Length);
            flagSet = (readData[2] & comBine[2]) > 0;
            if (flagSet)
                r += MyResources.coverIsOpen + "\r\n";

            flagSet = (readData[2] & comBine[4]) > 0;
            if (flagSet)
                r += MyResources.printerIsOffline + "\r\n";
            flagSet = (readData[2] & comBine[5]) > 0;
            if (flagSet)
                r += MyResources.ExecutedETBCommand + "\r\n";//has etb
            flagSet = (readData[3] & comBine[1]) > 0;
            if (flagSet)
                r += MyResources.StoppedTooHot + "\r\n";//over hot
            flagSet = (readData[4] & comBine[4]) > 0;
            if (flagSet)
                r += MyResources.coverIsOpen + "\r\n";
            flagSet = (readData[5] & comBine[4]) > 0;
            if (flagSet)
                r += MyResources.noPaper + "\r\n";
            // IsNormal is added only when none of the six flags above added a line.
            if (r == "")
                r += MyResources.IsNormal + "\r\n";
            // Trace for readData[7] = 0xFF: etbCount is 0xF0 >> 1 = 0x78 and etbInvalidCount is
            // 0x0F, so 0x78 & 0x0F = 0x08 and the shown count is 0x08 >> 1 = 4.
            byte etbCount = (byte)((readData[7] & 0xF0) >> 1);
            byte etbInvalidCount = (byte)(readData[7] & 0x0F);
            int shownEtbCount = (etbCount & etbInvalidCount) >> 1;
            r += MyResources.ETBCommandCount + shownEtbCount + "\r\n";

            txtBoxPrinterStatus.Text = r;
        }
    }
}
