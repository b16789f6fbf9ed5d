/*
 * Reads and writes five saving-print settings: top and bottom spacing, line spacing, paper feed
 * and barcode height, each held as a combo box index. SetPrinter must run before the form loads,
 * because Load and the settings button both use the printer and the keyCmdSupport flag it sets.
 * Models listed in GlobalConst.KeyCMD go through the GetVal and SetVal calls of Command_Key, and
 * all others get raw command sequences written to and read from the port. Each handler opens the
 * port only if it was closed and closes it afterwards only in that case, while FormClosed closes
 * it whenever it is open.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BRITETO.Printer;

namespace JalnoTra
{
    public partial class frmSavingPrintSetting : Form
    {
        private BasePrinter printer;
        private string printerName;
        private bool keyCmdSupport;
        private Command_Key cmdKey;

        public frmSavingPrintSetting()
        {
            InitializeComponent();
         }


        public void SetPrinter(BasePrinter pr)
        {
            printer = pr;
            printerName = "," + printer.ModelName + ",";

            cmdKey = new Command_Key(pr);
            // This uses the same comma-wrapped whole-entry match, and true selects the Command_Key
            // path in both handlers.
            keyCmdSupport = GlobalConst.KeyCMD.Contains("," + printer.ModelName + ",");
        }

        private void btnQuit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnSetting_Click(object sender, EventArgs e)
        {
            // The flag is remembered so that finally closes the port only when this handler opened
            // it.
            bool bIfOpen = printer.IsPortOpen;

            try
            {
                if (!bIfOpen)
                    printer.OpenPort();

                if (keyCmdSupport)
                {
                    // One one-byte buffer is reused for all five values; an unselected combo has
                    // index -1, which the unchecked cast turns into 255.
                    Byte[] send = { 0 };

                    send[0] = (Byte)cmbMoreTopSpace.SelectedIndex;    //上間隔
                    cmdKey.SetVal(1, Command_Key.PARA_saving_top, send);

                    send[0] = (Byte)cmbMoreBottonSpace.SelectedIndex;        //下間隔
                    cmdKey.SetVal(1, Command_Key.PARA_saving_buttom, send);

                    send[0] = (Byte)cmbVerticalSpacingSaving.SelectedIndex;    //行間隔
                    cmdKey.SetVal(1, Command_Key.PARA_saving_line, send);

                    send[0] = (Byte)cmbNewLineSaving.SelectedIndex;    //走紙量
                    cmdKey.SetVal(1, Command_Key.PARA_saving_feed, send);

                    send[0] = (Byte)cmbHeightOfBarcode.SelectedIndex;    //條碼高度
                    cmdKey.SetVal(1, Command_Key.PARA_saving_barcode, send);
                }
                else
                {
                    // 代碼設置

                    Byte[] send = { 0x1D, 0x28, 0x45, 0x03, 0x00, 0x01, 0x49, 0x4E };

                    printer.WriteData(send, send.Length);


                    // Each setting is a code byte from 0x65 to 0x69, then its combo index, then
                    // 0x00. The 0x10 0x00 after the prefix equals the 16 bytes that follow, and
                    // the other sequences match the same way (3 and 4 here), so adding an entry
                    // means changing it.
                    send = new byte[] { 0x1D, 0x28, 0x45, 0x10, 0x00, 0x05, 0x65, (byte)cmbMoreTopSpace.SelectedIndex, //上間隔
                        0x00, 0x66, (byte)cmbMoreBottonSpace.SelectedIndex, //下間隔
                        0x00, 0x67, (byte)cmbVerticalSpacingSaving.SelectedIndex,//行間隔
                        0x00, 0x68,(byte)cmbNewLineSaving.SelectedIndex,//走紙量
                        0x00, 0x69, (byte)cmbHeightOfBarcode.SelectedIndex, //條碼高度
                        0x00};

                    printer.WriteData(send, send.Length);

                    send = new byte[] { 0x1D, 0x28, 0x45, 0x04, 0x00, 0x02, 0x4F, 0x55, 0x54 };
                    printer.WriteData(send, send.Length);

                    Byte[] receive = new byte[1];
                    // Waits for a one-byte reply whose value is not inspected; if the read throws,
                    // the catch reports the save as failed.
                    printer.ReadData(ref receive, 0, receive.Length);
                }
                MessageBox.Show(MyResources.CodePageOK);
            }
            catch (System.Exception)
            {
                MessageBox.Show(MyResources.SavingSettingError);
            }
            finally
            {
                if (!bIfOpen && printer.IsPortOpen)
                    printer.ClosePort();                
            }
        }

        private void frmSavingPrintSetting_Load(object sender, EventArgs e)
        {
            bool bIfOpen = printer.IsPortOpen;

            try
            {
                if (!bIfOpen)
                    printer.OpenPort();

                if (keyCmdSupport)
                {
                    Byte tmp = 0;
                    // GetVal fills tmp, which goes straight into SelectedIndex. The top and bottom
                    // combos hold 2 items and the others hold 4, so a larger value throws and the
                    // catch shows the receive error.
                    cmdKey.GetVal(1, Command_Key.PARA_saving_top, ref tmp);
                    cmbMoreTopSpace.SelectedIndex = tmp;

                    cmdKey.GetVal(1, Command_Key.PARA_saving_buttom, ref tmp);
                    cmbMoreBottonSpace.SelectedIndex = tmp;

                    cmdKey.GetVal(1, Command_Key.PARA_saving_line, ref tmp);
                    cmbVerticalSpacingSaving.SelectedIndex = tmp;

                    cmdKey.GetVal(1, Command_Key.PARA_saving_feed, ref tmp);
                    cmbNewLineSaving.SelectedIndex = tmp;

                    cmdKey.GetVal(1, Command_Key.PARA_saving_barcode, ref tmp);
                    cmbHeightOfBarcode.SelectedIndex = tmp;
                }
                else
                {

                    // A single reply buffer is shared by all five queries, which differ only in
                    // the last command byte, one of the setting codes the save path writes.
                    Byte[] rev = new Byte[255];

                    // 代碼設置 查詢
                    Byte[] send = { 0x1D, 0x28, 0x45, 0x02, 0x00, 0x06, 0x65 };
                    printer.WriteData(send, send.Length);
                    // The 50 ms pause gives the printer time to answer before the read.
                    Thread.Sleep(50);
                    printer.ReadDataUtilEOF(rev, 0, 0, 20);
                    // The value is expected as an ASCII digit at index 6. Anything below '0' is
                    // treated as no valid reply, and return skips the remaining queries but still
                    // runs finally.
                    if (rev[6] < '0')
                    {
                        MessageBox.Show(label1.Text + Environment.NewLine + MyResources.ReciveDataError);
                        return;
                    }
                    // This turns the digit into an index: for example, '2' (0x32) minus '0' (0x30)
                    // gives 2.
                    cmbMoreTopSpace.SelectedIndex = rev[6] - '0';   //上間隔

                    send[6] = 0x66;
                    printer.WriteData(send, send.Length);
                    Thread.Sleep(50);
                    printer.ReadDataUtilEOF(rev, 0, 0, 20);
                    if (rev[6] < '0')
                    {
                        MessageBox.Show(label2.Text + Environment.NewLine + MyResources.ReciveDataError);
                        return;
                    }
                    cmbMoreBottonSpace.SelectedIndex = rev[6] - '0';   //下間隔

                    //走紙量
                    send[6] = 0x68;
                    printer.WriteData(send, send.Length);
                    Thread.Sleep(50);
                    printer.ReadDataUtilEOF(rev, 0, 0, 20);
                    if (rev[6] < '0')
                    {
                        MessageBox.Show(label4.Text + Environment.NewLine + MyResources.ReciveDataError);
                        return;
                    }
                    cmbNewLineSaving.SelectedIndex = rev[6] - '0';

                    send[6] = 0x69;  // 條碼高度(0～3）
                    printer.WriteData(send, send.Length);
                    Thread.Sleep(50);
                    printer.ReadDataUtilEOF(rev, 0, 0, 20);
                    if (rev[6] < '0')
                    {
                        MessageBox.Show(label5.Text + Environment.NewLine + MyResources.ReciveDataError);
                        return;
                    }
                    cmbHeightOfBarcode.SelectedIndex = rev[6] - '0';

                    // Line spacing is queried last, after feed and barcode height, though it
                    // appears third on the form.
                    send[6] = 0x67;  // 行間隔
                    printer.WriteData(send, send.Length);

                    Thread.Sleep(50);
                    printer.ReadDataUtilEOF(rev, 0, 0, 20);
                    if (rev[6] < '0')
                    {
                        MessageBox.Show(label3.Text + Environment.NewLine + MyResources.ReciveDataError);
                        return;
                    }
                    cmbVerticalSpacingSaving.SelectedIndex = rev[6] - '0';
                }
            }
            catch (Exception)
            {
                // Reached on port errors or when a received value is out of range for its combo.
                MessageBox.Show(MyResources.ReciveDataError);
            }
            finally
            {
                if (!bIfOpen && printer.IsPortOpen)
                    printer.ClosePort();
            }
        }

        private void frmSavingPrintSetting_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closes the port whenever it is open, including one that was already open before this
            // form was shown.
            if (printer.IsPortOpen) 
                printer.ClosePort();
        }
    }
}
