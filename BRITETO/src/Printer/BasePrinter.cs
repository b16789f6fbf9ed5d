/*
 * Base class for the printer models: it holds the chosen port, the model name and the detected
 * command protocol, and turns them into command writes and reply reads. Behaviour that differs by
 * model is mostly chosen by searching for ",modelName," inside comma-separated lists in
 * GlobalConst. A port must be set through SetPortsettings or SetPort first, since most members use
 * currentPort without a null check. The protocol probes store their result in iWhichProtocol,
 * which the image methods then read to pick a command layout. Many methods note whether the port
 * was open on entry and close only a port they opened, while reads retry with sleeps and stop
 * early when CancelCommunication is set.
 */
using BRITETO.EntLib.Configure;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using BRITETO.EntLib.Ports;
using BRITETO.ProvideBase;
using System.Runtime.InteropServices;
using BRITETO.Utility;
using BRITETO.Debug;

namespace BRITETO.Printer
{
    /// <summary>
    /// 式印机基本类
    ///   该类作为各式印机类的基类
    /// </summary>
    public abstract partial class BasePrinter
    {
        /// <summary>
        /// Written by IsESCProtocol and IsStarProtocol and read by DeleteOneImage, DeleteAllImage,
        /// ImageQuerySpace and PrintImage to choose a byte layout; it stays 0 (ESC) until a probe
        /// runs, and QueryProtocol's list-based TSC, CPCL and ZPL answers are returned without
        /// being stored here.
        /// </summary>
        public int iWhichProtocol = 0;/******自动测试协议时存储协议类型:0,ESC/POS.1.TSC/LP*********/
        /// <summary>
        /// These values are the protocol numbers QueryProtocol returns; IsESCProtocol takes a byte
        /// read from the printer as a protocol number only when it is no greater than
        /// STAR_PROTOCOL.
        /// </summary>
        private const int ESC_PROTOCOL = 0;
        private const int TSC_PROTOCOL = 1;
        private const int STAR_PROTOCOL = 2;
        private const int CPCL_PROTOCOL = 3;
        private const int ZPL_PROTOCOL = 4;

        #region ini文件方法，暂时弃用
        /// <summary>
        /// Platform-invoke bindings to the Win32 profile-string functions that write and read keyed
        /// values in an INI-style file.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        private static extern long WritePrivateProfileString(string section,
            string key, string val, string filePath);
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern long GetPrivateProfileString(string section,
            string key, string def, System.Text.StringBuilder retVal,
            int size, string filePath);
        #endregion

        //打印机名
        private string modelName = string.Empty;
        /// <summary>
        /// Set only by the constructor; it is wrapped in commas to form the search key for every
        /// GlobalConst model list, so a name must match a list entry exactly.
        /// </summary>
        public string ModelName
        {
            get { return modelName; }
        }
        //指令辅助类
        private CommandHelperBase commandHelper = new CommandHelperBase();
        /// <summary>
        /// Read and written only through CancelCommunication under syncCancelCommunication, so
        /// another thread can set it while ReadData or ReadDataUtilEOF is looping; those loops
        /// check it between attempts.
        /// </summary>
        private bool cancelCommunication;

        private object syncCancelCommunication = new object();

        //当前使用端口
        private IPort currentPort = null;
        private IOPort NewCurrentPort = null;
        //当前端口设定
        private IPortSettings currentPortSettings = null;

        /// <summary>
        /// 用于支持假双向通讯的打印机型通讯
        /// {LPT或假双向网卡}
        /// </summary>      
        public bool SupportBidi
        {
            // The null check must come first: an "is" test on null is false, so without it a
            // missing port would fall into the true branch below.
            get
            {
                if (null == currentPort)
                    return false;               
                // True when the port is neither a ParallelPortObject nor a USBObject flagged
                // IsUsbLPT, or when the model is in LPT_Read_Support_Series; for example a
                // parallel port on a model outside that list gives false.
                if (((!(currentPort is ParallelPortObject)) && (!(currentPort is USBObject) || (!((USBObject)currentPort).IsUsbLPT))) || GlobalConst.LPT_Read_Support_Series.Contains("," + modelName + ","))                  
                    return true;               
                else
                    return false;
            }
        }
        //总印刷容量
        protected int totalImageSpace256 = 256 * 1024;
        /// <summary>
        /// TotalImageSpace returns this 524288-byte value for models in
        /// GlobalConst.totalImageSpace512 and the 262144-byte value otherwise.
        /// </summary>
        protected int totalImageSpace512 = 512 * 1024;
        //单个图像的最大体积为40k
        protected int maxImageSize = 40 * 1024;
        //单个图像的最小体积为8k
        protected int minImageSize = 8 * 1024;
        //图像的最大个数为32个
        protected int maxImageCount = 32;
        //打印图像的最大宽度
        protected int maxImageWidth = 632;
        //打印图像的最大高度
        protected int maxImageHeight = 632;

        /// <summary>
        /// Scratch buffer used by ReadDataUtilEOF for each raw port read; it is replaced by a
        /// larger array when a caller's maxSize exceeds its length and is then reused by later
        /// calls.
        /// </summary>
        private byte[] _tmp_readdata_buf = new byte[255];

        public string FontType = "";
        private byte minKC = 48;
        private byte maxKC = 57;

        /// <summary>
        /// 构造函数
        /// </summary>
        public BasePrinter(string strModelName)
        {
            //加入打印机名方便后续操作
            modelName = strModelName;
        }

        /// <summary>
        /// 端口类型
        /// </summary>
        public string PortType
        {
            // Requires a port to have been set; with currentPort null this getter throws
            // NullReferenceException, as IsPortOpen below does.
            get { return currentPort.PortType; }
        }

        /// <summary>
        /// 端口是否开启
        /// </summary>
        public bool IsPortOpen
        {
            get { return currentPort.IsOpen; }
        }

        public int ESC_Protocol
        {
            get { return ESC_PROTOCOL; }
        }
        public int TSC_Protocol
        {
            get { return TSC_PROTOCOL; }
        }

        /// 20130811 增加"星型命令集"协议类型，返回命令的整型标识号 STAR_PROTOCOL
        public int STAR_Protocol
        {
            get { return STAR_PROTOCOL; }
        }

        /// <summary>
        /// 读取端口超时时间
        /// </summary>
        public int ReadTimeout
        {
            get
            {
                // With no port the getter reports -1 and the setter does nothing, so setting a
                // timeout before a port exists has no effect.
                if (currentPort == null) return -1;
                return currentPort.ReadTimeout;
                                
            }
            set
            {
                if (currentPort != null)
                    currentPort.ReadTimeout = value;
            }
        }

        /// <summary>
        /// 打开端口
        /// </summary>
        public void OpenPort()
        {
            // Opens only a closed port, so calling it on an already open port keeps that
            // connection as it is.
            if (!currentPort.IsOpen)
                currentPort.OpenPort();
        }

        /// <summary>
        /// 打开端口
        /// </summary>
        public void OpenPort(bool IsAlwaysOpen)
        {
            // Closes an open port and opens it again, so the probes that call this start from a
            // fresh open.
            if (currentPort.IsOpen)
                currentPort.ClosePort();
            currentPort.OpenPort();
        }
        /// <summary>
        /// 关闭端口
        /// </summary>
        public void ClosePort()
        {
            // Closing is skipped when the port is already closed.
            if (currentPort.IsOpen) currentPort.ClosePort();
        }

        /// <summary>
        /// 设置端口参数
        /// </summary>
        /// <param name="portsettings">端口设定参数</param>
        public void SetPortsettings(IPortSettings portsettings)
        {
            // 刷新端口设定
            if ((currentPort != null) && currentPort.IsOpen)
                currentPort.ClosePort();
            // The old port, if open, was closed above; the new port object comes from the settings
            // and is not opened here.
            currentPort = PortUtility.CreatePortObjectFromPortSettins(portsettings);

        }

        /// <summary>
        /// 填充Combox控件的IP Section.
        /// </summary>
        /// <param name="cmbTemp"></param>
        public void FillIPSToCombox(ComboBox cmbTemp)
        {
            // Fills the combo box with the numbers 2 up to a section count chosen by the model
            // lists and selects the first item; an IPS5 model gets 2, 3, 4, 5, and an unlisted
            // model falls back to 3 and gets 2, 3.
            int i;
            int sectionCount;
            if (GlobalConst.IPS3.Contains("," + modelName + ","))
                sectionCount = 3;
            else if (GlobalConst.IPS4.Contains("," + modelName + ","))
                sectionCount = 4;
            else if (GlobalConst.IPS5.Contains("," + modelName + ","))
                sectionCount = 5;
            else if (GlobalConst.IPS7.Contains("," + modelName + ","))
                sectionCount = 7;
            else
                sectionCount = 3;
            cmbTemp.Items.Clear();
            // Starting at 2 means sectionCount 3 yields two items, and SelectedIndex 0 then
            // selects the value 2.
            for (i = 2; i <= sectionCount; i++)
            {
                cmbTemp.Items.Add(i);
            }
            cmbTemp.SelectedIndex = 0;
        }

        /// <summary>
        /// 填充Combox控件的IP Section.
        /// </summary>
        /// <param name="cmbTemp"></param>
        public void FillIPSToCombox(ComboBox cmbTemp, string PN)
        {
            // Same as the overload above, but the lists are searched for the given PN instead of
            // this printer's model name.
            int i;
            int sectionCount;
            if (GlobalConst.IPS3.Contains("," + PN + ","))
                sectionCount = 3;
            else if (GlobalConst.IPS4.Contains("," + PN + ","))
                sectionCount = 4;
            else if (GlobalConst.IPS5.Contains("," + PN + ","))
                sectionCount = 5;
            else if (GlobalConst.IPS7.Contains("," + PN + ","))
                sectionCount = 7;
            else
                sectionCount = 3;
            cmbTemp.Items.Clear();
            for (i = 2; i <= sectionCount; i++)
            {
                cmbTemp.Items.Add(i);
            }
            cmbTemp.SelectedIndex = 0;
        }



        /// <summary>
        /// 获取打印机支持的协议
        /// </summary>
        /// <returns>返回打印机所支持的协议 0表示ESC 1表示TSP 2表示星型命令集</returns>

        public int QueryProtocol()
        {
            // List checks come first and need no port: TSC, CPCL and ZPL models are answered from
            // GlobalConst alone, without touching iWhichProtocol.
            if (GlobalConst.TSPL_PrinterList.Contains("," + ModelName + ","))
                return TSC_Protocol;
            if (GlobalConst.CPCL_PrinterList.Contains("," + ModelName + ","))
                return CPCL_PROTOCOL;
            if (GlobalConst.ZPL_PrinterList.Contains("," + ModelName + ","))
                return ZPL_PROTOCOL;
            // Non-TCPIP ports get a 500 ms read timeout before the probes below, which each wait
            // for single-byte replies.
            if (currentPort.PortType != "TCPIP") this.ReadTimeout = 500;
            // Models with two protocols are probed by IsESCProtocol; star models by
            // IsStarProtocol, which can return -1; every other model is taken as ESC without
            // probing.
            if (GlobalConst.HaveTwoProtocol.Contains("," + ModelName + ",")) return IsESCProtocol();
            if (GlobalConst.StarProtocol.Contains("," + ModelName + ",")) return IsStarProtocol();  /// 新增星型命令集检测
            return ESC_Protocol;
        }

        /// <summary>
        /// 是否为ESC协议
        /// </summary>
        /// <returns></returns>
        public int IsESCProtocol()
        {
            // ESC-listed models are answered without opening the port.
            if (GlobalConst.ESC_PrinterList.Contains("," + ModelName + ","))
            {
                iWhichProtocol = ESC_PROTOCOL;
                return iWhichProtocol;
            }
            // Reopens the port for the probe; the finally block below closes it, so the port ends
            // closed even if it was open before.
            OpenPort(true);
            byte[] Returndata = new byte[1];
            // If the port failed to open, -1 is returned and iWhichProtocol is left unchanged.
            if (currentPort.IsOpen)
            {
                try
                {
                    // Each probe writes a 3-byte query, sleeps 100 ms, then tries to read one
                    // byte; a reply decides the protocol and no reply moves on to the next query.
                    if (GlobalConst.CheckProtocol.Contains("," + ModelName + ","))
                    {
                        byte[] paperStatusQuery;
                        ////如发送此命令会让x86系列条码机。出现意外开钱箱的情况
                        ////判断是ESC还是TSP指令
                        byte[] protocolQuery = { 0x1b, 0x1b, 0x08 };
                        currentPort.WriteData(protocolQuery, 0, protocolQuery.Length);
                        System.Threading.Thread.Sleep(100);
                        if (currentPort.ReadData(Returndata, 0, 1) > 0)
                        {
                            // The byte the printer returns is the protocol number. A byte outside
                            // the known values (ESC, TSC, star) counts as ESC.
                            iWhichProtocol = Returndata[0] <= STAR_PROTOCOL ? Returndata[0] : ESC_PROTOCOL;
                        }
                        else
                        {
                            ////判断是RP80/RP70还是TSP和LP某些指令
                            paperStatusQuery = new byte[] { 0x1d, 0x72, 0x01 };// 判断是RP80D指令是否正确发送
                            // Reached when the first query got no reply; any reply to this second
                            // query means ESC.
                            currentPort.WriteData(paperStatusQuery, 0, paperStatusQuery.Length);
                            System.Threading.Thread.Sleep(100);
                            if (currentPort.ReadData(Returndata, 0, 1) > 0)
                            {
                                iWhichProtocol = ESC_Protocol;
                            }
                            ////判断是BP30还是RP32指令集，还是R54的星型命令集(2013-08-11修改)
                            else
                            {
                                byte[] tscStatusQuery = { 0x1b, 0x21, 0x3f };// 判断是X-85/RP85/SP30B指令是否正确发送
                                // Third query: a reply means TSC, and silence to all three queries
                                // is taken as the star command set.
                                currentPort.WriteData(tscStatusQuery, 0, tscStatusQuery.Length);
                                System.Threading.Thread.Sleep(100);
                                if (currentPort.ReadData(Returndata, 0, 1) > 0)
                                {
                                    iWhichProtocol = TSC_PROTOCOL;
                                }
                                else
                                {
                                    iWhichProtocol = STAR_PROTOCOL;
                                }
                            }
                        }
                    }
                    else
                    {
                        // For models outside CheckProtocol the order is reversed: the TSC query
                        // goes first, then the ESC query, and silence to both means STAR.
                        byte[] tscStatusQuery = { 0x1b, 0x21, 0x3f };// 判断是RP80D指令是否正确发送
                        currentPort.WriteData(tscStatusQuery, 0, tscStatusQuery.Length);
                        System.Threading.Thread.Sleep(100);
                        if (currentPort.ReadData(Returndata, 0, 1) > 0)
                        {
                            iWhichProtocol = TSC_Protocol;
                        }
                        else
                        {
                            //判断是RP80/RP70还是TSP和LP某些指令
                            byte[] paperStatusQuery = new byte[] { 0x1d, 0x72, 0x01 };// 判断是RP80D指令是否正确发送
                            currentPort.WriteData(paperStatusQuery, 0, paperStatusQuery.Length);
                            System.Threading.Thread.Sleep(100);
                            if (currentPort.ReadData(Returndata, 0, 1) > 0)
                            {
                                iWhichProtocol = ESC_PROTOCOL;
                            }
                            else
                            {
                                iWhichProtocol = STAR_PROTOCOL;
                            }
                        }
                    }
                }
                catch (TimeoutException)
                {
                    // A read timeout anywhere in either chain overrides any partial result with
                    // ESC.
                    iWhichProtocol = ESC_PROTOCOL; //读取超时则按ESC协议处理
                }
                finally
                {
                    // Runs on success and on any exception, so the port is closed before the
                    // result is returned or an exception other than TimeoutException propagates.
                    currentPort.ClosePort();
                }
                return iWhichProtocol;
            }
            else return -1;
        }

        /// <summary>
        /// 新增 是否星型命令集判定 20130811
        /// </summary>
        /// <returns></returns>
        public int IsStarProtocol()
        {
            // Like IsESCProtocol, this method closes the port after the probe.
            OpenPort(true);
            if (currentPort.IsOpen)
            {
                byte[] readData = new byte[4];
                // Presetting the fourth byte to 0x11 means that when fewer than four bytes arrive,
                // the check below still sees 0x11 and returns -1.
                readData[3] = 0x11;
                //判断是RP80/RP70还是TSP和LP某些指令
                byte[] starQuery = new byte[] { 0x1B, 0x1B, 0x81 };// 判断是RP80D指令是否正确发送
                try
                {
                    currentPort.WriteData(starQuery, 0, starQuery.Length);
                    System.Threading.Thread.Sleep(100);
                    // Exceptions from this write or read are not caught here; the finally block
                    // closes the port and the exception reaches the caller.
                    currentPort.ReadData(readData, 0, 4);
                }
                finally
                {
                    currentPort.ClosePort();
                }
                //如果返回值为0x11则表示机器不支持次命令. 同时表示了机器不支持 STAR协议,而是TSP协议
                if (0x11 == readData[3])
                {
                    // A -1 return leaves iWhichProtocol at its previous value.
                    return -1;
                }
                else if (0x00 == readData[3])
                {
                    // A fourth reply byte of 0x00 means ESC; any value other than 0x00 or 0x11,
                    // such as 0x01, means STAR.
                    iWhichProtocol = ESC_PROTOCOL;
                }
                else
                {
                    iWhichProtocol = STAR_PROTOCOL;
                }
                return iWhichProtocol;
            }
            else
                return -1;
        }
        /// <summary>
        /// 指令辅助类
        /// </summary>
        public CommandHelperBase CommandHelper
        {
            // The helper supplies the ESC byte sequences for SendSimpleCommand and DeleteOneImage;
            // replacing it changes the commands those methods send.
            get { return commandHelper; }
            set { commandHelper = value; }
        }
        public bool CancelCommunication
        {
            // Both accessors lock the same object so a flag set on one thread is seen by the read
            // loops on another.
            get
            { lock (syncCancelCommunication) { return cancelCommunication; } }
            set
            { lock (syncCancelCommunication) { cancelCommunication = value; } }
        }

        /// <summary>
        /// 设置新端口
        /// </summary>
        /// <param name="port">Port对象</param>
        public void SetPort(IPort port)
        {
            // Unlike SetPortsettings, the previous port is replaced without being closed, and the
            // new port is used in whatever open state it has.
            currentPort = port;
        }

        #region 图像操作
        /// <summary>
        /// 删除单张图像
        /// </summary>
        /// <param name="kc1">图像索引码</param>
        /// <param name="kc2">图像索引码</param>
        public void DeleteOneImage(byte kc1, byte kc2)
        {
            // The two key bytes are placed at offsets 7 and 8 of the helper's ESC command, and at
            // 8 and 9 of the star command, whose extra leading 0x1B shifts every later byte by
            // one.
            byte[] data = null;
            //生成命令
            if (iWhichProtocol == ESC_PROTOCOL)
            {
                data = new byte[commandHelper.QueryCommandLength(Command.IMAGE_DELETE_ONE)];
                commandHelper.PrepareCommand(Command.IMAGE_DELETE_ONE, data, 0);
                data[7] = kc1;
                data[8] = kc2;
            }
            else if (STAR_PROTOCOL == iWhichProtocol)
            {
                // Fixed star-set delete command; its last two zero bytes are placeholders
                // overwritten with kc1 and kc2.
                data = new byte[10] { 0x1B, 0x1D, 0x28, 0x4C, 0x04, 0x00, 0x30, 0x42, 0x00, 0x00 };
                data[8] = kc1;
                data[9] = kc2;
            }

            //发送命令
            currentPort.WriteData(data, 0, data.Length);
        }
        /// <summary>
        /// 删除所有图像
        /// </summary>
        public void DeleteAllImage()
        {
            // For ESC the helper's delete-all command is sent, for STAR the fixed 11-byte command;
            // under any other protocol value nothing is written.
            if (iWhichProtocol == ESC_PROTOCOL)
            {
                SendSimpleCommand(Command.IMAGE_DELETE_ALL);
            }
            else if (STAR_PROTOCOL == iWhichProtocol)
            {
                byte[] data = new byte[11] { 0x1B, 0x1D, 0x28, 0x4C, 0x05, 0x00, 0x30, 0x41, 0x43, 0x4C, 0x52 };
                currentPort.WriteData(data, 0, data.Length);
            }
        }
        /// <summary>
        /// 查询图像空间容量
        /// </summary>
        public int TotalImageSpace
        {
            get
            {
                // For example a model listed in totalImageSpace512 reports 512 * 1024 = 524288
                // bytes, any other 256 * 1024 = 262144.
                if (GlobalConst.totalImageSpace512.Contains("," + ModelName + ","))
                {
                    return totalImageSpace512;
                }
                else
                {
                    return totalImageSpace256;
                }
            }
        }
        /// <summary>
        /// 查询单个图像的最大体积
        /// </summary>

        public int MaxImageSize
        {
            get
            {
                return maxImageSize;
            }
        }
        /// <summary>
        /// 查询单个图像的最小体积
        /// </summary>
        public int MinImageSize
        {
            get
            {
                return minImageSize;
            }
        }
        /// <summary>
        /// 查询可下载图像的最大数量
        /// </summary>
        public int MaxImageCount
        {
            get
            {
                return maxImageCount;
            }
        }

        /// <summary>
        /// 查询最大打印图像宽度
        /// </summary>
        /// <returns></returns>
        public int  MaxImageWidth
        {
           get
            {
                return maxImageWidth;
            }
        }

        /// <summary>
        /// 查询最大打印图像高度
        /// </summary>
        /// <returns></returns>
        public int MaxImageHeight
        {
            get
            {
                return maxImageHeight;
            }
        }


        /// <summary>
        /// Returns the free image space the printer reports, or -1 when no usable reply arrives;
        /// ESC and star printers use different requests and reply formats.
        /// </summary>
        public int ImageQuerySpace()
        {
            int bufferSize = 1024;
            byte[] cmdBuffer = new byte[bufferSize];

          // For ESC the request is sent here and the reply is read by the polling loop after the
          // if block; under protocols other than ESC and STAR nothing is sent but the loop still
          // polls.
          if (iWhichProtocol == ESC_PROTOCOL)
            {
              SendSimpleCommand(Command.IMAGE_QUERY_SPACE);
            }
          else if (STAR_PROTOCOL == iWhichProtocol)
            {
                // This first read drains bytes already waiting, so the reply parsed below belongs
                // to the query sent next.
                currentPort.ReadData(cmdBuffer, 0, cmdBuffer.Length, false);
                byte[] data = new byte[8] { 0x1B, 0x1D, 0x28, 0x4C, 0x02, 0x00, 0x30, 0x33 };
                currentPort.WriteData(data, 0, data.Length);
                System.Threading.Thread.Sleep(20);
                int receivedLength = currentPort.ReadData(cmdBuffer, 0, cmdBuffer.Length, false);
                // A star reply is taken as digits from byte 12 up to, but not including, its last
                // two bytes; for 18 received bytes, bytes 12 to 15 form the number, and
                // Convert.ToInt32 throws FormatException if they are not digits.
                if (receivedLength > 12)
                {
                    String temp = "";
                    for (int i = 12; i < receivedLength - 2; i++)
                    {
                        temp += ((Char)cmdBuffer[i]).ToString();
                    }
                    return Convert.ToInt32(temp);
                }
                else
                {
                    return -1;
                }
            }

            // Up to 10 attempts, each after a 500 ms sleep, read a reply ending in 0x00 with at
            // most 20 bytes; the first attempt returning more than 3 counted bytes is parsed.
            for (int i = 0; i < 10; i++)
            {
                System.Threading.Thread.Sleep(500);
                int r = ReadDataUtilEOF(cmdBuffer, 0, 0x00, 20);
                if (r > 3)
                {
                    String temp = "";
                    // ReadDataUtilEOF counts the terminator but does not store it, so r counted
                    // bytes leave r-1 stored bytes; this skips the first two and takes the rest,
                    // e.g. two header bytes, "1024", then 0x00 gives r = 7 and the digits at 2 to
                    // 5.
                    for (int ii = 2; ii < r - 1; ii++)
                    {
                        temp += ((Char)cmdBuffer[ii]).ToString();
                    }
                    return Convert.ToInt32(temp);
                }


            }
            return -1;
        }

        /// <summary>
        /// Sends the total-space request through the command helper whatever the protocol, then
        /// reads and parses the reply the same way as the polling loop in ImageQuerySpace.
        /// </summary>
        public int ImageQueryTotalSpace()
        {
            int bufferSize = 1024;
            byte[] cmdBuffer = new byte[bufferSize];

            SendSimpleCommand(Command.IMAGE_QUERY_TOTAL_SPACE);

            for (int i = 0; i < 10; i++)
            {
                System.Threading.Thread.Sleep(500);
                int r = ReadDataUtilEOF(cmdBuffer, 0, 0x00, 20);

                if (r > 3)
                {
                    String temp = "";
                    for (int ii = 2; ii < r - 1; ii++)
                    {
                        temp += ((Char)cmdBuffer[ii]).ToString();
                    }
                    return Convert.ToInt32(temp);
                }
            }

            return -1;
        }

        /// <summary>
        /// The count is the smaller of the free slots and the number of minimum-sized images that
        /// fit; e.g. space 40960 with 30 images gives min(32 - 30, 40960 / 8192 = 5) = 2.
        /// </summary>
        public int CalcRemainedImageQty(int space, int existImageCount)
        {
            if (space >= minImageSize)
            {

                return Math.Min(maxImageCount - existImageCount, (space / minImageSize));
            }
            else
            {
                // Less space than one minimum-sized image (8192 bytes) allows no further image.
                return 0;
            }


        }
        #endregion

        public void PrintText(string message, string encoding, int autoFeedLine, bool cutPaper)
        {

            bool portStatus;
            // Without a port the method returns silently instead of throwing.
            if (null == currentPort)
            {
                return;
            }
            // The open state on entry decides in the finally block whether this method closes the
            // port again.
            portStatus = currentPort.IsOpen;
            try
            {
                if (!portStatus)
                {
                    currentPort.OpenPort();
                }
                // This 2-byte sequence is written before the text in this overload only.
                currentPort.WriteData(new byte[2] { 0x1b, 0x53 }, 0, 2) ;

                int i;
                byte[] data = null;
                // An empty encoding name falls back to the name from GetLanguageString.
                if (encoding != "")
                { data = Encoding.GetEncoding(encoding).GetBytes(message); }
                else
                { data = Encoding.GetEncoding(this.GetLanguageString()).GetBytes(message); }
                byte[] newLine = new byte[2] { 0x0d, 0x0a };
                currentPort.WriteData(data, 0, data.Length);
                // Each feed line is a CR LF pair; zero or a negative count writes none.
                for (i = 0; i < autoFeedLine; i++)
                {
                    currentPort.WriteData(newLine, 0, 2);
                }
                if (cutPaper)
                {
                    // 4-byte cut sequence, sent only when cutPaper is true.
                    byte[] cmdBuffer = new byte[] { 0x1d, 0x56, 0x42, 0x01 };
                    currentPort.WriteData(cmdBuffer, 0, 4);
                }
            }
            finally
            {
                if (!portStatus && currentPort.IsOpen)
                {
                    currentPort.ClosePort();
                }
            }
        }

        /// <summary>
        /// 打印用于测试的中英繁文本
        /// </summary>
        public void PrintText(string message, string encoding, int autoFeedLine, bool cutPaper,string strEncode)
        {
            // Like the overload above, except the text is encoded with strEncode and no prefix
            // bytes are written before it.
            bool portStatus;
            if (null == currentPort)
            {
                return;
            }
            portStatus = currentPort.IsOpen;
            try
            {
                if (!portStatus)
                {
                    currentPort.OpenPort();
                }
                // Encoding.GetEncoding throws when the name is not a known encoding; the finally
                // block still closes a port opened here.
                byte[] data = Encoding.GetEncoding(strEncode).GetBytes(message);
                byte[] newLine = new byte[2] { 0x0d, 0x0a };

                currentPort.WriteData(data, 0, data.Length);
                for (int i = 0; i < autoFeedLine; i++)
                {
                    currentPort.WriteData(newLine, 0, 2);
                }

                if (cutPaper)
                {
                    byte[] cmdBuffer = new byte[] { 0x1d, 0x56, 0x42, 0x01 };
                    currentPort.WriteData(cmdBuffer, 0, 4);
                }
            }
            finally
            {
                if (!portStatus && currentPort.IsOpen)
                {
                    currentPort.ClosePort();
                }
            }            
        }

        /// <summary>
        /// 写入Key与SN数据
        /// </summary>
        /// <param name="WriteData">要写入的数据</param>
        public void WriteKeySN(byte[] WriteData)
        {
            // The port is opened before the try block, so a failure to open propagates to the
            // caller.
            bool portStatus;
            portStatus = currentPort.IsOpen;
            if (!portStatus)
            {
                currentPort.OpenPort();
            }
            try
            {
                // A write error is shown in a message box and swallowed, so the caller cannot tell
                // from this void method whether the data was sent.
                currentPort.WriteData(WriteData, 0, WriteData.Length);
            }
            catch (Exception ex)
            {
                MessageBox.Show(PrinterConfigure.ResourceMine.ReadIDError + ex.Message);
            }
            finally
            {
                if (!portStatus && currentPort.IsOpen)
                {
                    currentPort.ClosePort();
                }
            }            
        }

        /// <summary>
        /// 打印用于测试的中英繁文本
        /// </summary>
        public void PrintSampleText_SimpleChinese()
        {
            // Prints the FontDownloadSuccess resource text, feeds eight CR LF lines and cuts only
            // on models listed in HaveCuter.
            bool portStatus;
            if (null == currentPort)
            {
                return;
            }
            portStatus = currentPort.IsOpen;
            try
            {
                if (!portStatus)
                {
                    currentPort.OpenPort();
                }

                // The text is encoded with the encoding named by GetLanguageString, as PrintText
                // does when given no encoding.
                byte[] data = Encoding.GetEncoding(this.GetLanguageString()).GetBytes(PrinterConfigure.ResourceMine.FontDownloadSuccess);
                byte[] newLine = new byte[2] { 0x0d, 0x0a };

                currentPort.WriteData(data, 0, data.Length);
                for (int i = 0; i < 8; i++)
                {
                    currentPort.WriteData(newLine, 0, 2);
                }

                if (GlobalConst.HaveCuter.Contains("," + ModelName + ","))
                {
                    byte[] cmdBuffer = new byte[] { 0x1d, 0x56, 0x42, 0x01 };
                    currentPort.WriteData(cmdBuffer, 0, 4);
                }
            }
            finally
            {
                if (!portStatus && currentPort.IsOpen)
                {
                    currentPort.ClosePort();
                }
            }
            
        }



        /// <summary>
        /// 打印图像
        /// </summary>
        /// <param name="kc1">图像1</param>
        /// <param name="kc2">图像2</param>
        public void PrintImage(byte kc1, byte kc2, byte[] position)
        {

          
            // Sends, in order: a resource label naming the two key bytes, a newline, the optional
            // position bytes, the protocol's print-image command, another newline and a cut for
            // models with a cutter; all of it goes through DirectIO rather than the port's
            // WriteData.
            bool portStatus;
            if (null == currentPort)
            {
                return;
            }
            portStatus = currentPort.IsOpen;
            try
            {
                if (!portStatus)
                {
                    currentPort.OpenPort();
                }

                
                // kc1 and kc2 are cast to char and formatted into the PrintImage resource string,
                // so the label shows the key bytes as characters.
                byte[] data = System.Text.Encoding.GetEncoding(this.GetLanguageString()).GetBytes(String.Format(PrinterConfigure.ResourceMine.PrintImage, (char)kc1, (char)kc2));
                DirectIO(data, 0, data.Length);

                // Environment.NewLine encoded as UTF-8 is used for both newlines here, unlike the
                // fixed CR LF pair in PrintText.
                byte[] newLine = System.Text.Encoding.UTF8.GetBytes(System.Environment.NewLine);
                DirectIO(newLine, 0, newLine.Length);


                // An empty position array skips the positioning step.
                if (position.Length != 0)
                {
                    DirectIO(position, 0, position.Length);
                }

                byte[] cmdBuffer = null;
                if (iWhichProtocol == ESC_PROTOCOL)
                {
                    // As in DeleteOneImage, the key bytes go at 7 and 8 for ESC and at 8 and 9 for
                    // the star command with its extra leading 0x1B.
                    cmdBuffer = new byte[11] { 0x1d, 0x28, 0x4c, 0x06, 0x00, 0x30, 0x45, 0x00, 0x00, 0x01, 0x01 };
                    cmdBuffer[7] = kc1;
                    cmdBuffer[8] = kc2;
                }
                else if (STAR_PROTOCOL == iWhichProtocol)
                {
                    cmdBuffer = new byte[] { 0x1B, 0x1D, 0x28, 0x4C, 0x06, 0x00, 0x30, 0x45, 0x00, 0x00, 0x01, 0x01 };
                    cmdBuffer[8] = kc1;
                    cmdBuffer[9] = kc2;
                }

                DirectIO(cmdBuffer, 0, cmdBuffer.Length);
                DirectIO(newLine, 0, newLine.Length);

                //切纸
                if (GlobalConst.HaveCuter.Contains("," + ModelName + ","))
                {
                    byte[] cutCommand = new byte[] { 0x1d, 0x56, 0x42, 0x01 };
                    DirectIO(cutCommand, 0, cutCommand.Length);
                }
            }
            finally
            {
                if (!portStatus && currentPort.IsOpen)
                {
                    currentPort.ClosePort();
                }
            }
           
        }

               /// <summary>
        /// 测试连线配置是否正确
        /// 重载 自动切换打印机(自动回传)模式
        /// </summary>
        /// <returns>测试是否成功，如果返回true则为成功</returns>
        public bool TestConnection()
        {
            // A connection counts as working when the printer answers the auto-reply request made
            // by SwitchAutoReplayStatus.
            return SwitchAutoReplayStatus();
        }

        public bool SwitchAutoReplayStatus()
        {
            // Returns whether the printer answered after auto-reply was switched on; when it did,
            // auto-reply is switched off again.
            bool replied = false;
            bool isOpen = currentPort.IsOpen;
            try
            {
                if (!isOpen)
                {
                    // A port opened by this method has ReceiveDataAsync turned off first and set
                    // false again after closing; a port already open keeps its current setting.
                    currentPort.ReceiveDataAsync = false;
                    currentPort.OpenPort();
                }
                byte[] buffer = new byte[4];
                byte[] autoReplyOn = new byte[] { 0x1d, 0x61, 0xff };                    
                currentPort.WriteData(autoReplyOn, 0, autoReplyOn.Length); //如果打印机不支持该指令，会打印出乱码，可以一定程度判断
                                  
                // Up to six reads (itimes 0 to 5) of a 4-byte buffer; a read giving more than 2
                // bytes counts as a reply, a shorter read pauses 2 ms, and timeouts are ignored.
                for (int itimes = 0; itimes <= 5; itimes++)
                {
                                       
                    try
                    {
                        if (currentPort.ReadData(buffer, 0, 4) > 2)
                        {                                
                            replied = true;
                        }
                        else
                        {
                            System.Threading.Thread.Sleep(2);
                        }
                    }
                    catch (TimeoutException)
                    {
                    }
                    if (replied)
                    {
                        break;
                    }
                }
                

                if (replied)
                {
                    //关闭自动回传
                    byte[] autoReplyOff = new byte[] { 29, 97, 0 }; 
                    // The same command with 0 as its last byte turns auto-reply off; it is sent
                    // only when a reply came.
                    currentPort.WriteData(autoReplyOff, 0, autoReplyOff.Length);
                }
            }
            catch (Exception exception)
            {
                // Any failure, including a failed open, becomes an ExceptionData with action
                // Prompt; the original exception is not kept as the inner one, and only its
                // Message appears in the text.
                throw new ExceptionData(new Exception(), PrinterConfigure.ResourceMine.connectFailure + Environment.NewLine 
                                                        +PrinterConfigure.ResourceMine.errorMessage + exception.Message, BRITETO.ProvideBase.ExceptionAction.Prompt);
            }
            finally
            {
                // Only a port this method opened is closed.
                if (!isOpen)
                {
                    currentPort.ClosePort();
                    currentPort.ReceiveDataAsync = false;
                }
            }
            return replied;
        }

        #region 协议层方法
        /// <summary>
        /// 根据指定的命令类型创建命令数据流
        /// </summary>
        /// <param name="cmd">命令类型</param>
        /// <param name="cmdBuffer">写入数组（传出）</param>
        /// <param name="offset">写入偏移量</param>
        /// <param name="maxLength">最大长度</param>
        /// <returns>写入字节数</returns>
        public int GetCommand(PrintCommand cmd, ref byte[] cmdBuffer, int offset, int maxLength)
        {
            // Only DOWNLOAD_IMG_CMD produces output: it writes 2 bytes at offset and returns 2;
            // any other command writes nothing and returns 0.
            int wlength = 0;
            //获取命令的长度
            switch (cmd)
            {
                case PrintCommand.DOWNLOAD_IMG_CMD:                    
                    // The two bytes go at offset, and their count is returned.
                    if (maxLength <= 0) maxLength = 2;                    
                    wlength = 2;
                    break;              
            }

            //开始其写工作
            switch (cmd)
            {
                case PrintCommand.DOWNLOAD_IMG_CMD:
                    // cmdBuffer must already have room for offset + 2 bytes; the array reference
                    // is not replaced despite being passed by ref.
                    cmdBuffer[offset] = 0x12;
                    cmdBuffer[offset + 1] = 0x46;

                    break;
            }
            return wlength;
        }
        /// <summary>
        /// 读取与某个命令必然配套的单指令
        /// </summary>
        /// <param name="dataReceived">接收到的数据(传出)</param>
        /// <param name="offset">偏移量</param>
        /// <param name="expectDatalength">期望读取的字节数</param>
        /// <returns>读取的字节数</returns>
        public int ReadData(ref byte[] dataReceived, int offset, int expectDatalength)
        {
            // Returns the byte count once at least expectDatalength bytes have arrived, else
            // throws TimeoutException.
            int readnum = 0;
            int retry = 0;


            if (dataReceived == null)
            {
                // A null buffer is allocated as offset + expectDatalength bytes, and the ref
                // parameter hands the new array back to the caller.
                dataReceived = new byte[offset + expectDatalength];
            }
            int byteRead = offset;
            int byteToRead = expectDatalength;

            try
            {
                do
                {
                    // The sleep grows with each retry, 0, 30, 60, 90 then 120 ms, across at most
                    // five reads; e.g. expecting 4 bytes, reads of 1 then 3 return 4 after 30 ms
                    // of sleeping.
                    System.Threading.Thread.Sleep(30 * retry);
                    // Each read appends after the bytes already received and asks only for the
                    // bytes still missing.
                    int thisRead = currentPort.ReadData(dataReceived, byteRead, byteToRead);
                    readnum += thisRead;
                    byteRead += thisRead;
                    byteToRead -= thisRead;

                    ++retry;

                } while ((readnum < expectDatalength) && (retry < 5) && !CancelCommunication);
            }
            catch (TimeoutException)
            {
            }

            //数据异常 而且未超时 需重试

            if (readnum >= expectDatalength)
            {
                // Too few bytes, whether from a port timeout, five short reads or cancellation,
                // all end in the TimeoutException below.
                return readnum;
            }
            else
            {
                throw new TimeoutException();
            }
        }

        /// <summary>
        /// Like the overload above, but with a fixed 100 ms sleep before each read, intRetry as the
        /// read limit (at least one read happens even when it is 0), and success only when exactly
        /// expectDatalength bytes were counted.
        /// </summary>
        public int ReadData(ref byte[] dataReceived, int offset, int expectDatalength, int intRetry)
        {
            int readnum = 0;
            int retry = 0;

            if (dataReceived == null)
            {
                dataReceived = new byte[offset + expectDatalength];
            }
            int byteRead = offset;
            int byteToRead = expectDatalength;

            try
            {
                do
                {
                    System.Threading.Thread.Sleep(100);
                    int thisRead = currentPort.ReadData(dataReceived, byteRead, byteToRead);
                    readnum += thisRead;
                    byteRead += thisRead;
                    byteToRead -= thisRead;

                    ++retry;

                } while ((readnum < expectDatalength) && (retry < intRetry) && !CancelCommunication);
            }
            catch (TimeoutException)
            {
            }

            //数据异常 而且未超时 需重试

            if (readnum == expectDatalength)
            {
                return readnum;
            }
            else
            {
                throw new TimeoutException();
            }
        }

        /// <summary>
        /// 读取端口数据。
        /// 
        /// <note>
        /// 该方法与unbuffer类型端口配合使用。
        /// 
        /// <code lang="CS">
        /// byte[] deltArray = new byte[1024];
        /// int size = port.ReadData(deltArray, 0, 32);
        /// List&lt;byte&gt; recvList = new List&lt;byte&gt;(1024);
        /// while (size > 0)
        /// {
        ///     for (int i = 0; i &lt; size; i++)
        ///         recvList.Add(deltArray[i]);
        ///     size = port.ReadData(deltArray, 0, 32);
        /// }
        /// MessageBox.Show(recvList.Count.ToString());
        /// </code>
        /// 
        /// </note>
        /// </summary>
        /// <param name="dataReceived">读取数据缓冲区</param>
        /// <param name="offset">缓冲区偏移量</param>
        /// <param name="expectDatalength">期望读取数据长度</param>
        /// <returns>读取的实际数据长度</returns>
        public int ReadDataS(ref byte[] dataReceived, int offset, int expectDatalength)
        {
            int readnum = 0;

            try
            {
                // A single read with the port's retry argument false; a timeout gives 0, and,
                // unlike ReadData, a null buffer is not allocated.
                readnum = currentPort.ReadData(dataReceived, offset, expectDatalength, false);
            }
            catch (TimeoutException)
            {
            }

            return readnum;
        }

        /// <summary>
        /// 读取端口数据。
        /// </summary>
        /// <param name="dataReceived">读取数据缓冲区</param>
        /// <param name="offset">缓冲区偏移量</param>
        /// <param name="expectDatalength">期望读取数据长度</param>
        /// <param name="retry">指定是否自动重试一次</param>
        /// <returns>读取的实际数据长度</returns>
        public int ReadDataS(ref byte[] dataReceived, int offset, int expectDatalength, bool retry)
        {
            int readnum = 0;

            try
            {
                // Same single read as above, except the caller's retry flag is passed to the port.
                readnum = currentPort.ReadData(dataReceived, offset, expectDatalength, retry);
            }
            catch (TimeoutException)
            {
            }

            return readnum;
        }

        /// <summary>
        /// 根据指定的命令类型创建命令数据流，然后加入缓冲区
        /// </summary>
        /// <param name="command">命令类型</param>
        public void SendSimpleCommand(Command command)
        {
            // The helper builds the full byte sequence and it is written in one call; the port
            // must already be open, as nothing here opens it.
            byte[] buffer = commandHelper.GetCommand(command);
            currentPort.WriteData(buffer, 0, buffer.Length);

        }

        /// <summary>
        /// 读取数据到指定结束符为止的所有数据
        /// </summary>
        /// <param name="buffer">应返回的数据buffer</param>
        /// <param name="offset">应返回的数据buffer的偏移量</param>
        /// <param name="eof">结束符byte</param>
        /// <param name="maxSize">最大的数据长度</param>
        /// <returns>实际读到的数据长度</returns>
        public int ReadDataUtilEOF(byte[] buffer, int offset, byte eof, int maxSize)
        {
            // Passing 0 as the start byte makes the overload below store data from the first byte
            // it reads.
            return ReadDataUtilEOF(buffer, offset, 0, eof, maxSize);
        }

        /// <summary>
        /// 读取数据到指定结束符为止的所有数据
        /// </summary>
        /// <param name="buffer">应返回的数据buffer</param>
        /// <param name="offset">应返回的数据buffer的偏移量</param>
        /// <param name="soh">起始符byte</param>
        /// <param name="eof">结束符byte</param>
        /// <param name="maxSize">最大的数据长度</param>
        /// <returns>实际读到的数据长度</returns>
        public int ReadDataUtilEOF(byte[] buffer, int offset, byte soh, byte eof, int maxSize)
        {
            // Collects bytes into buffer until eof or the size limit, across up to six read passes
            // (retry++ < 5) with a 100 ms sleep after each pass that does not end.
            int readNum = 0;
            int retry = 0;
            int thisBulk = 0;
            // With a nonzero soh, bytes are discarded until soh appears; soh itself is neither
            // stored nor counted.
            bool begin = (soh == 0);
            bool endFlag = false;

            // The scratch buffer is sized to maxSize, so a single read can return more bytes than
            // the caller's limit.
            if (maxSize > _tmp_readdata_buf.Length)
                _tmp_readdata_buf = new byte[maxSize];

            do
            {
                try
                {
                    bool pstatus = this.currentPort.IsOpen;
                    // A closed port is opened for this pass and closed again at its end.
                    if (!pstatus) this.currentPort.OpenPort();

                    // The last argument is false for USBObject ports and true for all other ports.
                    thisBulk = (this.currentPort.ReadData(_tmp_readdata_buf, 0, _tmp_readdata_buf.Length, !(this.currentPort is USBObject)));

                    //包含数据
                    if (thisBulk > 0)
                    {
                        for (int x = 0; x < thisBulk; x++)
                        {
                            if (begin)	//数据接收开始了！
                            {
                                // readNum counts the eof byte too, so a reply ended by eof returns
                                // one more than the number of bytes stored in buffer.
                                readNum++;

                                if (_tmp_readdata_buf[x] == eof)
                                {
                                    endFlag = true;
                                    break;
                                }
                                else
                                {
                                    buffer[offset++] = _tmp_readdata_buf[x];
                                }
                                // The count is checked after the byte is already copied, so up to
                                // maxSize+1 bytes can be written past offset; reading then ends.
                                if (readNum > maxSize)
                                {
                                    endFlag = true;
                                    break;
                                }
                            }
                            else
                            {
                                if (soh == _tmp_readdata_buf[x])
                                    begin = true;
                            }
                        }
                    }

                    // Bytes after eof in the same raw read are dropped, since the loop broke out
                    // before reaching them.
                    if (!pstatus && this.currentPort.IsOpen) this.currentPort.ClosePort();
                }
                catch (TimeoutException) { }

                //读到结束符了
                if (endFlag == true)
                {
                    break;
                }

                System.Threading.Thread.Sleep(100);// 等待的时间根据情况而定

                // Cancellation is checked only after the 100 ms sleep, so a cancelled read returns
                // the bytes counted so far.
                if (CancelCommunication)
                {
                    break;
                }
            }
            while (retry++ < 5);
            return readNum;
        }
        #endregion

        #region 下载
        /// <summary>
        /// DownloadEvent存贮器
        /// </summary>
        private event DownloadNoticeEvent downloadNoticeEvent;
        /// <summary>
        /// 设置下载相关参数
        /// </summary>
        /// <param name="control">用于显示的控件,如为DataGridView请传入其Parent属性 </param>
        /// <param name="eventHandle">监听下载信息所用的Event</param>
        public void SetDownloadEvent(Control control, DownloadNoticeEvent eventHandle)
        {
            // Stores the control used for thread marshalling and the handler; FireDownloadEvent
            // does nothing until both are set.
            this.downloadControlInvoke = control;
            this.downloadNoticeEvent = eventHandle;
        }
        /// <summary>
        /// 触发DownloadNoticeEvent
        /// </summary>
        /// <param name="e"></param>
        public void FireDownloadEvent(DownloadNoticeEventArgs e)
        {
            // Control.Invoke runs the handler on the thread that owns the control and waits for it
            // to finish.
            try
            {
                if (downloadControlInvoke != null)
                {
                    if (downloadNoticeEvent != null)
                    {
                        downloadControlInvoke.Invoke(
                            downloadNoticeEvent,
                            new object[] { e });
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the handler or from Invoke are caught here and not passed on, so
                // download notices never stop the caller.
                string s = ex.Message;
            }

        }

        /// <summary>
        /// Set only through SetDownloadEvent.
        /// </summary>
        protected Control downloadControlInvoke = null;
        #endregion

        #region 设定打印机ID与SN
        /// <summary>
        /// 下载ID与SN
        /// </summary>
        /// <param name="ID">ID码</param>
        /// <param name="SN">sn码</param>
        public bool IDSNDownload(string ID, string SN)
        {
            // A port this method opens is closed again. A write error gives false.
            bool isOpen = currentPort.IsOpen;
            if (!isOpen)
            { currentPort.OpenPort(); }

            byte[] setCommand=new byte[1];
            // A single command byte is sent.
            setCommand[0] = 0x5F;

            try
            {
                 currentPort.WriteData(setCommand, 0, 1);
            }
            catch (Exception ex)
            {
                // The error is shown to the user before false is returned, and the finally block
                // still closes a port opened here.
                MessageBox.Show(PrinterConfigure.ResourceMine.ReadIDError  + ex.Message);
                return false;
            }
            finally
            {
                if (!isOpen) currentPort.ClosePort();
            }
            // true means only that WriteData returned without throwing.
            return true;
        }
        #endregion

        /// <summary>
        /// 初始化下载字库端口
        /// </summary>
        public void  InitPortForDownloadFonts()
        {
            // Opening, closing and opening again leaves the port open on return; the caller must
            // close it after the download.
            this.currentPort.OpenPort();
            this.currentPort.ClosePort();
            this.currentPort.OpenPort();
        }

        /// <summary>
        /// 初始化TSC下载字库端口
        /// </summary>
        public void InitPortForDownloadFontsTSC()
        {
            // Same open-close-open sequence as InitPortForDownloadFonts, also leaving the port
            // open.
            this.currentPort.OpenPort();
            this.currentPort.ClosePort();
            this.currentPort.OpenPort();
        }
    }
}
