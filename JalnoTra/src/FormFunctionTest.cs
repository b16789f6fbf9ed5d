/*
 * Main window of a printer utility. The user picks a printer in ucPrinterListWithConfigure1, and
 * the form enables or disables its buttons from the chosen model name, port type and program type.
 * Pressing a button opens a modal tool dialog for that printer. Most buttons go through Do, which
 * rebuilds the shared printer object when portChanged is set, checks port access, often queries
 * the printer protocol, and hands the printer to the chosen dialog. A list change closes the old
 * port and sets portChanged, and finally blocks close ports after most actions.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using BRITETO.ControlsInfo.Res;
using BRITETO.EntLib;
using BRITETO.EntLib.Ports;
using BRITETO.PrinterSetting;
using BRITETO.ProvideBase;
using BRITETO.Printer;
using BRITETO.Printer.Settings;

namespace JalnoTra
{
	/// <summary>
	/// Role flags such as isFactory and isCustomer decide which options are offered. GlobalConst
	/// lists matched against strPrinterName decide the per-model behaviour.
	/// </summary>
	public class FormFunctionTest : Form
	{
		[DllImport("kernel32.dll")]
		public static extern int WinExec(string exeName, int operType);

		/// <summary>
		/// Used with the verb Open plus a working directory to start external programs. The last
		/// argument is the Win32 show command: 1 shows a normal window and 0 hides it.
		/// </summary>
		[DllImport("shell32.dll")]
		public static extern int ShellExecute(IntPtr hwnd, StringBuilder lpszOp, StringBuilder lpszFile, StringBuilder lpszParams, StringBuilder lpszDir, int FsShowCmd);

		/// <summary>
		/// Protocol codes kept in WhichProtocol and printer.iWhichProtocol.
		/// </summary>
		private const int ESC_PROTOCOL = 0;

		private const int TSC_PROTOCOL = 1;

		private const int STAR_PROTOCOL = 2;

		private const int CPCL_PROTOCOL = 3;

		private const int ZPL_PROTOCOL = 4;

		/// <summary>
		/// Shared printer object built by SetCurrentPrinter and reused by every action until
		/// portChanged is set again. It is null until the first action or firmware update.
		/// </summary>
		private BasePrinter printer;

		/// <summary>
		/// Protocol code using the constants above. It is -1 until SetCurrentPrinter sets TSC or
		/// ESC, and QueryProtocol in Do and btnFWUpdate_Click overwrites it later.
		/// </summary>
		private int WhichProtocol = -1;

		/// <summary>
		/// Model name taken from the list text and wrapped in commas by
		/// CheckButtonRightsByPrinterType, e.g. list text 'P1 | USB' gives ',P1,'. It is matched
		/// against GlobalConst lists and against literal names in Do.
		/// </summary>
		private string strPrinterName = "";

		/// <summary>
		/// True by default. Only the argument constructor can clear it, when ProgramType is
		/// anything other than -Customer.
		/// </summary>
		private bool isCustomer = true;

		private bool isFactory;

		private bool isDealer;

		private bool isTechnical;

		private bool isRAD;

		private bool isDQA;

		private bool isSupportBidi;

		/// <summary>
		/// Starts true so the first action creates the printer. PrinterListChanged sets it again
		/// and SetCurrentPrinter clears it.
		/// </summary>
		private bool portChanged = true;

		/// <summary>
		/// This field and the next two hold localized messages filled by setResouresPrinter. They
		/// are refreshed when the culture changes.
		/// </summary>
		private string choicePrinter = "";

		private string choiceCom = "";

		private string communicate = "";

		/// <summary>
		/// Closed, with its asynchronous receive turned off, in Do's finally block whenever it is
		/// set.
		/// </summary>
		private IPort currentPort;

		/// <summary>
		/// Bytes gathered by DataReceivedAction; null means nothing has been gathered yet.
		/// </summary>
		private byte[] dataReceived;

		/// <summary>
		/// Set in FormFunctionTest_Load when a running server process was ended.
		/// FormFunctionTest_FormClosed restarts that server only when this flag is set.
		/// </summary>
		private bool _jkl;

		private IContainer components;

		private Button btnQuit;
		
		private MenuStrip menuStrip1;

		private ToolStripMenuItem choiceToolStripMenuItem;

		private ToolStripMenuItem englishToolStripMenuItem;

		private ToolStripMenuItem chineseToolStripMenuItem;

		private ToolStripMenuItem helpToolStripMenuItem;

		private ToolStripMenuItem helpDocumentationToolStripMenuItem;

		private ToolStripMenuItem aboutToolStripMenuItem;
		
		private ucPrinterListWithConfigure ucPrinterListWithConfigure1;

		private Button btnCodePageSetting;

		private Button btnManageImage;

		private Button btnFontDownload;

		private Button btnDownloadImageFMode;

		private Button btnFWUpdate;

		private ToolStripMenuItem PortugueseToolStripMenuItem;

		private Button btnPrinterTest;

		private Button btnAdvancedSettings;

		private GroupBox groupBox1;

		private Button btnComplexTest;

		private Button btnParameterSetting;
		
		private ToolStripMenuItem SpaishToolStripMenuItem;

		private Button btnChangeLange;

		private ToolStripMenuItem chinesehToolStripMenuItem;

		private System.IO.Ports.SerialPort comYModem;

		/// <summary>
		/// Hidden by the constructor. Its handler opens the firmware dialog with file type YMode.
		/// </summary>
		private Button button1;
		
		/// <summary>
		/// Builds the controls, loads the localized messages and clears Program.isRun, which
		/// CurrentCulture sets again just before it closes the form.
		/// </summary>
		public FormFunctionTest()
		{
			InitializeComponent();
			CultureInfo.CurrentUICulture.Name.ToString();
			setResouresPrinter();
			Program.isRun = false;
			// Subscribed after the messages are loaded. From here on, every list change closes the
			// port, sets portChanged and recomputes the button rights.
			ucPrinterListWithConfigure1.PrinterListChanged += PrinterListChanged;
			// Appends the executing assembly's version string to the title loaded from the
			// designer resources.
			Text += Assembly.GetExecutingAssembly().GetName().Version.ToString();
			menuStrip1.Visible = true;
			btnChangeLange.Visible = false;
			menuStrip1.Visible = false;
			button1.Visible = false;
		}

		/// <summary>
		/// The role flags change only when args is non-empty, and they are read from
		/// Program.ProgramType, not from args. Each flag is an exact comparison. For example,
		/// ProgramType '-Dealer' sets isDealer true and isCustomer false, while an unrecognized
		/// value leaves every flag false.
		/// </summary>
		public FormFunctionTest(string[] args)
			: this()
		{
			if (args != null && args.Length > 0)
			{
				isFactory = Program.ProgramType == "-Factory";
				isDealer = Program.ProgramType == "-Dealer";
				isTechnical = Program.ProgramType == "-Technical";
				isCustomer = Program.ProgramType == "-Customer";
				isRAD = Program.ProgramType == "-RAD";
				isDQA = Program.ProgramType == "-DQA";
			}
		}

		/// <summary>
		/// Click handler shared by eight buttons, with sender selecting the dialog. It shows
		/// choicePrinter when nothing is selected and choiceCom when the port cannot be claimed;
		/// otherwise it passes the printer to a modal dialog. Exceptions go to the provider's
		/// handler. The finally block closes ports for every button except btnParameterSetting.
		/// </summary>
		private void Do(object sender, EventArgs e)
		{
			try
			{
				if (!ucPrinterListWithConfigure1.SelectedPrinter())
				{
					MessageBox.Show(choicePrinter);
				}
				else
				{
					// The printer is rebuilt only after a list change; otherwise the previous
					// object and its port settings are reused.
					if (portChanged)
					{
						SetCurrentPrinter();
					}
					string key = ucPrinterListWithConfigure1.lstPrinter.SelectedValue.ToString().Trim();
					_ = ucPrinterListWithConfigure1.dtPrinters.Select("ID='" + key.Replace("'", "''") + "'")[0];
					// Captured here so the image and font branches can refuse printers without
					// two-way communication.
					isSupportBidi = printer.SupportBidi;
					if (!printer.CanClaimPort)
					{
						MessageBox.Show(choiceCom);
					}
					else
					{
						// The test and advanced dialogs get WhichProtocol as it stands, i.e. the
						// value from SetCurrentPrinter or from the last query, because these two
						// branches do not query it.
						if (sender == btnPrinterTest)
						{
							new FormPrinterTest(printer, strPrinterName)
							{
								WhichProtocol = WhichProtocol,
								IsFactory = isFactory,
								IsCustomer = isCustomer,
								IsRAD = isRAD,
								IsTechnical = isTechnical
							}.ShowDialog();
						}
						else if (sender == btnAdvancedSettings)
						{
							new FormAdvancedSettings(printer, strPrinterName, WhichProtocol)
							{
								IsFactory = isFactory,
								IsDealer = isDealer
							}.ShowDialog();
						}
						else if (sender == btnParameterSetting)
						{
							// These four model groups are tested before QueryProtocol runs and
							// return early. The finally block still runs, but it leaves the port
							// open because sender is btnParameterSetting.
							if (GlobalConst.HT_ParameterSetting.Contains(strPrinterName))
							{
								FormSetting_HT formSetting_HT = new FormSetting_HT();
								formSetting_HT.SetPrinter(printer);
								formSetting_HT.ShowDialog();
								return;
							}
							if (GlobalConst.HD100_ParameterSetting.Contains(strPrinterName))
							{
								FormSetting_HD100 formSetting_HD100 = new FormSetting_HD100();
								formSetting_HD100.SetPrinter(printer);
								formSetting_HD100.ShowDialog();
								return;
							}
							if (GlobalConst.HLP106B_ParameterSetting.Contains(strPrinterName))
							{
								FormSetting_106B_Seagull formSetting_106B_Seagull = new FormSetting_106B_Seagull();
								// The protocol is fixed to the TSC code for this dialog instead of
								// a queried value.
								formSetting_106B_Seagull.WhichProtocol = TSC_PROTOCOL;
								formSetting_106B_Seagull.IsFactory = isFactory;
								formSetting_106B_Seagull.SetPrinter(printer);
								formSetting_106B_Seagull.ShowDialog();
								return;
							}
							if (GlobalConst.HLP106B_SF_ParameterSetting.Contains(strPrinterName))
							{
								FormSetting_106B_SF formSetting_106B_SF = new FormSetting_106B_SF();
								formSetting_106B_SF.WhichProtocol = TSC_PROTOCOL;
								formSetting_106B_SF.IsFactory = isFactory;
								formSetting_106B_SF.SetPrinter(printer);
								formSetting_106B_SF.ShowDialog();
								return;
							}
							// From here on the dialog choice uses the queried protocol. Non-TCPIP
							// ports get a ReadTimeout of 500, while TCPIP ports keep their own
							// timeout.
							WhichProtocol = printer.QueryProtocol();
							if (printer.PortType != "TCPIP")
							{
								printer.ReadTimeout = 500;
							}
							if (GlobalConst.EII_ParameterSetting.Contains(strPrinterName))
							{
								// For Star-capable models currently in Star mode, escModeCommand
								// is sent before the dialog and starModeCommand after it, opening
								// the port first if needed. The two arrays differ only in their
								// last byte, 0 before and 1 after. Keep the writes paired so the
								// printer ends the dialog as it began.
								if (GlobalConst.StarProtocol.Contains(strPrinterName) && WhichProtocol == STAR_PROTOCOL)
								{
									if (!printer.IsPortOpen)
									{
										printer.OpenPort();
									}
									byte[] escModeCommand = new byte[4]
									{
										27,
										27,
										128,
										0
									};
									printer.WriteData(escModeCommand, 4);
								}
								// The dialog receives the queried protocol code, which is the Star
								// code in the paired-command case above.
								FormSetting_MPT_EII formSetting_MPT_EII = new FormSetting_MPT_EII(WhichProtocol);
								formSetting_MPT_EII.IsCustomer = isCustomer;
								formSetting_MPT_EII.SetPrinter(printer);
								formSetting_MPT_EII.ShowDialog();
								if (GlobalConst.StarProtocol.Contains(strPrinterName) && WhichProtocol == STAR_PROTOCOL)
								{
									if (!printer.IsPortOpen)
									{
										printer.OpenPort();
									}
									byte[] starModeCommand = new byte[4]
									{
										27,
										27,
										128,
										1
									};
									printer.WriteData(starModeCommand, 4);
								}
							}
							else if (GlobalConst.SM_L300_ParameterSetting.Contains(strPrinterName))
							{
								// Same before-and-after command pair as the branch above, around
								// this model group's dialog.
								if (GlobalConst.StarProtocol.Contains(strPrinterName) && WhichProtocol == STAR_PROTOCOL)
								{
									if (!printer.IsPortOpen)
									{
										printer.OpenPort();
									}
									byte[] escModeCommand = new byte[4]
									{
										27,
										27,
										128,
										0
									};
									printer.WriteData(escModeCommand, 4);
								}
								FormSetting_SM_L300 formSetting_SM_L300 = new FormSetting_SM_L300(WhichProtocol);
								formSetting_SM_L300.IsCustomer = isCustomer;
								formSetting_SM_L300.SetPrinter(printer);
								formSetting_SM_L300.ShowDialog();
								if (GlobalConst.StarProtocol.Contains(strPrinterName) && WhichProtocol == STAR_PROTOCOL)
								{
									if (!printer.IsPortOpen)
									{
										printer.OpenPort();
									}
									byte[] starModeCommand = new byte[4]
									{
										27,
										27,
										128,
										1
									};
									printer.WriteData(starModeCommand, 4);
								}
							}
							else if (strPrinterName.Contains("SMP-M250,"))
							{
								FormSetting_M240 formSetting_M240 = new FormSetting_M240();
								formSetting_M240.IsCustomer = isCustomer;
								formSetting_M240.SetPrinter(printer);
								formSetting_M240.ShowDialog();
							}
							else if (strPrinterName.Contains("MPD2,"))
							{
								FormSetting_MPD2 formSetting_MPD2 = new FormSetting_MPD2();
								formSetting_MPD2.IsCustomer = isCustomer;
								formSetting_MPD2.SetPrinter(printer);
								formSetting_MPD2.ShowDialog();
							}
							else if (strPrinterName.Contains("MPT-II(BT4.0),"))
							{
								FormSetting_MPT2BT4 formSetting_MPT2BT4 = new FormSetting_MPT2BT4();
								formSetting_MPT2BT4.IsCustomer = isCustomer;
								formSetting_MPT2BT4.SetPrinter(printer);
								formSetting_MPT2BT4.ShowDialog();
							}
							else if (strPrinterName.Contains("MPT-II,") || strPrinterName.Contains("MPT-III,") || strPrinterName.Contains("M-2,"))
							{
								FormSetting_MPT23 formSetting_MPT23 = new FormSetting_MPT23();
								formSetting_MPT23.IsCustomer = isCustomer;
								formSetting_MPT23.SetPrinter(printer);
								formSetting_MPT23.ShowDialog();
							}
							else if (strPrinterName.Contains("MPTII-LV,") || strPrinterName.Contains("M-1,"))
							{
								FormSetting_MPT2_LV formSetting_MPT2_LV = new FormSetting_MPT2_LV();
								formSetting_MPT2_LV.IsCustomer = isCustomer;
								formSetting_MPT2_LV.SetPrinter(printer);
								formSetting_MPT2_LV.ShowDialog();
							}
							else if (strPrinterName.Contains("SMP-M240L,"))
							{
								FormSetting_SMP_240L formSetting_SMP_240L = new FormSetting_SMP_240L();
								formSetting_SMP_240L.IsCustomer = isCustomer;
								formSetting_SMP_240L.SetPrinter(printer);
								formSetting_SMP_240L.ShowDialog();
							}
							else if (strPrinterName.Contains("MLP2,") || strPrinterName.Contains("M-5,") || strPrinterName.Contains("MLP58A,"))
							{
								FormSetting_MLP2 formSetting_MLP2 = new FormSetting_MLP2();
								formSetting_MLP2.IsCustomer = isCustomer;
								formSetting_MLP2.SetPrinter(printer);
								formSetting_MLP2.ShowDialog();
							}
							else if (GlobalConst.MPT8_ParameterSetting.Contains(strPrinterName))
							{
								FormSetting_MPT8 formSetting_MPT8 = new FormSetting_MPT8();
								formSetting_MPT8.IsCustomer = isCustomer;
								formSetting_MPT8.SetPrinter(printer);
								formSetting_MPT8.ShowDialog();
							}
							else if (GlobalConst.E200_ParameterSetting.Contains(strPrinterName))
							{
								FormSetting_E200 formSetting_E200 = new FormSetting_E200();
								formSetting_E200.SetPrinter(printer);
								formSetting_E200.ShowDialog();
							}
							else if (GlobalConst.A300_ParameterSetting.Contains(strPrinterName))
							{
								FormSetting_A300 formSetting_A300 = new FormSetting_A300();
								formSetting_A300.SetPrinter(printer);
								formSetting_A300.ShowDialog();
							}
							else if (GlobalConst.kongkam.Contains(strPrinterName))
							{
								FormSetting_A300S formSetting_A300S = new FormSetting_A300S();
								formSetting_A300S.SetPrinter(printer);
								formSetting_A300S.ShowDialog();
							}
							else if (GlobalConst.M601_ParameterSetting.Contains(strPrinterName))
							{
								FormSetting_M601 formSetting_M601 = new FormSetting_M601();
								formSetting_M601.SetPrinter(printer);
								formSetting_M601.ShowDialog();
							}
							else if (GlobalConst.T300_ParameterSetting.Contains(strPrinterName))
							{
								FormSetting_T300 formSetting_T300 = new FormSetting_T300();
								formSetting_T300.SetPrinter(printer);
								formSetting_T300.IsCustomer = isCustomer;
								formSetting_T300.ShowDialog();
							}
							else if (GlobalConst.LPG4_ParameterSetting.Contains(strPrinterName))
							{
								FormSetting_118_Seagull formSetting_118_Seagull = new FormSetting_118_Seagull();
								formSetting_118_Seagull.WhichProtocol = TSC_PROTOCOL;
								formSetting_118_Seagull.IsFactory = isFactory;
								formSetting_118_Seagull.SetPrinter(printer);
								formSetting_118_Seagull.ShowDialog();
							}
							else if (GlobalConst.KM108_ParameterSetting.Contains(strPrinterName))
							{
								FormSetting_KM108 formSetting_KM108 = new FormSetting_KM108();
								// This branch, like a few others, passes printer.TSC_Protocol
								// rather than the TSC_PROTOCOL constant or the queried code.
								formSetting_KM108.WhichProtocol = printer.TSC_Protocol;
								formSetting_KM108.IsFactory = isFactory;
								formSetting_KM108.SetPrinter(printer);
								formSetting_KM108.ShowDialog();
							}
							else if (GlobalConst.KM108_HasBT.Contains(strPrinterName))
							{
								FormSetting_KM108BT formSetting_KM108BT = new FormSetting_KM108BT();
								formSetting_KM108BT.IsFactory = isFactory;
								formSetting_KM108BT.SetPrinter(printer);
								formSetting_KM108BT.ShowDialog();
							}
							else if (GlobalConst.KM118BT_ParameterSetting.Contains(strPrinterName))
							{
								FormSetting_KM118BT formSetting_KM118BT = new FormSetting_KM118BT();
								formSetting_KM118BT.WhichProtocol = TSC_PROTOCOL;
								formSetting_KM118BT.IsFactory = isFactory;
								formSetting_KM118BT.SetPrinter(printer);
								formSetting_KM118BT.ShowDialog();
							}
							else if (GlobalConst.LPG4_NoEthernet_ParameterSetting.Contains(strPrinterName))
							{
								FormSetting_LPG4NoNet formSetting_LPG4NoNet = new FormSetting_LPG4NoNet();
								formSetting_LPG4NoNet.WhichProtocol = printer.TSC_Protocol;
								formSetting_LPG4NoNet.IsFactory = isFactory;
								formSetting_LPG4NoNet.SetPrinter(printer);
								formSetting_LPG4NoNet.ShowDialog();
							}
							else if (GlobalConst.R42_ParameterSetting.Contains(strPrinterName))
							{
								FormSetting_R42_Seagull formSetting_R42_Seagull = new FormSetting_R42_Seagull();
								formSetting_R42_Seagull.WhichProtocol = TSC_PROTOCOL;
								formSetting_R42_Seagull.IsCustomer = isCustomer;
								formSetting_R42_Seagull.SetPrinter(printer);
								formSetting_R42_Seagull.ShowDialog();
							}
							else if (GlobalConst.N41_ParameterSetting.Contains(strPrinterName))
							{
								FormSetting_N41 formSetting_N41 = new FormSetting_N41();
								formSetting_N41.WhichProtocol = TSC_PROTOCOL;
								formSetting_N41.IsCustomer = isCustomer;
								formSetting_N41.SetPrinter(printer);
								formSetting_N41.ShowDialog();
							}
							else if (GlobalConst.D21_ParameterSetting.Contains(strPrinterName))
							{
								FormSetting_D21 formSetting_D21 = new FormSetting_D21();
								formSetting_D21.SetPrinter(printer);
								formSetting_D21.ShowDialog();
							}
							else if (GlobalConst.kidks93d.Contains(strPrinterName))
							{
								FormSetting_D31S formSetting_D31S = new FormSetting_D31S();
								formSetting_D31S.SetPrinter(printer);
								formSetting_D31S.ShowDialog();
							}
							else if (GlobalConst.DL886_ParameterSetting.Contains(strPrinterName))
							{
								FormSetting_DL886 formSetting_DL886 = new FormSetting_DL886();
								formSetting_DL886.SetPrinter(printer);
								formSetting_DL886.ShowDialog();
							}
							else if (GlobalConst.DL886W_ParameterSetting.Contains(strPrinterName))
							{
								FormSetting_DL886W formSetting_DL886W = new FormSetting_DL886W();
								formSetting_DL886W.SetPrinter(printer);
								formSetting_DL886W.ShowDialog();
							}
							else if (GlobalConst.HD_ParameterSetting.Contains(strPrinterName))
							{
								FormSetting_HD formSetting_HD = new FormSetting_HD();
								formSetting_HD.SetPrinter(printer);
								formSetting_HD.ShowDialog();
							}
							else if (GlobalConst.HLP106S_UE_ParameterSetting.Contains(strPrinterName))
							{
								FormSetting_SF106S formSetting_SF106S = new FormSetting_SF106S();
								formSetting_SF106S.SetPrinter(printer);
								formSetting_SF106S.ShowDialog();
							}
							else if (GlobalConst.SM_S.Contains(strPrinterName))
							{
								FormSetting_ShangMi formSetting_ShangMi = new FormSetting_ShangMi();
								formSetting_ShangMi.SetPrinter(printer);
								formSetting_ShangMi.ShowDialog();
							}
							else if (GlobalConst.DL_801_ParameterSetting.Contains(strPrinterName))
							{
								new FormSetting_Deli_801(printer).ShowDialog();
							}
							else if (GlobalConst.xkcieno.Contains(strPrinterName))
							{
								FormSetting_TP80BE formSetting_TP80BE = new FormSetting_TP80BE(printer);
								formSetting_TP80BE.ShowDialog();
							}
							else if (GlobalConst.DL_581_ParameterSetting.Contains(strPrinterName))
							{
								new FormSetting_Deli_581(printer).ShowDialog();
							}
							else if (GlobalConst.PAT_POS.Contains(strPrinterName))
							{
								FormSetting_PAT formSetting_PAT = new FormSetting_PAT();
								formSetting_PAT.SetPrinter(printer);
								formSetting_PAT.ShowDialog();
							}
							else if (GlobalConst.AnQing.Contains(strPrinterName))
							{
								FormSetting_VL formSetting_VL = new FormSetting_VL();
								formSetting_VL.SetPrinter(printer);
								formSetting_VL.ShowDialog();
							}
							else if (GlobalConst.Protech_ParameterSetting.Contains(strPrinterName))
							{
								FormSetting_Protech formSetting_Protech = new FormSetting_Protech();
								formSetting_Protech.SetPrinter(printer);
								formSetting_Protech.ShowDialog();
							}
							else if (GlobalConst.DL_888CParameterSetting.Contains(strPrinterName))
							{
								FormSetting_DL888C formSetting_DL888C = new FormSetting_DL888C();
								formSetting_DL888C.WhichProtocol = printer.TSC_Protocol;
								formSetting_DL888C.IsFactory = isFactory;
								formSetting_DL888C.SetPrinter(printer);
								formSetting_DL888C.ShowDialog();
							}
							else if (GlobalConst.PPTII_Serial.Contains(strPrinterName))
							{
								FormDIPSettingPPTII_A formDIPSettingPPTII_A = new FormDIPSettingPPTII_A();
								formDIPSettingPPTII_A.SetPrinter(printer);
								formDIPSettingPPTII_A.ShowDialog();
							}
							else if (GlobalConst.HD5880_ParameterSetting.Contains(strPrinterName))
							{
								FormSetting_HD5880 formSetting_HD5880 = new FormSetting_HD5880();
								formSetting_HD5880.SetPrinter(printer);
								formSetting_HD5880.ShowDialog();
							}
							else if (GlobalConst.TP80_ParameterSetting.Contains(strPrinterName))
							{
								FormSetting_TP80 formSetting_TP80 = new FormSetting_TP80(printer);
								formSetting_TP80.ShowDialog();
							}
							else if (GlobalConst.HS_B_ParameterSetting.Contains(strPrinterName))
							{
								FormSetting_PM271 formSetting_PM271 = new FormSetting_PM271();
								formSetting_PM271.SetPrinter(printer);
								formSetting_PM271.ShowDialog();
							}
							else if (GlobalConst.HS_B_381_ParameterSetting.Contains(strPrinterName))
							{
								FormSetting_PM381 formSetting_PM381 = new FormSetting_PM381();
								formSetting_PM381.SetPrinter(printer);
								formSetting_PM381.ShowDialog();
							}
							else if (GlobalConst.FJ_ParameterSetting.Contains(strPrinterName))
							{
								FormSetting_FJ formSetting_FJ = new FormSetting_FJ(printer);
								formSetting_FJ.ShowDialog();
							}
							else if (GlobalConst.IsbtnMPT725ParaSet.Contains(strPrinterName))
							{
								FormSetting_MPT725 formSetting_MPT725 = new FormSetting_MPT725();
								formSetting_MPT725.SetPrinter(printer);
								formSetting_MPT725.ShowDialog();
							}
							else if (GlobalConst.KM218BT_ParameterSetting.Contains(strPrinterName))
							{
								FormSetting_KM218BT formSetting_KM218BT = new FormSetting_KM218BT();
								formSetting_KM218BT.WhichProtocol = printer.TSC_Protocol;
								formSetting_KM218BT.IsCustomer = isCustomer;
								formSetting_KM218BT.SetPrinter(printer);
								formSetting_KM218BT.ShowDialog();
							}
							else
							{
								// Fallback for models in none of the lists above. The dialog may
								// change the protocol, and its value is copied back into
								// WhichProtocol after it closes.
								FormSetting_Seagull formSetting_Seagull = new FormSetting_Seagull();
								formSetting_Seagull.WhichProtocol = WhichProtocol;
								formSetting_Seagull.SetPrinter(printer);
								formSetting_Seagull.ShowDialog();
								WhichProtocol = formSetting_Seagull.WhichProtocol;
							}
						}
						else
						{
							// Every remaining button queries the protocol first, so each of these
							// actions sees the printer's current mode.
							WhichProtocol = printer.QueryProtocol();
							if (sender == btnComplexTest)
							{
								Program.isBRITETOPrinterTest = false;
								if (Program.isBRITETOPrinterTest)
								{
									FormPrintText formPrintText = new FormPrintText(Program.isUS);
									formPrintText.SetPrinter(printer);
									formPrintText.ShowDialog();
								}
								else
								{
									FormPrintText2 formPrintText2 = new FormPrintText2(Program.isUS);
									formPrintText2.SetPrinter(printer);
									formPrintText2.ShowDialog();
								}
							}
							else if (sender == btnManageImage)
							{
								// Image management needs two-way communication (SupportBidi) and
								// is refused for the TSC protocol.
								if (!isSupportBidi)
								{
									MessageBox.Show(MyResources.JustSupportComPort);
								}
								else
								{
									if (printer.iWhichProtocol == TSC_PROTOCOL)
									{
										MessageBox.Show(MyResources.NoTSCFunction);
										return;
									}
									// Worked case: a Star-capable model that starts in ESC (0) is
									// set to Star (2) and sent starModeCommand, then after the
									// dialog is set back to 0 and sent escModeCommand. A model
									// that starts in Star is not switched either way.
									int savedProtocol = printer.iWhichProtocol;
									if (GlobalConst.StarProtocol.Contains(strPrinterName) && printer.iWhichProtocol == ESC_PROTOCOL)
									{
										if (!printer.IsPortOpen)
										{
											printer.OpenPort();
										}
										printer.iWhichProtocol = STAR_PROTOCOL;
										byte[] starModeCommand = new byte[4]
										{
											27,
											27,
											128,
											1
										};
										printer.WriteData(starModeCommand, 4);
									}
									FormManageImages formManageImages = new FormManageImages();
									ucPrinterListWithConfigure1.lstPrinter.SelectedValue.ToString().Trim();
									formManageImages.SetPrinter(printer, false, printer.iWhichProtocol);
									formManageImages.ShowDialog();
									if (GlobalConst.StarProtocol.Contains(strPrinterName) && savedProtocol == ESC_PROTOCOL)
									{
										if (!printer.IsPortOpen)
										{
											printer.OpenPort();
										}
										printer.iWhichProtocol = ESC_PROTOCOL;
										byte[] escModeCommand = new byte[4]
										{
											27,
											27,
											128,
											0
										};
										printer.WriteData(escModeCommand, 4);
									}
								}
							}
							else if (sender == btnDownloadImageFMode)
							{
								// Only the ESC code reaches the download dialog. TSC gets its own
								// message, and every other code, including CPCL and ZPL, gets the
								// Star message.
								if (WhichProtocol == ESC_PROTOCOL)
								{
									FormDownloadImages formDownloadImages = new FormDownloadImages(printer, true, WhichProtocol);
									formDownloadImages.ShowDialog();
								}
								else if (WhichProtocol == TSC_PROTOCOL)
								{
									MessageBox.Show(MyResources.NoTSCFunction);
								}
								else
								{
									MessageBox.Show(MyResources.NoSTARFunction);
								}
							}
							else if (sender == btnFontDownload)
							{
								// The model-specific font dialogs come first and open the port
								// whenever printer exists, without the bidi check applied further
								// down.
								if (GlobalConst.IsGDS.Contains(strPrinterName))
								{
									if (printer != null)
									{
										printer.OpenPort();
									}
									FormDownloadFonts formDownloadFonts = new FormDownloadFonts(printer, "DownloadGDSFont");
									formDownloadFonts.ShowDialog();
								}
								else if (GlobalConst.YivMox2.Contains(strPrinterName))
								{
									if (printer != null)
									{
										printer.OpenPort();
									}
									// GlobalConst.Idlft is set before this dialog opens and is not
									// reset here.
									GlobalConst.Idlft = true;
									new FormDownloadFonts(printer, "ghtybn").ShowDialog();
								}
								else if (printer.PortType == "COM" && GlobalConst.PPTII_A_Series.Contains(strPrinterName) && !ucPrinterListWithConfigure1.lstPrinter.Text.ToString().Contains("115200"))
								{
									MessageBox.Show(MyResources.Set115200);
								}
								else if (!isSupportBidi)
								{
									MessageBox.Show(MyResources.JustSupportComPort);
								}
								else
								{
									// Font transfers use a longer ReadTimeout of 1000 on non-TCPIP
									// ports.
									if (printer.PortType != "TCPIP")
									{
										printer.ReadTimeout = 1000;
									}
									// ESC and CPCL share the default font dialog. The Star code
									// switches the printer to ESC around the dialog. Any other
									// code uses the constructor form with an empty name and true.
									if (WhichProtocol == ESC_PROTOCOL || WhichProtocol == CPCL_PROTOCOL)
									{
										new FormDownloadFonts(printer).ShowDialog();
									}
									else if (WhichProtocol == STAR_PROTOCOL)
									{
										// The switch to ESC happens only for Star-capable models.
										// The switch back tests savedProtocol, i.e.
										// printer.iWhichProtocol before the change, not the
										// queried WhichProtocol, and it does not recheck the Star
										// model list.
										int savedProtocol = printer.iWhichProtocol;
										if (GlobalConst.StarProtocol.Contains(strPrinterName))
										{
											if (!printer.IsPortOpen)
											{
												printer.OpenPort();
											}
											printer.iWhichProtocol = ESC_PROTOCOL;
											byte[] escModeCommand = new byte[4]
											{
												27,
												27,
												128,
												0
											};
											printer.WriteData(escModeCommand, 4);
										}
										new FormDownloadFonts(printer).ShowDialog();
										if (savedProtocol == STAR_PROTOCOL)
										{
											if (!printer.IsPortOpen)
											{
												printer.OpenPort();
											}
											printer.iWhichProtocol = STAR_PROTOCOL;
											byte[] starModeCommand = new byte[4]
											{
												27,
												27,
												128,
												1
											};
											printer.WriteData(starModeCommand, 4);
										}
									}
									else
									{
										new FormDownloadFonts(printer, "", true).ShowDialog();
									}
								}
							}
							else if (sender == btnCodePageSetting)
							{
								// Code-page setting is allowed for every protocol code except TSC,
								// and the dialog receives the queried code.
								if (WhichProtocol == TSC_PROTOCOL)
								{
									MessageBox.Show(MyResources.NoTSCFunction);
								}
								else
								{
									FormCodeTableSetting formCodeTableSetting = new FormCodeTableSetting();
									formCodeTableSetting.SetPrinter(printer);
									formCodeTableSetting.WhichProtocol = WhichProtocol;
									formCodeTableSetting.ShowDialog();
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception from the steps above goes to the shared handler instead of
				// escaping the Click event. The finally block below still runs.
				CurrentProvider.ExceptionHandler.ProcessException(this, ex);
			}
			finally
			{
				// Parameter-setting dialogs leave the printer port open. Every other button closes
				// both the printer port and currentPort, and turns off asynchronous receive on
				// currentPort.
				if (sender != btnParameterSetting)
				{
					if (printer != null && printer.IsPortOpen)
					{
						printer.ClosePort();
					}
					if (currentPort != null)
					{
						if (currentPort.IsOpen)
						{
							currentPort.ClosePort();
						}
						currentPort.ReceiveDataAsync = false;
					}
				}
			}
		}

		/// <summary>
		/// Copies the three messages from MyResources. CurrentCulture calls it again so they follow
		/// the new language.
		/// </summary>
		private void setResouresPrinter()
		{
			choicePrinter = MyResources.choicePrinter;
			choiceCom = MyResources.choiceCom;
			communicate = MyResources.communicate;
		}

		private void SetCurrentPort()
		{
			IPortSettings currentPortSettings = ucPrinterListWithConfigure1.GetCurrentPortSettings();
			currentPort = PortUtility.CreatePortObjectFromPortSettins(currentPortSettings);
			dataReceived = null;
			currentPort.Error += port_ErrorReceived;
			portChanged = false;
		}

		/// <summary>
		/// Closes the old printer's port before marking portChanged, so the next action builds a
		/// new printer, then updates the buttons for the new selection.
		/// </summary>
		private void PrinterListChanged(object sender, EventArgs e)
		{
			try
			{
				if (printer != null)
				{
					printer.ClosePort();
				}
				portChanged = true;
				CheckButtonRightsByPrinterType();
			}
			catch (Exception ex)
			{
				CurrentProvider.ExceptionHandler.ProcessException(this, ex);
			}
		}

		/// <summary>
		/// Builds printer from the selected type and port settings. CheckButtonRightsByPrinterType
		/// must run after printer is assigned, because it sets CanCheckConnected only for a
		/// non-null printer. It must also run before the protocol line, because it recomputes
		/// strPrinterName. The starting protocol is TSC for names in TSPL_PrinterList and ESC for
		/// all others.
		/// </summary>
		private void SetCurrentPrinter()
		{
			printer = PrinterUtility.CreatePrinterObject(ucPrinterListWithConfigure1.GetCurrentPrinterType());
			printer.SetPortsettings(ucPrinterListWithConfigure1.GetCurrentPortSettings());
			if (printer.PortType != "TCPIP")
			{
				printer.ReadTimeout = 500;
			}
			// The connect test is disabled for models in NIsHaveConnectTestPrinterList. This
			// lookup uses the bare name before the first '|', e.g. 'P1' from 'P1 | USB', without
			// the commas that strPrinterName carries.
			ucPrinterListWithConfigure1.btnConnectTest.Enabled = !GlobalConst.NIsHaveConnectTestPrinterList.Contains(ucPrinterListWithConfigure1.lstPrinter.Text.Split(new char[1]
			{
				'|'
			})[0].Trim());
			CheckButtonRightsByPrinterType();
			// Only a starting guess: the actions in Do and the firmware update replace it with
			// QueryProtocol.
			WhichProtocol = (GlobalConst.TSPL_PrinterList.Contains(strPrinterName) ? TSC_PROTOCOL : ESC_PROTOCOL);
			portChanged = false;
		}

		private void printerDataReceived(BRITETO.EntLib.Ports.DataReceivedEventArgs args)
		{
			btnQuit.Invoke(new MethodInvoker(delegate
			{
				DataReceivedAction(args.BytesReceived);
			}));
		}

		/// <summary>
		/// Appends each chunk to dataReceived, which keeps growing until it is set to null. For
		/// example, 3 held bytes plus 2 new ones give a 5-byte array with the old bytes first.
		/// </summary>
		private void DataReceivedAction(byte[] data)
		{
			byte[] readBuffer = new byte[16];
			int bytesRead = 0;
			// Only when the event carries no bytes is the port read, and the chunk is built from that read's count.
			if (data == null || data.Length == 0)
			{
				// At most 16 bytes are read, and only the first bytesRead of them are copied into
				// the chunk.
				bytesRead = currentPort.ReadData(readBuffer, 0, 16);
				data = new byte[bytesRead];
				for (int i = 0; i < bytesRead; i++)
				{
					data[i] = readBuffer[i];
				}
			}
			// The first chunk becomes the buffer itself, without a copy.
			if (dataReceived == null)
			{
				dataReceived = data;
				return;
			}
			byte[] joined = new byte[dataReceived.Length + data.Length];
			for (int j = 0; j < dataReceived.Length; j++)
			{
				joined[j] = dataReceived[j];
			}
			for (int k = 0; k < data.Length; k++)
			{
				joined[dataReceived.Length + k] = data[k];
			}
			dataReceived = joined;
		}

		private void port_ErrorReceived(object sender, EventArgs e)
		{
			btnQuit.Invoke(new MethodInvoker(delegate
			{
				portErrorAction(e);
			}));
		}

		/// <summary>
		/// Reports a port error through the shared handler, using the localized communicate text
		/// followed by the event arguments' ToString.
		/// </summary>
		private void portErrorAction(EventArgs e)
		{
			CurrentProvider.ExceptionHandler.ProcessException(this, new ExceptionData(new Exception(), communicate + e.ToString(), ExceptionAction.All));
		}

		private void btnQuit_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Sets both the culture and the UI culture of the current thread, reloads the messages,
		/// sets Program.isRun and closes the form. The constructor clears isRun again whenever the
		/// form is built.
		/// </summary>
		private void CurrentCulture(string culture)
		{
			Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
			Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
			setResouresPrinter();
			Refresh();
			Program.isRun = true;
			Close();
		}

		private void englishToolStripMenuItem_Click(object sender, EventArgs e)
		{
			string culture = "en-US";
			CurrentCulture(culture);
		}

		private void chineseToolStripMenuItem_Click(object sender, EventArgs e)
		{
			string culture = "zh-CN";
			CurrentCulture(culture);
		}

		private void chinesehToolStripMenuItem_Click(object sender, EventArgs e)
		{
			string culture = "zh-TW";
			CurrentCulture(culture);
		}
		
		private void PortugueseToolStripMenuItem_Click(object sender, EventArgs e)
		{
			string culture = "pt-BR";
			CurrentCulture(culture);
		}
		
		private void SpaishToolStripMenuItem_Click(object sender, EventArgs e)
		{
			string culture = "es-VE";
			CurrentCulture(culture);
		}

		/// <summary>
		/// The culture depends on which menu item's text the button caption contains. zh-TW is
		/// tested first, then en-US, and any other caption falls back to zh-CN.
		/// </summary>
		private void btnChangeLange_Click(object sender, EventArgs e)
		{
			string culture;
			if (btnChangeLange.Text.Contains(chinesehToolStripMenuItem.Text))
			{
				culture = "zh-TW";
			}
			else if (btnChangeLange.Text.Contains(englishToolStripMenuItem.Text))
			{
				culture = "en-US";
			}
			else
			{
				culture = "zh-CN";
			}
			CurrentCulture(culture);
		}

		/// <summary>
		/// Help opens without blocking, in the current UI culture, e.g. 'pt-BR' after the
		/// Portuguese menu item.
		/// </summary>
		private void helpDocumentationToolStripMenuItem_Click(object sender, EventArgs e)
		{
			string name = Thread.CurrentThread.CurrentUICulture.Name.ToString();
			new FormPrinterTestHelp(name).Show();
		}

		private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			FormPrinterTestAbout formPrinterTestAbout = new FormPrinterTestAbout();
			formPrinterTestAbout.Show();
		}

		/// <summary>
		/// Publishes the factory and DQA roles to GlobalConst and sets the buttons and connect test
		/// for the initial selection. It then ends any running process with the server name and
		/// records in _jkl that one was ended.
		/// </summary>
		private void FormFunctionTest_Load(object sender, EventArgs e)
		{
			GlobalConst.IsFactory = Program.ProgramType == "-Factory";
			GlobalConst.IsDQA = Program.ProgramType == "-DQA";
			CheckButtonRightsByPrinterType();
			ucPrinterListWithConfigure1.btnConnectTest.Enabled = !GlobalConst.NIsHaveConnectTestPrinterList.Contains(ucPrinterListWithConfigure1.lstPrinter.Text.Split(new char[1]
			{
				'|'
			})[0].Trim());
			// Each process returned for the name is killed, and _jkl is set so the form restarts
			// the server when it closes.
			Process[] processes = Process.GetProcessesByName("DALNERIXServer");
			foreach (Process process in processes)
			{
				if (process.ProcessName == "DALNERIXServer")
				{
					_jkl = true;
					process.Kill();
				}
			}
		}

		/// <summary>
		/// Derives strPrinterName and the port type from list text shaped 'name | port | ...', then
		/// sets each button's Enabled from GlobalConst lists. For example, 'P1 | COM | 9600' gives
		/// ',P1,' and 'COM'. Empty text gives ',,' and an empty port type, while non-empty text
		/// without a '|' throws at the [1] index.
		/// </summary>
		private void CheckButtonRightsByPrinterType()
		{
			strPrinterName = "," + ucPrinterListWithConfigure1.lstPrinter.Text.Split(new char[1]
			{
				'|'
			})[0].Trim() + ",";
			// Stays empty when the list text is blank, so no port-specific rule below can match.
			string portType = string.Empty;
			if (ucPrinterListWithConfigure1.lstPrinter.Text.Trim().Length > 0)
			{
				portType = ucPrinterListWithConfigure1.lstPrinter.Text.Split(new char[1]
				{
					'|'
				})[1].Trim();
			}
			if (printer != null)
			{
				// Connected checks are allowed unless the model is in the no-test list. Bidi
				// printers and PPTII serial models are allowed even then.
				ucPrinterListWithConfigure1.CanCheckConnected = (!GlobalConst.NIsHaveConnectTestPrinterList.Contains(strPrinterName) || printer.SupportBidi || GlobalConst.PPTII_Serial.Contains(strPrinterName));
			}
			// For YModem firmware models the port decides: USB always enables the button, COM only
			// for the COM list, and other ports disable it. Models outside both lists use the
			// NIsbtnDFU exclusion list instead.
			if (ucPrinterListWithConfigure1.lstPrinter.Text != "" && (GlobalConst.DFU_YModemCOM.Contains(strPrinterName) || GlobalConst.DFU_YModemUSB.Contains(strPrinterName)))
			{
				btnFWUpdate.Enabled = (portType == "USB" || (portType == "COM" && GlobalConst.DFU_YModemCOM.Contains(strPrinterName)));
			}
			else
			{
				btnFWUpdate.Enabled = (!GlobalConst.NIsbtnDFU.Contains(strPrinterName));
			}
			btnManageImage.Enabled = !GlobalConst.NIsbtnManageImage.Contains(strPrinterName);
			// Font download is off for excluded models, and also on COM ports for models in the
			// COM-not list.
			btnFontDownload.Enabled = (!GlobalConst.NIsbtnFontDownload.Contains(strPrinterName) && !(portType == "COM" && GlobalConst.IsbtnFontDownload_COMNot.Contains(strPrinterName)));
			btnDownloadImageFMode.Enabled = !GlobalConst.NIsbtnDownloadImageFMode.Contains(strPrinterName);
			btnCodePageSetting.Enabled = !GlobalConst.NIsbtnCodePageSetting.Contains(strPrinterName);
			// Unlike the neighbouring exclusion lists, parameter setting is opt-in: it is enabled
			// only for names in IsbtnParameterSetting.
			btnParameterSetting.Enabled = GlobalConst.IsbtnParameterSetting.Contains(strPrinterName);
			btnAdvancedSettings.Enabled = IsAdvancedSettings();
		}

		/// <summary>
		/// Returns the OR of many independent tests, and any match enables the advanced button. For
		/// example, a '-Customer' run with a name in none of the positive lists returns false,
		/// because every negated-list test also requires a specific program type.
		/// </summary>
		private bool IsAdvancedSettings()
		{
			bool result = false;
			// Technical, factory, RAD and DQA runs pass here for any model not in
			// NIsbtnHardwareInfo.
			if (!GlobalConst.NIsbtnHardwareInfo.Contains(strPrinterName) && (Program.ProgramType == "-Factory" || Program.ProgramType == "-RAD" || Program.ProgramType == "-Technical" || Program.ProgramType == "-DQA"))
			{
				result = true;
			}
			if (GlobalConst.IsbtnSetingAD.Contains(strPrinterName))
			{
				result = true;
			}
			if (GlobalConst.IsbtnRFID.Contains(strPrinterName))
			{
				result = true;
			}
			if (GlobalConst.IsbtnSellPrint.Contains(strPrinterName))
			{
				result = true;
			}
			if (GlobalConst.IsbtnLabelStyleSetting.Contains(strPrinterName))
			{
				result = true;
			}
			if (GlobalConst.IsbtnDIPSetting.Contains(strPrinterName))
			{
				result = true;
			}
			if (GlobalConst.IsbtnSetPaperWidth.Contains(strPrinterName))
			{
				result = true;
			}
			if (GlobalConst.IsbtnEthernetSetting.Contains(strPrinterName))
			{
				result = true;
			}
			if (GlobalConst.IsbtnStartLearn.Contains(strPrinterName))
			{
				result = true;
			}
			if (GlobalConst.IsbtnCLSLearnFlag.Contains(strPrinterName) && (Program.ProgramType == "-Factory" || Program.ProgramType == "-RAD" || Program.ProgramType == "-DQA"))
			{
				result = true;
			}
			if (GlobalConst.IsbtnMaintenanceCounter.Contains(strPrinterName) && (Program.ProgramType == "-Factory" || Program.ProgramType == "-RAD" || Program.ProgramType == "-DQA"))
			{
				result = true;
			}
			if (GlobalConst.IsbtnDownloadWebPage.Contains(strPrinterName) && (Program.ProgramType == "-Factory" || Program.ProgramType == "-RAD" || Program.ProgramType == "-DQA"))
			{
				result = true;
			}
			if (!GlobalConst.NIsButtonIDSN.Contains(strPrinterName) && (Program.ProgramType == "-Factory" || Program.ProgramType == "-RAD" || Program.ProgramType == "-DQA"))
			{
				result = true;
			}
			// Dealers get the button for any model not in NIsbtnIDSN.
			if (!GlobalConst.NIsbtnIDSN.Contains(strPrinterName) && Program.ProgramType == "-Dealer")
			{
				result = true;
			}
			if (GlobalConst.IsbtnUSBSetting.Contains(strPrinterName))
			{
				result = true;
			}
			if (GlobalConst.IsbtnTempletManage.Contains(strPrinterName))
			{
				result = true;
			}
			if (GlobalConst.IsbtnFactorySetting_NoFact.Contains(strPrinterName))
			{
				result = true;
			}
			if (!GlobalConst.IsbtnFactorySetting.Contains(strPrinterName) && (Program.ProgramType == "-Factory" || Program.ProgramType == "-RAD" || Program.ProgramType == "-DQA"))
			{
				result = true;
			}
			if (!GlobalConst.k873hv629.Contains(strPrinterName) && (Program.ProgramType == "-Factory" || Program.ProgramType == "-DQA"))
			{
				result = true;
			}
			if (GlobalConst.IsbtnBlackMarkSetting.Contains(strPrinterName))
			{
				result = true;
			}
			if (GlobalConst.IsbtnSetManufactureID.Contains(strPrinterName) && (Program.ProgramType == "-Factory" || Program.ProgramType == "-RAD" || Program.ProgramType == "-DQA"))
			{
				result = true;
			}
			if (GlobalConst.IsbtnSetSecretKey.Contains(strPrinterName) && (Program.ProgramType == "-Factory" || Program.ProgramType == "-RAD" || Program.ProgramType == "-DQA"))
			{
				result = true;
			}
			if (GlobalConst.IsbtnSetManufactureDate.Contains(strPrinterName) && (Program.ProgramType == "-Factory" || Program.ProgramType == "-RAD" || Program.ProgramType == "-DQA"))
			{
				result = true;
			}
			if (GlobalConst.IsbtnU.Contains(strPrinterName) && (Program.ProgramType == "-Factory" || Program.ProgramType == "-RAD" || Program.ProgramType == "-DQA"))
			{
				result = true;
			}
			if (GlobalConst.IsbtnStandby.Contains(strPrinterName) && (Program.ProgramType == "-Factory" || Program.ProgramType == "-RAD" || Program.ProgramType == "-DQA"))
			{
				result = true;
			}
			if (GlobalConst.IsbtnPrintBTName.Contains(strPrinterName))
			{
				result = true;
			}
			if (GlobalConst.IsbtnChangeTO.Contains(strPrinterName) && (Program.ProgramType == "-Factory" || Program.ProgramType == "-RAD" || Program.ProgramType == "-DQA"))
			{
				result = true;
			}
			if (GlobalConst.IsbtnDLDefaultPrint.Contains(strPrinterName))
			{
				result = true;
			}
			if (GlobalConst.IsbtnDLEV.Contains(strPrinterName) && (Program.ProgramType == "-Factory" || Program.ProgramType == "-RAD" || Program.ProgramType == "-DQA"))
			{
				result = true;
			}
			if (GlobalConst.IsbtnGeneralDL.Contains(strPrinterName) && (Program.ProgramType == "-Factory" || Program.ProgramType == "-RAD" || Program.ProgramType == "-DQA"))
			{
				result = true;
			}
			if (GlobalConst.IsbtnMPT725ParaSet.Contains(strPrinterName))
			{
				result = true;
			}
			if (GlobalConst.IsbtnSetTPBT.Contains(strPrinterName))
			{
				result = true;
			}
			if (GlobalConst.IsbtnSetEthernetMAC.Contains(strPrinterName) && (Program.ProgramType == "-Factory" || Program.ProgramType == "-RAD" || Program.ProgramType == "-DQA"))
			{
				result = true;
			}
			if (GlobalConst.IsbtnHeadLength.Contains(strPrinterName))
			{
				result = true;
			}
			if (GlobalConst.IsbtnSetPrintDirection.Contains(strPrinterName))
			{
				result = true;
			}
			// This test alone enables the button for -Factory, -RAD and -DQA. For those types, the
			// earlier role-restricted tests cannot change the result.
			if (Program.ProgramType == "-Factory" || Program.ProgramType == "-RAD" || Program.ProgramType == "-DQA")
			{
				result = true;
			}
			if (GlobalConst.jc8mshc.Contains(strPrinterName))
			{
				result = true;
			}
			if (GlobalConst.IsbtnSetLineDot.Contains(strPrinterName))
			{
				result = true;
			}
			if (GlobalConst.IsbtnSetBTFunction.Contains(strPrinterName) && (Program.ProgramType == "-Factory" || Program.ProgramType == "-RAD" || Program.ProgramType == "-DQA"))
			{
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Picks a firmware path by model and port. The options are: a USB YModem dialog; a COM
		/// YModem dialog fed the third '|' field of the list text; a general download dialog; a
		/// head-file font download; or a DFU command followed by an external tool. Once the printer
		/// exists, finally closes its port on every path, including early returns.
		/// </summary>
		private void btnFWUpdate_Click(object sender, EventArgs e)
		{
			// Answering No to the confirmation cancels before the printer is rebuilt or any port
			// is opened.
			if (GlobalConst.c5.Contains(strPrinterName) && MessageBox.Show(MyResources.ms1 + Environment.NewLine + MyResources.ms2, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				return;
			}
			try
			{
				byte[] dfuCommand = null;
				if (portChanged)
				{
					SetCurrentPrinter();
				}
				// USB YModem models use the DFU dialog only on a USB port; on other ports they
				// fall through to the checks below.
				if (GlobalConst.DFU_YModemUSB.Contains(strPrinterName) && printer.PortType == "USB")
				{
					FormDFUUpdata formDFUUpdata = new FormDFUUpdata(printer);
					// The file type string is passed to the dialog unchanged: the literal shown
					// for YivDFUMox2 models, and 'YMode' for the rest.
					if (GlobalConst.YivDFUMox2.Contains(strPrinterName))
					{
						formDFUUpdata.FileType = "eicgh8c";
					}
					else
					{
						formDFUUpdata.FileType = "YMode";
					}
					formDFUUpdata.ShowDialog();
				}
				else
				{
					if (GlobalConst.DFU_YModemCOM.Contains(strPrinterName) && printer.PortType == "COM")
					{
						new FormDFUByYModem
						{
							// ComSetting is the third '|' field of the list text, so this path
							// needs at least three fields; with fewer, the index throws and the
							// catch below reports it.
							ComSetting = ucPrinterListWithConfigure1.lstPrinter.Text.Split(new char[1]
							{
								'|'
							})[2].Trim()
						}.ShowDialog();
						return;
					}
					if (GlobalConst.IsbtnGeneralDL.Contains(strPrinterName)) 
					{
						if (printer!=null)
						{
							printer.OpenPort();
						}
						// General download models open the port before their dialog.
						new FormGDL(printer).ShowDialog();
					}
					else
					{
						// Head-file models reuse the font download dialog in 'HeadFile' mode and
						// return early.
						if (GlobalConst.DFU_HT100Mode.Contains(strPrinterName))
						{
							printer.OpenPort();
							new  FormDownloadFonts(printer, "HeadFile").ShowDialog();
							return;
						}
						if (GlobalConst.DFU_MPT725.Contains(strPrinterName) && printer.PortType == "COM")
						{
							new FormDFUByYModem
							{
								ComSetting = ucPrinterListWithConfigure1.lstPrinter.Text.Split(new char[1]
								{
									'|'
								})[2].Trim()
							}.ShowDialog();
							return;
						}
						// Models in the general YModem list take the COM dialog whatever their
						// port type. The MPT725 check above applies only on COM.
						if (GlobalConst.DFU_YModem.Contains(strPrinterName))
						{
							new FormDFUByYModem
							{
								ComSetting = ucPrinterListWithConfigure1.lstPrinter.Text.Split(new char[1]
								{
									'|'
								})[2].Trim()
							}.ShowDialog();
							return;
						}
						// Sends the four-byte command and returns without starting the external
						// tool.
						if (GlobalConst.DFU_Command_NoCall.Contains(strPrinterName))
						{
							dfuCommand = new byte[4]
							{
								29,
								117,
								85,
								170
							};
							printer.OpenPort();
							printer.WriteData(dfuCommand, dfuCommand.Length);
							return;
						}
						// The command depends on the queried protocol: TSC printers get an ASCII
						// text line and the others get the same four bytes as above. Without bidi
						// support the update stops with a message. After the write, control falls
						// through to the LPT check and the tool launch below.
						if (GlobalConst.DFU_Command.Contains(strPrinterName))
						{
							isSupportBidi = printer.SupportBidi;
							if (!isSupportBidi)
							{
								MessageBox.Show(MyResources.JustSupportComPort);
								return;
							}
							WhichProtocol = printer.QueryProtocol();
							if (WhichProtocol == TSC_PROTOCOL)
							{
								dfuCommand = Encoding.GetEncoding("ASCII").GetBytes("ZZZDFUMODE\n\r");
							}
							else
							{
								dfuCommand = new byte[4]
								{
									29,
									117,
									85,
									170
								};
							}
							printer.OpenPort();
							printer.WriteData(dfuCommand, dfuCommand.Length);
						}
						// Also reached by models in none of the firmware lists, so they go
						// straight to starting the tool without any command being sent.
						if (GlobalConst.PPTII_Serial.Contains(strPrinterName) && printer.PortType == "LPT")
						{
							FormGDL formGDL = new FormGDL(printer);
							formGDL.ShowDialog();
						}
						else
						{
							// Waits half a second, then opens the external update tool entry in
							// the FWUpdate folder under the current directory, with a normal
							// window.
							Thread.Sleep(500);
							ShellExecute(IntPtr.Zero, new StringBuilder("Open"), new StringBuilder("Dfu Update Tool"), new StringBuilder(""), new StringBuilder(Environment.CurrentDirectory + "\\FWUpdate\\"), 1);
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (GlobalConst.DFU_YModemUSB.Contains(strPrinterName) || GlobalConst.DFU_YModemUSB.Contains(strPrinterName))
				{
					MessageBox.Show(ex.Message);
				}
				else if (GlobalConst.TP_Serial.Contains(strPrinterName))
				{
					// For TP_Serial models an exception does not end the update: the external tool
					// is started anyway.
					ShellExecute(IntPtr.Zero, new StringBuilder("Open"), new StringBuilder("Dfu Update Tool"), new StringBuilder(""), new StringBuilder(Environment.CurrentDirectory + "\\FWUpdate\\"), 1);
				}
				else
				{
					MessageBox.Show(ex.Message);
				}
			}
			finally
			{
				if (printer != null)
				{
					printer.ClosePort();
				}
			}
		}

		/// <summary>
		/// Opens the firmware dialog with file type YMode for the current printer, rebuilding it
		/// first after a list change and opening its port.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			if (portChanged)
			{
				SetCurrentPrinter();
			}
			if (printer != null)
			{
				printer.OpenPort();
			}
			new FormDFUUpdata(printer)
			{
				FileType = "YMode"
			}.ShowDialog();
		}

		/// <summary>
		/// Runs only when Load ended the server process. It reads the server path from a value
		/// under the machine-wide Windows Run key and, if that file exists, starts the server by
		/// name from the file's folder with show command 0 (hidden). If the key or file is missing,
		/// nothing is restarted.
		/// </summary>
		private void FormFunctionTest_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (!_jkl)
			{
				return;
			}
			// The key is opened read-only and is closed whether or not the file exists.
			Microsoft.Win32.RegistryKey registryKey = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run");
			if (registryKey != null)
			{
				string serverPath = Convert.ToString(registryKey.GetValue("HPRTYDYZSServer"));
				if (File.Exists(serverPath))
				{
					serverPath = Path.GetDirectoryName(serverPath) + "\\";
					ShellExecute(IntPtr.Zero, new StringBuilder("Open"), new StringBuilder("DALNERIXServer"), new StringBuilder(""), new StringBuilder(serverPath), 0);
				}
				registryKey.Close();
			}
		}

		/// <summary>
		/// Disposes the designer container, which also owns comYModem, before the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. The eight buttons in groupBox1 share the Do handler and are told apart
		/// by sender, while btnFWUpdate, btnChangeLange, button1, btnQuit and the menu items have
		/// their own handlers. Texts and positions come from resources looked up by control name,
		/// so renaming a control also needs its resource keys renamed.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFunctionTest));
			this.btnQuit = new System.Windows.Forms.Button();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.choiceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.englishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.chineseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.chinesehToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.PortugueseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.SpaishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpDocumentationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.btnFontDownload = new System.Windows.Forms.Button();
			this.btnDownloadImageFMode = new System.Windows.Forms.Button();
			this.btnCodePageSetting = new System.Windows.Forms.Button();
			this.btnManageImage = new System.Windows.Forms.Button();
			this.btnFWUpdate = new System.Windows.Forms.Button();
			this.btnPrinterTest = new System.Windows.Forms.Button();
			this.btnAdvancedSettings = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btnComplexTest = new System.Windows.Forms.Button();
			this.btnParameterSetting = new System.Windows.Forms.Button();
			this.btnChangeLange = new System.Windows.Forms.Button();
			this.comYModem = new System.IO.Ports.SerialPort(this.components);
			this.ucPrinterListWithConfigure1 = new BRITETO.ControlsInfo.Res.ucPrinterListWithConfigure();
			this.button1 = new System.Windows.Forms.Button();
			this.menuStrip1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnQuit
			// 
			resources.ApplyResources(this.btnQuit, "btnQuit");
			this.btnQuit.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
			this.btnQuit.Name = "btnQuit";
			this.btnQuit.UseVisualStyleBackColor = true;
			this.btnQuit.Click += new System.EventHandler(this.btnQuit_Click);
			// 
			// menuStrip1
			// 
			resources.ApplyResources(this.menuStrip1, "menuStrip1");
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.choiceToolStripMenuItem,
			this.helpToolStripMenuItem});
			this.menuStrip1.Name = "menuStrip1";
			// 
			// choiceToolStripMenuItem
			// 
			resources.ApplyResources(this.choiceToolStripMenuItem, "choiceToolStripMenuItem");
			this.choiceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.englishToolStripMenuItem,
			this.chineseToolStripMenuItem,
			this.chinesehToolStripMenuItem,
			this.PortugueseToolStripMenuItem,
			this.SpaishToolStripMenuItem});
			this.choiceToolStripMenuItem.Name = "choiceToolStripMenuItem";
			// 
			// englishToolStripMenuItem
			// 
			resources.ApplyResources(this.englishToolStripMenuItem, "englishToolStripMenuItem");
			this.englishToolStripMenuItem.Name = "englishToolStripMenuItem";
			this.englishToolStripMenuItem.Click += new System.EventHandler(this.englishToolStripMenuItem_Click);
			// 
			// chineseToolStripMenuItem
			// 
			resources.ApplyResources(this.chineseToolStripMenuItem, "chineseToolStripMenuItem");
			this.chineseToolStripMenuItem.Name = "chineseToolStripMenuItem";
			this.chineseToolStripMenuItem.Click += new System.EventHandler(this.chineseToolStripMenuItem_Click);
			// 
			// chinesehToolStripMenuItem
			// 
			resources.ApplyResources(this.chinesehToolStripMenuItem, "chinesehToolStripMenuItem");
			this.chinesehToolStripMenuItem.Name = "chinesehToolStripMenuItem";
			this.chinesehToolStripMenuItem.Click += new System.EventHandler(this.chinesehToolStripMenuItem_Click);
			// 
			// PortugueseToolStripMenuItem
			// 
			resources.ApplyResources(this.PortugueseToolStripMenuItem, "PortugueseToolStripMenuItem");
			this.PortugueseToolStripMenuItem.Name = "PortugueseToolStripMenuItem";
			this.PortugueseToolStripMenuItem.Click += new System.EventHandler(this.PortugueseToolStripMenuItem_Click);
			// 
			// SpaishToolStripMenuItem
			// 
			resources.ApplyResources(this.SpaishToolStripMenuItem, "SpaishToolStripMenuItem");
			this.SpaishToolStripMenuItem.Name = "SpaishToolStripMenuItem";
			this.SpaishToolStripMenuItem.Click += new System.EventHandler(this.SpaishToolStripMenuItem_Click);
			// 
			// helpToolStripMenuItem
			// 
			resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
			this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.helpDocumentationToolStripMenuItem,
			this.aboutToolStripMenuItem});
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			// 
			// helpDocumentationToolStripMenuItem
			// 
			resources.ApplyResources(this.helpDocumentationToolStripMenuItem, "helpDocumentationToolStripMenuItem");
			this.helpDocumentationToolStripMenuItem.Name = "helpDocumentationToolStripMenuItem";
			this.helpDocumentationToolStripMenuItem.Click += new System.EventHandler(this.helpDocumentationToolStripMenuItem_Click);
			// 
			// aboutToolStripMenuItem
			// 
			resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
			// 
			// btnFontDownload
			// 
			resources.ApplyResources(this.btnFontDownload, "btnFontDownload");
			this.btnFontDownload.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
			this.btnFontDownload.Name = "btnFontDownload";
			this.btnFontDownload.UseVisualStyleBackColor = true;
			this.btnFontDownload.Click += new System.EventHandler(this.Do);
			// 
			// btnDownloadImageFMode
			// 
			resources.ApplyResources(this.btnDownloadImageFMode, "btnDownloadImageFMode");
			this.btnDownloadImageFMode.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
			this.btnDownloadImageFMode.Name = "btnDownloadImageFMode";
			this.btnDownloadImageFMode.UseVisualStyleBackColor = true;
			this.btnDownloadImageFMode.Click += new System.EventHandler(this.Do);
			// 
			// btnCodePageSetting
			// 
			resources.ApplyResources(this.btnCodePageSetting, "btnCodePageSetting");
			this.btnCodePageSetting.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
			this.btnCodePageSetting.Name = "btnCodePageSetting";
			this.btnCodePageSetting.UseVisualStyleBackColor = true;
			this.btnCodePageSetting.Click += new System.EventHandler(this.Do);
			// 
			// btnManageImage
			// 
			resources.ApplyResources(this.btnManageImage, "btnManageImage");
			this.btnManageImage.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
			this.btnManageImage.Name = "btnManageImage";
			this.btnManageImage.UseVisualStyleBackColor = true;
			this.btnManageImage.Click += new System.EventHandler(this.Do);
			// 
			// btnFWUpdate
			// 
			resources.ApplyResources(this.btnFWUpdate, "btnFWUpdate");
			this.btnFWUpdate.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
			this.btnFWUpdate.Name = "btnFWUpdate";
			this.btnFWUpdate.UseVisualStyleBackColor = true;
			this.btnFWUpdate.Click += new System.EventHandler(this.btnFWUpdate_Click);
			// 
			// btnPrinterTest
			// 
			resources.ApplyResources(this.btnPrinterTest, "btnPrinterTest");
			this.btnPrinterTest.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
			this.btnPrinterTest.Name = "btnPrinterTest";
			this.btnPrinterTest.UseVisualStyleBackColor = true;
			this.btnPrinterTest.Click += new System.EventHandler(this.Do);
			// 
			// btnAdvancedSettings
			// 
			resources.ApplyResources(this.btnAdvancedSettings, "btnAdvancedSettings");
			this.btnAdvancedSettings.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
			this.btnAdvancedSettings.Name = "btnAdvancedSettings";
			this.btnAdvancedSettings.UseVisualStyleBackColor = true;
			this.btnAdvancedSettings.Click += new System.EventHandler(this.Do);
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Controls.Add(this.btnCodePageSetting);
			this.groupBox1.Controls.Add(this.btnManageImage);
			this.groupBox1.Controls.Add(this.btnFontDownload);
			this.groupBox1.Controls.Add(this.btnDownloadImageFMode);
			this.groupBox1.Controls.Add(this.btnPrinterTest);
			this.groupBox1.Controls.Add(this.btnAdvancedSettings);
			this.groupBox1.Controls.Add(this.btnComplexTest);
			this.groupBox1.Controls.Add(this.btnParameterSetting);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// btnComplexTest
			// 
			resources.ApplyResources(this.btnComplexTest, "btnComplexTest");
			this.btnComplexTest.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
			this.btnComplexTest.Name = "btnComplexTest";
			this.btnComplexTest.UseVisualStyleBackColor = true;
			this.btnComplexTest.Click += new System.EventHandler(this.Do);
			// 
			// btnParameterSetting
			// 
			resources.ApplyResources(this.btnParameterSetting, "btnParameterSetting");
			this.btnParameterSetting.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
			this.btnParameterSetting.Name = "btnParameterSetting";
			this.btnParameterSetting.UseVisualStyleBackColor = true;
			this.btnParameterSetting.Click += new System.EventHandler(this.Do);
			// 
			// btnChangeLange
			// 
			resources.ApplyResources(this.btnChangeLange, "btnChangeLange");
			this.btnChangeLange.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
			this.btnChangeLange.Name = "btnChangeLange";
			this.btnChangeLange.UseVisualStyleBackColor = true;
			this.btnChangeLange.Click += new System.EventHandler(this.btnChangeLange_Click);
			// 
			// ucPrinterListWithConfigure1
			// 
			resources.ApplyResources(this.ucPrinterListWithConfigure1, "ucPrinterListWithConfigure1");
			this.ucPrinterListWithConfigure1.Name = "ucPrinterListWithConfigure1";
			// 
			// button1
			// 
			resources.ApplyResources(this.button1, "button1");
			this.button1.ImageKey = BRITETO.Printer.PrinterConfigure.ResourceMine.String1;
			this.button1.Name = "button1";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// FormFunctionTest
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.button1);
			this.Controls.Add(this.btnChangeLange);
			this.Controls.Add(this.menuStrip1);
			this.Controls.Add(this.btnQuit);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnFWUpdate);
			this.Controls.Add(this.ucPrinterListWithConfigure1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MainMenuStrip = this.menuStrip1;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormFunctionTest";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormFunctionTest_FormClosed);
			this.Load += new System.EventHandler(this.FormFunctionTest_Load);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
