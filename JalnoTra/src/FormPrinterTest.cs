/*
 * Shows a window of printer test buttons for one printer, chosen by its name. The constructor
 * stores the printer and its name, then CheckButtonRightsByPrinterType shows only the buttons
 * whose GlobalConst lists match that name, lays them out two per row and sizes the form to fit.
 * Clicks on the buttons are handled by Do, which asks the printer for its protocol and opens the
 * port. It then either sends fixed command bytes or opens a sub-dialog for the pressed button, and
 * closes the port again. Some tests lock all buttons for a set time through timer1_Tick and Delay,
 * which share the BtnEnable and BtnDelay fields.
 */
using System;
using System.Text;
using System.Windows.Forms;
using CALNOTIX;
using System.IO;
using BRITETO.Printer;
using BRITETO.PrinterSetting;

namespace JalnoTra
{
  public partial class FormPrinterTest : Form {
    /// <summary>
    /// Codes compared against the value returned by QueryProtocol to pick the command bytes for a
    /// test.
    /// </summary>
    private const int ESC_PROTOCOL = 0;
    private const int TSC_PROTOCOL = 1;
    private const int STAR_PROTOCOL = 2;
    private const int CPCL_PROTOCOL = 3;
    /// <summary>
    /// Layout grid for SetBtnPosi: rows are 57 pixels high starting 17 from the top, with the left
    /// column at 18 and the right column at 225.
    /// </summary>
    private int intBtnHight = 57;
    private int intTop = 17;
    private int intLeft = 18;
    private int intTwoLeft = 225;
    /// <summary>
    /// Starts at -1 and is overwritten by QueryProtocol at the start of every Do call, so a value
    /// set through WhichProtocol only lasts until the next click.
    /// </summary>
    private int whichProtocol = -1;
    /// <summary>
    /// Lookup key for the GlobalConst list checks that decide which buttons show and which command
    /// bytes are sent.
    /// </summary>
    private string PrinterName = "";
    /// <summary>
    /// Number of buttons placed so far; even values go in the left column, odd values in the right,
    /// and the final count sets the form height.
    /// </summary>
    private int intBtnSettingIdx = 0;
    private bool isFactory = false;
    private bool isCustomer = true;
    private bool isTechnical = false;
    private bool isRAD = false;
    /// <summary>
    /// Shared by all tests; Do opens its port on each click if needed and closes it in its finally
    /// block.
    /// </summary>
    BasePrinter printer;
    //---GDS
    private bool IsGDS = false;
    /// <summary>
    /// Built for every printer in the constructor, but Do uses it only when IsGDS is true, for the
    /// block-print and configuration tests.
    /// </summary>
    private PrinterGDS P_GDS ;
    //---CPCL
    private Boolean BtnEnable = true;
    /// <summary>
    /// Milliseconds the buttons stay locked; the first timer tick copies it into the timer
    /// interval.
    /// </summary>
    private int BtnDelay = 0;


    /// <summary>
    /// PrinterName must be set before CheckButtonRightsByPrinterType runs, because that method and
    /// the IsGDS check both look the name up in GlobalConst lists.
    /// </summary>
    public FormPrinterTest(BasePrinter print, string strPN)
    {
      InitializeComponent();
      PrinterName = strPN;
      printer = print;
      //---GDS
      IsGDS = GlobalConst.IsGDS.Contains(PrinterName) ? true : false;
      P_GDS = new PrinterGDS(printer);
      CheckButtonRightsByPrinterType();
    }

    public int WhichProtocol
    {
      set { whichProtocol = value; }
    }

    public bool IsFactory
    {
      set { isFactory = value; }
    }
    public bool IsTechnical
    {
      set { isTechnical = value; }
    }
    public bool IsCustomer
    {
      set { isCustomer = value; }
    }
    public bool IsRAD
    {
      set { isRAD = value; }
    }
    /// <summary>
    /// Click handler shared by the test buttons; it branches on sender, so a new button needs both
    /// its own branch here and a Click subscription to Do. Exceptions from any branch, including
    /// failed parsing or file access, go to the central exception handler, and the port is closed
    /// in finally even when a branch returns early.
    /// </summary>
    private void Do(object sender, EventArgs e)
    {
      try
      {
        string str = "";
				// Queried on each click before the port is opened, so every branch below uses the
				// value just returned rather than one set earlier through the property.
				whichProtocol = this.printer.QueryProtocol();
				if (!this.printer.IsPortOpen)
				{
					this.printer.OpenPort();
				}
				if (sender == this.btnPrinterStatus)
				{
					// The status dialog needs two-way communication; without SupportBidi only a
					// message is shown.
					if (!this.printer.SupportBidi)
					{
						MessageBox.Show(MyResources.JustSupportComPort);
					}
					else if (this.whichProtocol == ESC_PROTOCOL)
					{
						// ShowDialog is modal, so the port stays open while the status dialog is
						// in use and is closed only after it returns and Do reaches finally.
						FormPrinterStatus formPrinterStatus = new FormPrinterStatus()
						{
							WhichProtocol = this.whichProtocol
						};
						formPrinterStatus.SetPrinter(this.printer);
						formPrinterStatus.ShowDialog();
					}
					else
					{
						FormPrinterStatus formPrinterStatus = new FormPrinterStatus()
						{
							WhichProtocol = this.whichProtocol
						};
						formPrinterStatus.SetPrinter(this.printer);
						formPrinterStatus.ShowDialog();
					}
				}
				else if (sender == this.btnPrintText)
				{
					FormPrintTextTest formPrintTextTest = new FormPrintTextTest()
					{
						WhichProtocol = this.whichProtocol
					};
					formPrintTextTest.SetPrinter(this.printer);
					formPrintTextTest.ShowDialog();
				}
				else if (sender == this.btn2DCodeTest)
				{
					Form2DCodeTest form2DCodeTest = new Form2DCodeTest();
					form2DCodeTest.SetPrinter(this.printer);
					form2DCodeTest.ShowDialog();
				}
				else if (sender == this.button5)
				{
					FormPrintLabelTest formPrintLabelTest = new FormPrintLabelTest(this.printer);
					formPrintLabelTest.ShowDialog();
				}
				else if (sender != this.btnCodePageTest)
				{
					if (sender == this.btnBarcodeTest)
					{
						//---CPCL
						if (GlobalConst.BarcodeTestDelay2Second.Contains(PrinterName))
						{
							timer1.Interval = 10;
							BtnDelay = 2000;
							BtnEnable = false;
							timer1.Enabled = true;
							Delay(100);
						}

						// Printers not in IsbtnBarcodeTest use the printer's own barcode routine
						// for TSC or ESC. For ESC the paper is then fed three lines, and it is cut
						// only for printers in IsbtnCutPaper10Times; other protocols send nothing
						// here.
						if (!GlobalConst.IsbtnBarcodeTest.Contains(PrinterName))
						{
							if (TSC_PROTOCOL == whichProtocol)
							{
								this.printer.btnBarcodeTestTSCCode();
							}
							else if (whichProtocol == ESC_PROTOCOL)
							{
								this.printer.btnBarcodeTestCode();
								this.printer.FeedLine(3);
								if (GlobalConst.IsbtnCutPaper10Times.Contains(PrinterName))
								{
									this.printer.CutPaper();
								}
							}
						}
						else
						{
							// Listed printers get a raw command instead, and only Star uses a
							// different sequence.
							byte[] command;
							int protocol = this.whichProtocol;
							if (protocol == ESC_PROTOCOL)
							{
								command = new byte[2] { 18, 87 };
							}
							else if (protocol != STAR_PROTOCOL)
							{
								command = new byte[2] { 18, 87 };
							}
							else
							{
								// Shares its first four bytes with the other Star commands in this
								// handler; only the last byte differs between tests.
								command = new byte[] { 27, 30, 123, 125, 2 };
							}
							this.printer.WriteData(command, command.Length);
						}
					}
					else if (sender == this.btnCharacterTest)
					{
						//---CPCL
						if (GlobalConst.CharacterTestDelay3Second.Contains(PrinterName))
						{
							timer1.Interval = 10;
							BtnDelay = 3000;
							BtnEnable = false;
							timer1.Enabled = true;
							Delay(100);
						}

						// Star printers get their own sequence, and every other protocol gets the
						// same bytes.
						int protocol = this.whichProtocol;
						if (protocol == ESC_PROTOCOL)
						{
							byte[] command = new byte[] { 29, 40, 65, 2, 0, 0, 3 };
							this.printer.WriteData(command, command.Length);
						}
						else if (protocol != STAR_PROTOCOL)
						{
							byte[] command = new byte[] { 29, 40, 65, 2, 0, 0, 3 };
							this.printer.WriteData(command, command.Length);
						}
						else
						{
							byte[] command = new byte[] { 27, 30, 123, 125, 1 };
							this.printer.WriteData(command, command.Length);
						}
					}
					else if (sender == this.btnCutterTest)
					{
						//---CPCL
						if (GlobalConst.CutterTestDelay10Second.Contains(PrinterName))
						{
							timer1.Interval = 10;
							BtnDelay = 10000;
							BtnEnable = false;
							timer1.Enabled = true;
							Delay(100);
						}
						// Command chosen by printer list: the MPT725 and OA6 variants put three
						// and seven bytes of 10 respectively before the same trailing bytes.
						byte[] command;
						if (GlobalConst.CutCMD_MPT725.Contains(PrinterName))
						{
							command = new byte[] { 10, 10, 10, 29, 86, 00 };
						}
						else if (GlobalConst.OA6Cut.Contains(PrinterName))
						{
							command = new byte[] { 10, 10, 10, 10, 10, 10, 10, 29, 86, 00 };
						}
						else {
							command = new byte[] { 29, 86, 66, 1 };
						}
						// Ten commands one second apart, sent through DirectIO unlike the other
						// cutter tests; Delay keeps the window processing messages for the ten or
						// more seconds this takes.
						for (int i = 0; i < 10; i++)
						{
							this.printer.DirectIO(command, 0, command.Length);
							Delay(1000);
						}
					}
					else if (sender == this.btnCutPaper10Times)
					{
						//---CPCL
						if (GlobalConst.CutterTestDelay10Second.Contains(PrinterName))
						{
							timer1.Interval = 10;
							BtnDelay = 10000;
							BtnEnable = false;
							timer1.Enabled = true;
							Delay(100);
						}
						byte[] command;
						// This button is shown for printers in IsbtnFullCutTest, not
						// IsbtnCutPaper10Times. The K144HSO and MPT725 lists get their own bytes,
						// while the TP808 list and all other printers get the same bytes.
						if (GlobalConst.CutCMD_TP808.Contains(PrinterName))
						{
							command = new byte[] { 10, 10, 10, 29, 86, 00 };
						}
						else if (GlobalConst.CutCMD_K144HSO.Contains(PrinterName))
						{
							command = new byte[] { 10, 10, 10, 18, 116, 00 };
						}
						else if (GlobalConst.MPT725CutCMD.Contains(PrinterName))
						{
							command = new byte[] { 29, 86, 65, 255 };
						}
						else {
							command = new byte[] { 10, 10, 10, 29, 86, 00 };
						}
						for (int i = 0; i < 10; i++)
						{
							this.printer.WriteData(command, command.Length);
							Delay(1000);
						}
					}
					else if (sender == this.btnHalfCutTest)
					{
						//---CPCL
						if (GlobalConst.CutterTestDelay10Second.Contains(PrinterName))
						{
							timer1.Interval = 10;
							BtnDelay = 10000;
							BtnEnable = false;
							timer1.Enabled = true;
							Delay(100);
						}
						byte[] command;
						// For the TP808, K144HSO and default cases, each half-cut command matches
						// the full-cut command except that its last byte is 1 instead of 0.
						if (GlobalConst.CutCMD_TP808.Contains(PrinterName) )
						{
							command = new byte[] { 10, 10, 10, 29, 86,01 };
						}
						else if (GlobalConst.CutCMD_K144HSO.Contains(PrinterName))
						{
							command = new byte[] { 10, 10, 10, 18, 116, 1 };
						}
						else {
							command = new byte[] { 10, 10, 10, 29, 86, 01 };
						}
						for (int i = 0; i < 10; i++)
						{
							this.printer.WriteData(command, command.Length);
							Delay(1000);
						}
					}
					else if (sender == this.btnCP723)
					{
						//---CPCL
						if (GlobalConst.CutterTestDelay10Second.Contains(PrinterName))
						{
							timer1.Interval = 10;
							BtnDelay = 10000;
							BtnEnable = false;
							timer1.Enabled = true;
							Delay(100);
						}
						// Thirty-five bytes of 10 followed by 29, 86, 0, 38 bytes in all, sent ten
						// times half a second apart.
						byte[] command = { 10, 10, 10, 10, 10, 10, 10, 10, 10, 10,
														  10, 10, 10, 10, 10, 10, 10, 10, 10, 10,
														  10, 10, 10, 10, 10, 10, 10, 10, 10, 10,
														  10, 10, 10, 10, 10, 29, 86, 00};
						for (int i = 0; i < 10; i++)
						{
							this.printer.WriteData(command, command.Length);
							Delay(500);
						}
					}
					else if (sender == this.button2)
					{
						// Same 38 bytes as the btnCP723 test, but sent once with no timer lock or
						// delay.
						byte[] command = { 10, 10, 10, 10, 10, 10, 10, 10, 10, 10,
														  10, 10, 10, 10, 10, 10, 10, 10, 10, 10,
														  10, 10, 10, 10, 10, 10, 10, 10, 10, 10,
														  10, 10, 10, 10, 10, 29, 86, 00};
						this.printer.WriteData(command, command.Length);
					}
					else if (sender == this.btnPrintConfigCKSum)
					{
						byte[] command = { 18, 185, 164, 179, 204, 195, 252, 193, 238, 0x43, 0 };
						printer.WriteData(command, command.Length);
					}
					else if (sender == this.button4)
					{
						// Two queries that differ only in their fifth byte, 21 and 50; each reply
						// is read after a 20 ms pause.
						byte[] cmdFirst = { 29, 103, 50, 0, 21, 0 };
						byte[] cmdSecond = { 29, 103, 50, 0, 50, 0 };
						byte[] receive = new byte[10];
						printer.WriteData(cmdFirst, cmdFirst.Length);
						System.Threading.Thread.Sleep(20);
						int revNum = printer.ReadDataUtilEOF(receive, 0, 0, receive.Length);
						if (revNum == 0)
						{
							MessageBox.Show(MyResources.ReciveDataError);
							return;
						}
						// Finds the first zero byte, and the text from byte 1 up to it is taken as
						// the reply, skipping byte 0. With no zero byte, ptr ends at 10 and bytes
						// 1 to 9 are used. A zero first byte gives a count of -1, which GetString
						// rejects with an exception handled by the outer catch.
						int ptr = 0;
						for (; ptr < receive.Length; ptr++)
						{
							if (receive[ptr] == 0)
							{
								break;
							}
						}
						string firstVoltage = System.Text.Encoding.Default.GetString(receive, 1, ptr - 1);
						// Parsed as an integer, divided by 8 and by 1000, and rounded to two
						// places: a reply of "12345" gives 1.543125, shown as 1.54. A non-numeric
						// reply makes int.Parse throw to the outer catch.
						firstVoltage = Math.Round(int.Parse(firstVoltage) / 8.0 / 1000.0, 2).ToString();

						receive = new byte[10];
						printer.WriteData(cmdSecond, cmdSecond.Length);
						System.Threading.Thread.Sleep(20);
						revNum = printer.ReadDataUtilEOF(receive, 0, 0, receive.Length);
						if (revNum == 0)
						{
							MessageBox.Show(MyResources.ReciveDataError);
							return;
						}
						ptr = 0;
						for (; ptr < receive.Length; ptr++)
						{
							if (receive[ptr] == 0)
							{
								break;
							}
						}
						// The second reply is shown as received, without the scaling applied to
						// the first.
						string secondVoltage = System.Text.Encoding.Default.GetString(receive, 1, ptr - 1);
						// md1 and md2 are filled by literal replacement of {0} and {1}, so each
						// resource must contain its own placeholder.
						MessageBox.Show(MyResources.md1.Replace("{0}", firstVoltage) + Environment.NewLine + MyResources.md2.Replace("{1}", secondVoltage));
					}
					else if (sender == this.btnBlockPrint)
					{
						//---CPCL
						if (GlobalConst.BlockPrintDelay2Second.Contains(PrinterName))
						{
							timer1.Interval = 10;
							BtnDelay = 2000;
							BtnEnable = false;
							timer1.Enabled = true;
							Delay(100);
						}
						//---GDS
						if (this.IsGDS) {
							P_GDS.DoActive(PrinterGDS.DO_tph_test_page);
						}
						else {
						if (!GlobalConst.IsbtnBlockPrint.Contains(PrinterName))
						{
							printer.btnBlockPrintCode();
						}
						else
						{
							if (GlobalConst.ZPL_PrinterList.Contains(PrinterName))
							{
								str = "^XA~FAT,B^XZ\r\n";
								byte[] command = System.Text.Encoding.GetEncoding("ASCII").GetBytes(str);
								this.printer.WriteData(command, command.Length);
							}
							else
							{
								int protocol = this.whichProtocol;
								if (protocol == ESC_PROTOCOL)
								{
									byte[] command;
									// Within ESC, printers in OIsbtnBlockPrint get a three-byte
									// form whose last byte is 10 for the IsbtnMPT725ParaSet list
									// and 4 otherwise.
									if (!GlobalConst.OIsbtnBlockPrint.Contains(PrinterName))
									{
										command = new byte[] { 18, 86 };
									}
									else
									{
										if (GlobalConst.IsbtnMPT725ParaSet.Contains(PrinterName))
										{
											command = new byte[] { 27, 27, 10 };
										}
										else
										{
											command = new byte[] { 27, 27, 04 };
										}
									}
									this.printer.WriteData(command, command.Length);
								}
								else if (protocol == TSC_PROTOCOL)
								{
									byte[] command = new byte[] { 90, 90, 90, 68, 69, 78, 83, 73, 84, 89, 84, 83, 84, 0x0d, 0x0a };
									this.printer.WriteData(command, command.Length);
								}
								else if (protocol != STAR_PROTOCOL)
								{
									byte[] command = new byte[] { 18, 86 };
									this.printer.WriteData(command, command.Length);
								}
								else
								{
									byte[] command = new byte[] { 27, 30, 123, 125, 03 };
									this.printer.WriteData(command, command.Length);
								}
							}
						}
					}
					}
					else if (sender == this.btnPrintConfigInfo)
					{
						//---CPCL
						if (GlobalConst.PrintConfigInfoDelay3Second.Contains(PrinterName))
						{
							timer1.Interval = 10;
							BtnDelay = 3000;
							BtnEnable = false;
							timer1.Enabled = true;
							Delay(100);
						}
						//---GDS
						if (this.IsGDS) {
						P_GDS.DoActive(PrinterGDS.DO_configguration_page);
						}
						else {
						if (GlobalConst.ZPL_PrinterList.Contains(PrinterName))
						{
							str = "~WC\r\n";
							byte[] command = System.Text.Encoding.GetEncoding("ASCII").GetBytes(str);
							this.printer.WriteData(command, command.Length);
						}
						else
						{
							byte[] command;
							// Printers in PPTII_Serial get a fixed command whatever their
							// protocol.
							if (GlobalConst.PPTII_Serial.Contains(PrinterName))
                command = new byte[] { 18, 87 };
              else
            {
              switch (this.whichProtocol)
              {
                case ESC_PROTOCOL:
                  if (GlobalConst.ZPL_PrinterList.Contains(PrinterName))
                  {
                    command = new byte[] { 29, 40, 65, 2, 0, 0, 2 };
                  }
                  else if (GlobalConst.IsbtnMPT725ParaSet.Contains(PrinterName))
                  {
                    command = new byte[] { 27, 27, 08 };
                  }
                  else if (GlobalConst.bkihf8g4.Contains(PrinterName))
                  {
                    command = new byte[] { 27, 27, 07 };
                  }
                  else
                  {
                    command = new byte[] { 29, 40, 65, 2, 0, 0, 2 };
                  }
                  break;
                case TSC_PROTOCOL:
                  command = new byte[] { 83, 69, 76, 70, 84, 69, 83, 84, 0x0d, 0x0a };
                  break;
                case STAR_PROTOCOL:
                  command = new byte[] { 27, 30, 123, 125, 00 };
                  break;
                case CPCL_PROTOCOL:
                  // CPCL takes a three-line text command converted to ASCII bytes.
                  str = "! UTILITIES\r\nR-SELFPRINT\r\nPRINT\r\n";
                  command = System.Text.Encoding.GetEncoding("ASCII").GetBytes(str);
                  break;
                default:
                  // Protocol codes outside 0 to 3 get the same bytes as the plain ESC case.
                  command = new byte[] { 29, 40, 65, 2, 0, 0, 2 };
                  break;
              }
            }
							printer.DirectIO(command, 0, command.Length);
						}
						}
					}
					else if (sender == this.button1)
					{
						// Queries the drawer status, reads one byte, and treats bit 0 set as
						// closed. Only a closed drawer gets the open command, after which the
						// status is read again 140 ms later.
						if (!this.printer.SupportBidi)
						{
							MessageBox.Show(MyResources.JustSupportComPort);
						}
						else
						{
							bool isCashBoxClosed = false;
							byte[] command1 = new byte[] { 29, 114, 2 };
							byte[] cashCmd1 = new byte[] { 27, 112, 0, 25, 250 };
							byte[] ask1 = new byte[1] { 1 };
							this.printer.WriteData(command1, command1.Length);
							this.printer.ReadData(ref ask1, 0, ask1.Length);
							if ((ask1[0] & 1) != 0)
							{
								isCashBoxClosed = true;
							}
							if (isCashBoxClosed)
							{
								this.printer.WriteData(cashCmd1, cashCmd1.Length);
								System.Threading.Thread.Sleep(140);
								this.printer.WriteData(command1, command1.Length);
								this.printer.ReadData(ref ask1, 0, ask1.Length);
								// The recheck counts any non-zero byte as closed, not only bit 0:
								// a reply of 2 reads as open in the first check but as closed
								// here.
								isCashBoxClosed = (ask1[0] == 0 ? false : true);
								if (!isCashBoxClosed)
								{
									MessageBox.Show(MyResources.cashDrawerIsOpened);
								}
								else
								{
									MessageBox.Show(MyResources.cashDrawerIsNotOpened);
								}
							}
							else
							{
								// A drawer already reported open gets the message without the open
								// command being sent.
								MessageBox.Show(MyResources.cashDrawerIsOpened);
							}
						}
					}
					else if (sender == this.btnMonyBoxTest1 || sender == this.button1)
					{
						if (!this.printer.SupportBidi)
						{
							MessageBox.Show(MyResources.JustSupportComPort);
						}
						else
						{
							bool isCashBoxClosed = false;
							byte[] command1 = new byte[] { 29, 114, 2 };
							byte[] cashCmd1 = new byte[] { 27, 112, 0, 25, 250 };
							byte[] ask1 = new byte[1] { 1 };
							// Printers in LPQ_Serial get the open command with no status query,
							// and the message only says it was sent.
							if (GlobalConst.LPQ_Serial.Contains(PrinterName))
							{
								this.printer.WriteData(cashCmd1, cashCmd1.Length);
								MessageBox.Show(MyResources.OpenCashdrawerCMDSend);
							}
							else
							{
								this.printer.WriteData(command1, command1.Length);
								this.printer.ReadData(ref ask1, 0, ask1.Length);
								if ((ask1[0] & 1) != 0)
								{
									isCashBoxClosed = true;
								}
								if (isCashBoxClosed)
								{
                  // For the PATMoneyBoxTest list, the fourth byte of the open command is raised
                  // from 25 before sending.
                  if (GlobalConst.PATMoneyBoxTest.Contains(PrinterName))
                  {
                    cashCmd1[3] = 0xe1; //225
                  }
									this.printer.WriteData(cashCmd1, cashCmd1.Length);
									System.Threading.Thread.Sleep(140);
									this.printer.WriteData(command1, command1.Length);
									this.printer.ReadData(ref ask1, 0, ask1.Length);
									isCashBoxClosed = (ask1[0] == 0 ? false : true);
									if (!isCashBoxClosed)
									{
										MessageBox.Show(MyResources.cashDrawerIsOpened);
									}
									else
									{
										MessageBox.Show(MyResources.cashDrawerIsNotOpened);
									}
								}
								else
								{
									MessageBox.Show(MyResources.cashDrawerIsOpened);
								}
							}
						}
					}
					else if (sender == this.btnMonyBoxTest2)
					{
						if (!this.printer.SupportBidi)
						{
							MessageBox.Show(MyResources.JustSupportComPort);
						}
						else
						{
							bool isCashBoxClosed = false;
							byte[] command1 = new byte[] { 29, 114, 2 };
							// Same as the btnMonyBoxTest1 test except that the third byte of the
							// open command is 1 instead of 0.
							byte[] cashCmd1 = new byte[] { 27, 112, 1, 25, 250 };
							byte[] ask1 = new byte[1] { 1 };
							if (GlobalConst.LPQ_Serial.Contains(PrinterName))
							{
								this.printer.WriteData(cashCmd1, cashCmd1.Length);
								MessageBox.Show(MyResources.OpenCashdrawerCMDSend);
							}
							else
							{
								this.printer.WriteData(command1, command1.Length);
								this.printer.ReadData(ref ask1, 0, ask1.Length);
								if ((ask1[0] & 1) != 0)
								{
									isCashBoxClosed = true;
								}
								if (isCashBoxClosed)
								{
                  if (GlobalConst.PATMoneyBoxTest.Contains(PrinterName))
                  {
                    cashCmd1[3] = 0xe1; //225
                  }
									this.printer.WriteData(cashCmd1, cashCmd1.Length);
									System.Threading.Thread.Sleep(140);
									this.printer.WriteData(command1, command1.Length);
									this.printer.ReadData(ref ask1, 0, ask1.Length);
									isCashBoxClosed = (ask1[0] == 0 ? false : true);
									if (!isCashBoxClosed)
									{
										MessageBox.Show(MyResources.cashDrawerIsOpened);
									}
									else
									{
										MessageBox.Show(MyResources.cashDrawerIsNotOpened);
									}
								}
								else
								{
									MessageBox.Show(MyResources.cashDrawerIsOpened);
								}
							}
						}
					}
					else if (sender == this.btnPrintReceipt)
					{
						// Reads Receipt.prn from the working directory; if the file cannot be
						// opened, the exception reaches the outer catch rather than the load-error
						// message below.
						BinaryReader fStream = new BinaryReader(File.Open(Environment.CurrentDirectory + "/Receipt.prn", FileMode.Open));
						try
						{
							byte[] buf = new byte[1024];
							try
							{
								fStream.BaseStream.Position = 0;
								int readCount = 0;
								// Sends 1024-byte chunks until a read returns fewer bytes, so a
								// 2500-byte file goes out as 1024, 1024 and 452. When the size is
								// a multiple of 1024, the final read of 0 is still passed to
								// WriteData with a count of 0.
								do
								{
									readCount = fStream.BaseStream.Read(buf, 0, buf.Length);
									this.printer.WriteData(buf, readCount);
								}
								while (readCount != 0 && readCount >= buf.Length);
							}
							catch (Exception exception)
							{
								MessageBox.Show(string.Concat(MyResources.loadFileError, exception));
							}      
						}
						finally
						{
							if (fStream != null)
							{
								fStream.Dispose();
							}
						}
					}
				}
				else
				{
					// The code-page test locks the buttons for 9 seconds on listed printers.
					if (GlobalConst.CodePageTestDelay9Second.Contains(PrinterName))
					{
						this.timer1.Interval = 10;
						this.BtnDelay = 9000;
						this.BtnEnable = false;
						this.timer1.Enabled = true;
						this.Delay(100);
					}
					// For ESC, printers outside IsbtnCodePageTest get the code-page dialog, told
					// whether the name is in IsbtnCutPaper10Times and in Use58mm; any other
					// protocol only shows a message.
					if (!GlobalConst.IsbtnCodePageTest.Contains(this.PrinterName))
					{
						if (this.whichProtocol == ESC_PROTOCOL)
						{
							FormCodepageTestPrint formCodepageTestPrint = new FormCodepageTestPrint(GlobalConst.IsbtnCutPaper10Times.Contains(this.PrinterName), GlobalConst.Use58mm.Contains(this.PrinterName));
							formCodepageTestPrint.SetPrinter(this.printer);
							formCodepageTestPrint.ShowDialog();
						}
						else
						{
							MessageBox.Show(MyResources.NoTSCFunction);
						}
					}
					else
					{
						// Listed printers get raw bytes by protocol: TSC is refused, and Star
						// first asks the printer whether the test is supported.
						byte[] command = null;
						switch (this.whichProtocol)
						{
							case TSC_PROTOCOL:
								MessageBox.Show(MyResources.NoTSCFunction);
								return;
							case ESC_PROTOCOL:
								command = new byte[] { 18, 48 };
								break;
							case STAR_PROTOCOL:
								command = new byte[] { 27, 35, 0x30, 0x3F, 0x30, 0x30, 0x30, 0x30, 10, 0x0 };
								printer.WriteData(command, command.Length);
								command = null;

								System.Threading.Thread.Sleep(10);
								byte[] data = new byte[10];
								// If no reply arrives or byte 6 is zero, command stays null and the
								// test ends with the no-reply message.
								int revNum = printer.ReadData(ref data);
								if (revNum > 0)
								{
									// 0x30 is subtracted before bit 0 is tested: a reply byte of
									// 0x31 gives 1 and stops the test, while 0x32 gives 2 and goes
									// on to the test command.
									if (data[6] > 0x00)	
									{
										if ((((data[6] - 0x30) & (0x01)) == 0x01)) //Check BIT0
										{
											//Not Support Special Characters Test
											MessageBox.Show(MyResources.NPrintCodepage);
											return;
										}
										command = new byte[] { 27, 30, 123, 125, 04 };
									}
								}
								if (command == null)
								{
									MessageBox.Show(MyResources.ReciveDataError);
									return;
								}
								break;
							default:
								command = new byte[] { 18, 48 };
								break;
						}
						this.printer.WriteData(command, command.Length);
					}
				}
      }
      catch (Exception ex)
      {
        CurrentProvider.ExceptionHandler.ProcessException(this, ex);
      }
      finally
      {
          if (this.printer != null && this.printer.IsPortOpen) 
          {
              this.printer.ClosePort();
          }
      }
    }


    /// <summary>
    /// Places the next button in a two-column grid: index 0 goes to left 18 and top 17, index 1 to
    /// left 225 and top 17, and index 2 to left 18 and top 74, after which the index advances.
    /// </summary>
    private void SetBtnPosi(Button btnTemp, bool IsTestBtn)
    {
      btnTemp.Top = intTop + (intBtnSettingIdx / 2) * intBtnHight;
      if ((intBtnSettingIdx % 2) == 0)
      {
        btnTemp.Left = intLeft;
      }
      else
      {
        btnTemp.Left = intTwoLeft;
      }
      intBtnSettingIdx++;
    }

    /// <summary>
    /// Sets each button's visibility from the GlobalConst lists for PrinterName and places the
    /// visible ones in check order, so the order of the checks below is their order on screen. A
    /// match in a list whose name starts with N hides the button, while a match in the other lists
    /// shows it.
    /// </summary>
    private void CheckButtonRightsByPrinterType()
    {
      // Resetting the index makes the layout start from the first grid cell.
      intBtnSettingIdx = 0;

      if (!GlobalConst.NIsbtnMonyBoxTest1.Contains(PrinterName))
      {
        btnMonyBoxTest1.Visible = true;
        SetBtnPosi(btnMonyBoxTest1, true);
      }
      else { btnMonyBoxTest1.Visible = false; }

      if (!GlobalConst.NIsbtnMonyBoxTest2.Contains(PrinterName))
      {
        btnMonyBoxTest2.Visible = true;
        SetBtnPosi(btnMonyBoxTest2, true);
      }
      else { btnMonyBoxTest2.Visible = false; }
      if (GlobalConst.IsbtnMoneyBoxTest.Contains(PrinterName))
      {
        button1.Visible = true;
        SetBtnPosi(button1, true);
      }
      else { button1.Visible = false; }
      if (GlobalConst.IsbtnGCDS.Contains(PrinterName))
      {
        button3.Visible = true;
        SetBtnPosi(button3, true);
      }
      else { button3.Visible = false; }
      if ( GlobalConst.bi7cgju2.Contains(PrinterName))
      {
        button5.Visible = true;
        SetBtnPosi(button5, true);
      }
      else { button5.Visible = false; }
      if (GlobalConst.IsbtnPrintConfigInfo.Contains(PrinterName))
      {
        btnPrintConfigInfo.Visible = true;
        SetBtnPosi(btnPrintConfigInfo, true);
      }
      else { btnPrintConfigInfo.Visible = false; }

      if (GlobalConst.IsbtnCharacterTest.Contains(PrinterName))
      {
        // For this button and the block-print and checksum buttons, a listed printer shows the
        // button only when the program type is -Factory, -RAD or -DQA. Otherwise Visible is left
        // unchanged and no grid cell is used.
        if (Program.ProgramType == "-Factory" || Program.ProgramType == "-RAD" || Program.ProgramType == "-DQA")
        {
          btnCharacterTest.Visible = true;
          SetBtnPosi(btnCharacterTest, true);
        }
      }
      else { btnCharacterTest.Visible = false; }

      if (GlobalConst.IsbtnCutPaper10Times.Contains(PrinterName))
      {
        btnCutterTest.Visible = true;
        SetBtnPosi(btnCutterTest, true);
      }
      else { btnCutterTest.Visible = false; }

      if (GlobalConst.IsbtnFullCutTest.Contains(PrinterName))
      {
        btnCutPaper10Times.Visible = true;
        SetBtnPosi(btnCutPaper10Times, true);
      }
      else { btnCutPaper10Times.Visible = false; }

      if (GlobalConst.IsbtnHalfCutTest.Contains(PrinterName))
      {
        btnHalfCutTest.Visible = true;
        SetBtnPosi(btnHalfCutTest, true);
      }
      else { btnHalfCutTest.Visible = false; }

      if (GlobalConst.IsbtnBarcodeTest.Contains(PrinterName))
      {
        btnBarcodeTest.Visible = true;
        SetBtnPosi(btnBarcodeTest, true);
      }
      else { btnBarcodeTest.Visible = false; }

      if (GlobalConst.IsbtnBlockPrint.Contains(PrinterName))
      {
        if (Program.ProgramType == "-Factory" || Program.ProgramType == "-RAD" || Program.ProgramType == "-DQA")
        {
          btnBlockPrint.Visible = true;
          SetBtnPosi(btnBlockPrint, true);
        }
      }
      else { btnBlockPrint.Visible = false; }

      if (GlobalConst.IsbtnPrintConfigCKSum.Contains(PrinterName))
      {
        if (Program.ProgramType == "-Factory" || Program.ProgramType == "-RAD" || Program.ProgramType == "-DQA")
        {
          btnPrintConfigCKSum.Visible = true;
          SetBtnPosi(btnPrintConfigCKSum, true);
        }
      }
      else { btnPrintConfigCKSum.Visible = false; }

      if (!GlobalConst.NIsbtnPrintText.Contains(PrinterName))
      {
        btnPrintText.Visible = true;
        SetBtnPosi(btnPrintText, true);
      }
      else { btnPrintText.Visible = false; }

      if (GlobalConst.Isbtn2DCodeTest.Contains(PrinterName))
      {
        btn2DCodeTest.Visible = true;
        SetBtnPosi(btn2DCodeTest, true);
      }
      else { btn2DCodeTest.Visible = false; }

      if (GlobalConst.IsbtnCodePageTest.Contains(PrinterName))
      {
        btnCodePageTest.Visible = true;
        SetBtnPosi(btnCodePageTest, true);
      }
      else { btnCodePageTest.Visible = false; }

      if (!GlobalConst.NIsbtnPrinterStatus.Contains(PrinterName))
      {
        btnPrinterStatus.Visible = true;
        SetBtnPosi(btnPrinterStatus, true);
      }
      else { btnPrinterStatus.Visible = false; }

      if (GlobalConst.IsbtnPrintReceipt.Contains(PrinterName))
      {
        btnPrintReceipt.Visible = true;
        SetBtnPosi(btnPrintReceipt, true);
      }
      else { btnPrintReceipt.Visible = false; }
      if (GlobalConst.IsbtnCP723.Contains(PrinterName))
      {
        btnCP723.Visible = true;
        SetBtnPosi(btnCP723, true);
      }
      else { btnCP723.Visible = false; }

      // button2 follows the same IsbtnCP723 list as btnCP723, so the two are shown or hidden
      // together.
      if (GlobalConst.IsbtnCP723.Contains(PrinterName))
      {
        button2.Visible = true;
        SetBtnPosi(button2, true);
      }
      else { button2.Visible = false; }

      if (GlobalConst.qmd.Contains(PrinterName))
      {
        button4.Visible = true;
        SetBtnPosi(button4, true);
      }
      else { button4.Visible = false; }

      // Height covers every used row plus 50 pixels: five buttons fill three rows, giving 3 * 57 +
      // 50 = 221, and four buttons give 2 * 57 + 50 = 164.
      if ((intBtnSettingIdx % 2) == 0)
      {
        this.Height = (intBtnSettingIdx / 2) * intBtnHight + 50;
      }
      else
      {
        this.Height = ((intBtnSettingIdx / 2) + 1) * intBtnHight + 50;
      }
    }

    //---CPCL-Special+TimerTick_START
    private void timer1_Tick(object sender, EventArgs e)
    {
      // The first tick after a lock copies BtnEnable, which is false, to every Button on the form,
      // then rearms the timer with BtnDelay so that the next tick enables them again. The timer
      // keeps running at that interval, and each later tick sets the buttons enabled.
      timer1.Enabled = false;

      foreach (Control control in this.Controls)
      {
          if (control is Button) {
              (control as Button).Enabled = BtnEnable;
          }
      }
      BtnEnable = true;
      timer1.Interval = BtnDelay;
      timer1.Enabled = true;
    }

    /// <summary>
    /// Waits by looping on Environment.TickCount while pumping messages with Application.DoEvents,
    /// so timer ticks and repaints happen during the wait. Clicks queued in the meantime can also
    /// run Do again before the current call returns.
    /// </summary>
    private void Delay(int MilliSecond)
    {
      int start = Environment.TickCount;
      while (Math.Abs(Environment.TickCount - start) <= MilliSecond) //毫秒
      {
        Application.DoEvents();
      }
    }
    //---CPCL-Special+TimerTick_END
  }

}
