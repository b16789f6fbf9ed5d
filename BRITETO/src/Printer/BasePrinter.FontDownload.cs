/*
 * Sends a font or print file from disk to the printer on currentPort in framed packets, reporting
 * each stage through FireDownloadEvent with one reused DownloadNoticeEventArgs. All three methods
 * follow the same order: check the file, count packets, prepare the port if it was closed, repeat
 * a command until the printer answers "OK", then send each packet and check a 12-byte
 * acknowledgement, trying each packet up to four times. They differ in handshake command, packet
 * size taken from GlobalConst model lists, waits after the first packet, and an extra trailing
 * packet. CancelCommunication is polled throughout and makes each method return false.
 */
using System;
using System.Text;
using System.IO;
using BRITETO.EntLib.Ports;
using BRITETO.ProvideBase;
using BRITETO.Printer.PrinterConfigure;
using System.Threading;

namespace BRITETO.Printer
{
    /// <summary>
    /// 打印机基类
    /// </summary>
    public abstract partial class BasePrinter
    {
        #region 公共方法

        /// <summary>
        /// Downloads a dot-matrix font file. Packet size is 1024 bytes for models in
        /// OnePackegIs1024 and 2048 otherwise. Models in PT561_Serial get a fixed checksum field
        /// and a looser acknowledgement check, and AR5C adds FontType to the handshake. Returns
        /// true only when the last packet was acknowledged and no cancel was seen. An empty file
        /// yields no packets, so it returns false after raising DownloadCompleteFailed.
        /// </summary>
        public bool DownloadFonts(string fileName)
        {
            // One event-args object is reused for every notification, so fields set for earlier
            // events, such as file size and counts, stay populated in later ones.
            DownloadNoticeEventArgs e = new DownloadNoticeEventArgs();
            // A missing path, or a path that names no file, is reported as an Error event instead
            // of an exception, and the method stops before touching the port.
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
            {
                e.EventType = DownloadNoticeEventType.Error;
                e.ErrorMessage = ResourceMine.NoSelectedFiles;
                e.OccuredException = null;
                this.FireDownloadEvent(e);
                return false;
            }


            int totalFilePackageCount = 0;
            long totalFileSize = 0;
            // The model name is wrapped in commas so that it matches only a whole comma-delimited
            // entry of the list, not a fragment of a longer model name.
            int packageSize = GlobalConst.OnePackegIs1024.Contains("," + modelName + ",") ? 1024 : 2048;

            long totalDownloadedSize = 0;

            //本次下载授否成功;
            bool downloadResult = false;

            //如果端口未打开，函数结束前会关闭端口
            bool isPortOpen = currentPort.IsOpen;

            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                // The packet count is the file length divided by packageSize, rounded up. A
                // 5000-byte file with 2048-byte packets gives ceil(2.44) = 3 packets. The file is
                // opened here only to measure it and is opened again for the transfer.
                totalFilePackageCount += Convert.ToInt32(Math.Ceiling(Convert.ToDouble(fs.Length) / Convert.ToDouble(packageSize)));
                totalFileSize += fs.Length;
            }

            //抛出事件，传送下载字节长度和次数
            e.EventType = DownloadNoticeEventType.CountPackets;
            e.FileCount = 1;
            e.TotalFileSize = totalFileSize;
            e.TotalPackageCount = totalFilePackageCount;
            this.FireDownloadEvent(e);

            byte[] CommandHead;
            byte[] Command;
            byte[] response = new byte[2];
            
            try
            {
                try
                {
                    //开启端口
                    e.EventType = DownloadNoticeEventType.OpenPort;
                    this.FireDownloadEvent(e);
                    // InitPortForDownloadFonts runs only when the port was closed on entry; an
                    // already-open port is used with its current settings.
                    if (!isPortOpen)
                    {
                        //发送下载字库的命令前进行联机参数初始化，若此时联机需要密码则需要在此处理，
                        //否则在发送下载字库的命令过程中报端口关闭的错误
                        InitPortForDownloadFonts();
                    }

                    // Counts handshake attempts. The loop below sends the locate command at most
                    // twice, and fewer times if a cancel is seen.
                    int handshakeTries = 0;

                    //通知开始下载
                    e.EventType = DownloadNoticeEventType.StartDownload;
                    this.FireDownloadEvent(e);

                    do
                    {
                        handshakeTries++;

                        downloadResult = false;
                        // Only AR5C gets a third command byte, parsed from FontType. byte.Parse
                        // throws if FontType is not a number from 0 to 255, and the outer catch
                        // turns that into an Error event.
                        if ("AR5C" == ModelName)
                        {
                            CommandHead = new byte[3];
                            CommandHead[0] = 0x12;//DC2
                            CommandHead[1] = 0x46;//F-找到字库位置码
                            CommandHead[2] = byte.Parse(FontType);
                            Command = CommandHead;
                        }
                        else
                        {
                            CommandHead = new byte[2];
                            CommandHead[0] = 0x12;//DC2
                            CommandHead[1] = 0x46;//F-找到字库位置码
                            Command = CommandHead;
                        }
                        // A fresh two-byte buffer for each attempt keeps bytes left from a failed
                        // attempt from being taken as OK.
                        response = new byte[2];
                        try
                        {
                            currentPort.WriteData(Command, 0, Command.Length);

                            // Waits 100 ms after the command before reading the two-byte reply.
                            Thread.Sleep(100);

                            int readCount = 0;
                            try
                            {
                                // A timeout is swallowed and leaves readCount at 0, so a silent
                                // printer counts as a failed attempt, not an error. The reply
                                // passes only as exactly the two ASCII bytes 'O' and 'K'.
                                readCount = this.ReadData(ref response, 0, 2);
                            }
                            catch (TimeoutException)
                            { }
                            if (2 == readCount && response[0] == 0x4F && response[1] == 0x4B)
                            {
                                downloadResult = true;
                            }
                        }
                        catch (Exception exp)
                        {
                            // Any other failure of the write or read ends the handshake at once
                            // and goes to the outer catch. Only a missing or wrong reply is tried
                            // again.
                            downloadResult = false;
                            throw exp;
                        }
                    } while (!downloadResult && handshakeTries < 2 && !CancelCommunication);

                    // Reached after two failed attempts or a cancel. The thrown error becomes an
                    // Error event unless CancelCommunication is set; in that case the outer catch
                    // drops it and the method returns false.
                    if (!downloadResult)
                    {
                        throw new ExceptionData(ResourceMine.DownloadFontCodeError, ExceptionAction.All);
                    }

                    // TotalDownloadedPackageCount is reset here because each completed packet adds
                    // one to the value already held in e.
                    e.EventType = DownloadNoticeEventType.Downloading;
                    e.TotalDownloadedSize = 0;
                    e.TotalDownloadedPackageCount = 0;

                    // Packet layout: bytes 0-3 hold the fixed marker, 4-7 the zero-based packet
                    // index, 8-9 the payload length, then packageSize payload bytes, then a 2-byte
                    // checksum. With 2048-byte packets the buffer is 10 + 2048 + 2 = 2060 bytes.
                    byte headLen = 10;
                    byte tailLen = 2;

                    byte[] data = new byte[headLen + packageSize + tailLen];

                    //包头
                    data[0] = 0xDD;
                    data[1] = 0xCC;
                    data[2] = 0xBB;
                    data[3] = 0xAA;

                    // Bytes 4-9 start at zero. The packet index and length overwrite them for each
                    // packet, and only the marker stays fixed from packet to packet.
                    for (int i = 4; i < headLen; i++)
                    {
                        data[i] = 0;
                    }

                    // The acknowledgement is 12 bytes: an echo of the first 8 packet bytes, two
                    // status bytes, and a checksum over those 10 bytes.
                    response = new byte[12];

                    #region 下载点阵字库文件

                    // A cancel seen after the handshake returns before any packet is sent. The
                    // finally block still closes the port if it was closed on entry.
                    if (CancelCommunication)
                    {
                        return false;
                    }



                    downloadResult = false;
                    // The file is reopened for sequential reads, so each Read continues where the
                    // previous packet's read ended.
                    using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                    {
                        int pkgCount = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(fs.Length) / Convert.ToDouble(packageSize)));

                        e.EventType = DownloadNoticeEventType.Downloading;
                        // Only the part after the last backslash is reported: C:\fonts\f.bin gives
                        // f.bin. A path with no backslash, or whose only backslash is at index 0,
                        // is reported whole.
                        int pos = fileName.LastIndexOf("\\");
                        e.CurrentFileName = pos > 0 ? fileName.Substring(pos + 1) : fileName;
                        e.CurrentFileItemNo = 1;
                        e.CurrentFileSize = fs.Length;
                        e.CurrentFilePackageCount = pkgCount;
                        e.CurrentFilePackageNo = 0;
                        e.CurrentDownloadSize = 0;
                        this.FireDownloadEvent(e);


                        //剩余等待发送的字符数
                        int remainByteCount = (int)fs.Length;
                        //当前文件下载的总字节长度
                        long curDownLoadSize = 0;
                        //填入待发送的数据
                        for (int i = 0; i < pkgCount; i++)
                        {
                            if (CancelCommunication)
                            {
                                return false;
                            }

                            int curSendCount;
                            // Every packet but the last takes packageSize bytes, and the last
                            // takes what remains. Example: 5000 bytes with 2048-byte packets sends
                            // 2048, 2048, then 904. remainByteCount is not reduced for the short
                            // packet because no packet follows it.
                            if (remainByteCount >= packageSize)
                            {
                                curSendCount = packageSize;
                                remainByteCount = remainByteCount - curSendCount;
                            }
                            else
                            {
                                curSendCount = remainByteCount;
                            }


                            // Everything from byte 8 to the end is refilled with 0xFF before each
                            // packet. The unused tail of a short last packet is therefore sent as
                            // 0xFF, not as bytes left from the previous packet. Bytes 8-9 are then
                            // overwritten with the length.
                            for (int k = (headLen - 2); k < data.Length; k++)
                            {
                                data[k] = 0xFF;
                            }
                            if (curSendCount > 0)
                            {
                                // Reads the payload straight into the packet buffer, just after
                                // the 10-byte header.
                                fs.Read(data, headLen, curSendCount);
                            }
                            //包序号
                            ByteArrayUtility.Int32ToByteArray(i, data, 4);

                            //数据长度
                            ByteArrayUtility.ShortToByteArray((short)curSendCount, data, 8);

                            //检验和
                            int checkSum = 0;

                            // For PT561_Serial models the checksum field is fixed at 0xFFFF
                            // instead of being computed.
                            if (GlobalConst.PT561_Serial.Contains("," + ModelName + ","))
                            {
                                checkSum = 0xFFFF;
                            }
                            else
                            {
                                // Sums the header and the whole payload area, including any 0xFF
                                // padding but not the checksum bytes, and keeps the low 16 bits
                                // after each addition. For a full 1024-byte packet 0, the header
                                // alone adds 0xDD+0xCC+0xBB+0xAA = 782, plus 4 from the length
                                // bytes 0x04 and 0x00, giving 786 before the payload.
                                for (int j = 0; j < (headLen + packageSize); j++)
                                {
                                    checkSum += data[j];
                                    checkSum &= 0x0FFFF; //按WORD计算校验和
                                }
                            }

                            // The checksum slot is at index headLen + packageSize, which stays the
                            // same even for a short last packet, because the payload area is
                            // always sent at full size.
                            if (GlobalConst.PT561_Serial.Contains("," + ModelName + ","))
                            {
                                data[headLen + packageSize] = 0xFF;
                                data[headLen + packageSize + 1] = 0xFF;
                            }
                            else
                            {
                                ByteArrayUtility.ShortToByteArray((short)checkSum, data, headLen + packageSize);
                            }

                            //发送数据
                            int retryCount = 0;
                            // Each packet is tried at most four times. retryCount is 0, 1, 2 and 3
                            // on the tries, and the post-increment test 3 < 3 ends the loop after
                            // the fourth. A cancel also stops the loop after the current try.
                            do
                            {
                                try
                                {


                                    //清空响应数据
                                    for (int j = 0; j < response.Length; j++)
                                    {
                                        response[j] = 0;
                                    }

                                    //发送数据
                                    currentPort.WriteData(data, 0, headLen + packageSize + 2);

                                    //只有12*12的点阵库打印要等待3秒钟才可接收指令
                                    if (GlobalConst.PT561_Serial.Contains("," + ModelName + ",") && i == 0)
                                    {
                                        // PT561_Serial is checked first, so a model in both lists
                                        // waits 3 s, not 14 s. Either wait happens only after the
                                        // first packet.
                                        System.Threading.Thread.Sleep(3000);
                                    }
                                    else if (GlobalConst.PPTII_ADownloadFontsDelay.Contains("," + modelName + ",") && i == 0)
                                    {
                                        System.Threading.Thread.Sleep(14000);
                                    }

                                    // The last packet's reply is read into a 256-byte buffer. The
                                    // wait still ends as soon as byte 10 or 11 is non-zero, so the
                                    // printer need not send 256 bytes.
                                    if (i == pkgCount - 1)
                                    {
                                        response = new byte[256];
                                    }

                                    //读等待响应
                                    int readLenTmp = 0;
                                    int returnDataIndex = 0;
                                    int returnDataCount = response.Length;

                                    //总时长每延时一次增加1,乘以20得出延时时长,延时依次为20,40,60,80,100毫秒
                                    int delay = 0;

                                    //延时
                                    System.Threading.Thread.Sleep(30);
                                    // Reads until the buffer is full, byte 10 or 11 is non-zero,
                                    // five extra waits have been made, or a cancel is seen. After
                                    // the initial 30 ms, a silent printer is given about 330 ms of
                                    // sleeping in total, plus the time each read takes.
                                    do
                                    {
                                        try
                                        {
                                            readLenTmp = 0;
                                            // Each read appends at returnDataIndex and asks only
                                            // for the bytes still missing. A timeout adds nothing,
                                            // and the loop waits longer.
                                            readLenTmp += currentPort.ReadData(response, returnDataIndex, returnDataCount);
                                            returnDataIndex += readLenTmp;
                                            returnDataCount -= readLenTmp;
                                        }
                                        catch (TimeoutException)
                                        { }

                                        if (returnDataCount > 0 && (response[11] == 0 && response[10] == 0))
                                        {
                                            //串口通讯时，多次读取数据，数据时长倍增
                                            System.Threading.Thread.Sleep(++delay * 20);
                                        }
                                    } while (returnDataCount > 0 && response[11] == 0 && response[10] == 0 && delay < 5 && !CancelCommunication);


                                    //只有在最后一次接收时没接收完成的情况下才报错
                                    if (returnDataCount > 0 && retryCount == 3 && (response[11] == 0 && response[10] == 0))
                                    {
                                        // In this method an incomplete reply throws only on the
                                        // fourth try. On earlier tries it falls through to the
                                        // checks below, and the packet is sent again if they fail.
                                        throw new ExceptionData(ResourceMine.DownloadFontConnectError, ExceptionAction.All);
                                    }


                                    // The reply must echo the marker and packet index exactly.
                                    downloadResult = true;
                                    for (int j = 0; j < 8; j++)
                                    {
                                        if (response[j] != data[j])
                                        {
                                            downloadResult = false;
                                            break;
                                        }
                                    }
                                    // Models outside PT561_Serial also need status bytes 8 and 9
                                    // to be zero, and bytes 10 and 11 to hold the 16-bit sum of
                                    // reply bytes 0-9, low byte first. For packet 0 the echo sums
                                    // to 782 = 0x030E, so the reply must end 0x00 0x00 0x0E 0x03.
                                    if (!GlobalConst.PT561_Serial.Contains("," + ModelName + ","))
                                    {
                                        if (downloadResult && response[8] == 0 && response[9] == 0)
                                        {
                                            checkSum = 0;
                                            for (int j = 0; j < 10; j++)
                                            {
                                                checkSum += response[j];
                                                checkSum &= 0x0FFFF; //按WORD计算校验和
                                            }
                                            downloadResult = response[10] == (checkSum & 0x0FF)
                                                    && response[11] == ((checkSum & 0x0FF00) >> 8);
                                        }
                                        else
                                        {
                                            downloadResult = false;
                                        }
                                    }
                                }
                                catch (Exception exp)
                                {
                                    // Exceptions from the write or read are not retried. They
                                    // leave the retry loop at once and are reported by the outer
                                    // catch.
                                    downloadResult = false;
                                    throw exp;
                                }
                                if (downloadResult)
                                {
                                    break;
                                }
                            } while (retryCount++ < 3 && !CancelCommunication);

                            // Reached with a rejected reply after four tries, or after a cancel.
                            // Under a cancel the outer catch drops the thrown error.
                            if (!downloadResult)
                            {
                                throw new ExceptionData(ResourceMine.DownloadFontConnectError, ExceptionAction.All);
                            }

                            // Progress counts payload bytes only, so after a 5000-byte file the
                            // total is 5000, not the 3 x 2060 bytes written to the port.
                            curDownLoadSize += curSendCount;
                            totalDownloadedSize += curSendCount;

                            // CurrentFilePackageNo is the zero-based packet index, while
                            // TotalDownloadedPackageCount counts completed packets starting from
                            // 1.
                            e.EventType = DownloadNoticeEventType.CompleteOnePacket;
                            e.CurrentFilePackageNo = i;
                            e.CurrentDownloadSize = curDownLoadSize;
                            e.TotalDownloadedSize = totalDownloadedSize;
                            e.TotalDownloadedPackageCount = e.TotalDownloadedPackageCount + 1;
                            this.FireDownloadEvent(e); //完成一个数据包下载

                        }//end for

                    }//end using Read
                    #endregion
                }
                catch (Exception exp)
                {
                    // An error is reported only when no cancel is pending. Under a cancel the
                    // exception is dropped, and control continues past the finally blocks, where
                    // the method returns false.
                    if (!CancelCommunication)
                    {
                        e.EventType = DownloadNoticeEventType.Error;
                        e.ErrorMessage = exp is ExceptionData ? ((ExceptionData)exp).Message : exp.Message;
                        e.OccuredException = exp;
                        this.FireDownloadEvent(e);
                        return false;
                    }
                }
                finally
                {
                    //如果是初始打开的，则关闭端口
                    if (null != currentPort && isPortOpen == false)
                    {
                        // Runs after success, failure or an early return, but only for a port that
                        // was closed on entry. The ClosePort event is raised only in that case.
                        currentPort.ClosePort();
                        e.EventType = DownloadNoticeEventType.ClosePort;
                        this.FireDownloadEvent(e);
                    }
                }
            }
            finally { }
            // A cancel suppresses the completion event. Otherwise the result is the last packet's
            // acknowledgement, which is true after a full download, since error paths have already
            // returned.
            if (!CancelCommunication)
            {
                e.EventType = (downloadResult == true ? DownloadNoticeEventType.DownloadCompleteSuccessful : DownloadNoticeEventType.DownloadCompleteFailed);
                e.TotalDownloadedSize = totalDownloadedSize;
                this.FireDownloadEvent(e);
                return downloadResult;
            }
            return false;

        }

        /// <summary>
        /// 下载打印文件
        /// </summary>
        /// <param name="fileName">打印文件名称</param>
        /// <returns>true:下载成功;false:下载失败</returns>
        public bool DownloadFontsTSC(string fileName, string FileType)
        {
            // Sends a print or font file with the same packet framing and acknowledgement as
            // DownloadFonts, using a handshake chosen by FileType and model. Packets are 1024,
            // 4096 or 2048 bytes depending on which model list holds modelName, and the checksum
            // is always computed. A try that ends with an incomplete reply is an error. A file
            // whose length is an exact multiple of the packet size, including an empty file, gets
            // one extra packet with zero data length.
            DownloadNoticeEventArgs e = new DownloadNoticeEventArgs();
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
            {
                e.EventType = DownloadNoticeEventType.Error;
                e.ErrorMessage = ResourceMine.NoSelectedFiles;
                e.OccuredException = null;
                this.FireDownloadEvent(e);
                return false;
            }

            int totalFilePackageCount = 0;
            long totalFileSize = 0;

            long totalDownloadedSize = 0;

            //本次下载授否成功;
            bool downloadResult = false;

            //如果端口未打开，函数结束前会关闭端口
            bool isPortOpen = currentPort.IsOpen;

            //文件包大小
            int packageSize= 0;
            // OnePackegIs1024 is checked first, so a model listed in both it and OnePackegIs4096
            // gets 1024-byte packets.
            if (GlobalConst.OnePackegIs1024.Contains("," + modelName + ",")){packageSize = 1024;}
            else if (GlobalConst.OnePackegIs4096.Contains("," + modelName + ",")) { packageSize = 4096; }
            else { packageSize = 2048; }
             

            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                // This count leaves out the extra trailing packet added later. For a file of
                // exactly 4096 bytes with 2048-byte packets, CountPackets reports 2 while
                // CurrentFilePackageCount is 3.
                totalFilePackageCount += Convert.ToInt32(Math.Ceiling(Convert.ToDouble(fs.Length) / Convert.ToDouble(packageSize)));
                totalFileSize += fs.Length;
            }

            //抛出事件，传送下载字节长度和次数
            e.EventType = DownloadNoticeEventType.CountPackets;
            e.FileCount = 1;
            e.TotalFileSize = totalFileSize;
            e.TotalPackageCount = totalFilePackageCount;
            this.FireDownloadEvent(e);

            try
            {
                try
                {
                    //开启端口
                    e.EventType = DownloadNoticeEventType.OpenPort;
                    this.FireDownloadEvent(e);
                    if (!isPortOpen)
                    {
                        //发送下载字库的命令前进行联机参数初始化，若此时联机需要密码则需要在此处理，
                        //否则在发送下载字库的命令过程中报端口关闭的错误
                        InitPortForDownloadFontsTSC();
                    }

                    int handshakeTries = 0;

                    //通知开始下载
                    e.EventType = DownloadNoticeEventType.StartDownload;
                    this.FireDownloadEvent(e);


                    byte[] Command;
                    byte[] response = new byte[2];
                    do
                    {
                        handshakeTries++;

                        downloadResult = false;
                        response = new byte[2];
                        // FileType "TestPrintFile" selects a fixed byte command. Any other
                        // FileType sends a text command for models in IsGDS, with the quick
                        // variant for HTHD_Serial models, and a different fixed byte command for
                        // all other models.
                        if (FileType == "TestPrintFile")//判断此次下载是否为连通性打印文件并且命令不一样
                        {Command = new byte[] {0x5A,0x5A,0x5A,0x55,0x53,0x45,0x52,0x44,0x4C,0x0D,0x0A};}
                        else
                        {
                            // The text commands begin with the control characters ESC (27) and FS
                            // (28) and end with CR LF. The ASCII encoding turns each character
                            // into one byte.
                            if(GlobalConst.IsGDS.Contains("," + ModelName + ",")){
                                //快速下载字库命令
                                if (GlobalConst.HTHD_Serial.Contains("," + ModelName + ",")){Command = Encoding.GetEncoding("ASCII").GetBytes(((char)27).ToString() + ((char)28).ToString() + "& V1 do \"font_download_quick\"" + "\r\n");}
                                else {Command = Encoding.GetEncoding("ASCII").GetBytes(((char)27).ToString() + ((char)28).ToString() + "& V1 do \"font_download\"" + "\r\n");}
                            }
                            else{Command = new byte[] { 0x5a, 0x5A, 0x5A, 0x46, 0x4F, 0x4E, 0x54, 0x44, 0x4c, 0x20 };}
                        }
                        try
                        {
                            currentPort.WriteData(Command, 0, Command.Length);

                            // Waits 50 ms before reading the two-byte reply. As in DownloadFonts,
                            // a timeout counts as a failed attempt, and only "OK" passes.
                            Thread.Sleep(50);

                            int readCount = 0;
                            try
                            {
                                readCount = this.ReadData(ref response, 0, 2, 3);
                            }
                            catch (TimeoutException)
                            { }
                            if (2 == readCount && response[0] == 0x4F && response[1] == 0x4B)
                            {
                                downloadResult = true;
                            }
                        }
                        catch (Exception exp)
                        {
                            downloadResult = false;
                            throw exp;
                        }
                    } while (!downloadResult && handshakeTries < 2 && !CancelCommunication);

                    // After two failed attempts, or a cancel, the handshake error is thrown. The
                    // outer catch reports it unless a cancel is pending.
                    if (!downloadResult)
                    {
                        throw new ExceptionData(ResourceMine.DownloadFontCodeError, ExceptionAction.All);
                    }

                    e.EventType = DownloadNoticeEventType.Downloading;
                    e.TotalDownloadedSize = 0;
                    e.TotalDownloadedPackageCount = 0;

                    byte headLen = 10;
                    byte tailLen = 2;

                    // With 4096-byte packets the buffer is 10 + 4096 + 2 = 4108 bytes. The layout
                    // matches DownloadFonts.
                    byte[] data = new byte[headLen + packageSize + tailLen];

                    //包头
                    data[0] = 0xDD;
                    data[1] = 0xCC;
                    data[2] = 0xBB;
                    data[3] = 0xAA;

                    for (int i = 4; i < headLen; i++)
                    {
                        data[i] = 0;
                    }

                    response = new byte[12];

                    #region 下载点阵字库文件

                    // A cancel after the handshake returns before the file is reopened. The
                    // finally block still runs.
                    if (CancelCommunication)
                    {
                        return false;
                    }


                    downloadResult = false;
                    using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                    {
                        int pkgCount = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(fs.Length) / Convert.ToDouble(packageSize)));
                        // An exact multiple gets one more packet: 4096 bytes with 2048-byte
                        // packets gives 2 + 1 = 3, and the third packet carries data length 0 and
                        // a payload of 0xFF padding. When the final packet is already short, its
                        // length is below packageSize, so no extra packet is added.
                        if (fs.Length % packageSize == 0) { pkgCount++; }

                        e.EventType = DownloadNoticeEventType.Downloading;
                        int pos = fileName.LastIndexOf("\\");
                        e.CurrentFileName = pos > 0 ? fileName.Substring(pos + 1) : fileName;
                        e.CurrentFileItemNo = 1;
                        e.CurrentFileSize = fs.Length;
                        e.CurrentFilePackageCount = pkgCount;
                        e.CurrentFilePackageNo = 0;
                        e.CurrentDownloadSize = 0;
                        this.FireDownloadEvent(e);


                        //剩余等待发送的字符数
                        int remainByteCount = (int)fs.Length;
                        //当前文件下载的总字节长度
                        long curDownLoadSize = 0;
                        //填入待发送的数据
                        for (int i = 0; i < pkgCount; i++)
                        {
                            if (CancelCommunication)
                            {
                                return false;
                            }

                            int curSendCount;
                            // After the full packets remainByteCount is 0, so the extra packet
                            // gets curSendCount 0 and skips the file read.
                            if (remainByteCount >= packageSize)
                            {
                                curSendCount = packageSize;
                                remainByteCount = remainByteCount - curSendCount;
                            }
                            else
                            {
                                curSendCount = remainByteCount;
                            }


                            for (int k = (headLen - 2); k < data.Length; k++)
                            {
                                data[k] = 0xFF;
                            }
                            if (curSendCount > 0)
                            {
                                fs.Read(data, headLen, curSendCount);
                            }
                            //包序号
                            ByteArrayUtility.Int32ToByteArray(i, data, 4);

                            //数据长度
                            ByteArrayUtility.ShortToByteArray((short)curSendCount, data, 8);
                            
                            //检验和
                            int checkSum = 0;

                            // The checksum is computed for every model here. For the extra packet
                            // at index 2 with 2048-byte packets, the sum is 784 + 2048 x 255 =
                            // 523024, which becomes 0xFB10 after masking.
                            for (int j = 0; j < (headLen + packageSize); j++)
                            {
                                checkSum += data[j];
                                checkSum &= 0x0FFFF; //按WORD计算校验和
                            }
              
                            ByteArrayUtility.ShortToByteArray((short)checkSum, data, headLen + packageSize);
                            
                            //发送数据
                            int retryCount = 0;
                            do
                            {
                                try
                                {
                                    //清空响应数据
                                    for (int j = 0; j < response.Length; j++)
                                    {
                                        response[j] = 0;
                                    }

                                    //发送数据
                                    currentPort.WriteData(data, 0, headLen + packageSize + 2);

                                    //TSC打印机发送字体文件指令接收字体文件后的选择延时
                                    if (GlobalConst.PPTII_ADownloadFontsDelay.Contains("," + modelName + ",") && i == 0)
                                    {
                                        if (FileType == "TestPrintFile") { System.Threading.Thread.Sleep(1000); }
                                        else { System.Threading.Thread.Sleep(14000); }
                                    }

                                    // The last packet's reply uses a 256-byte buffer, and any
                                    // retry of that packet keeps it. The wait still ends once byte
                                    // 10 or 11 is non-zero.
                                    if (i == pkgCount - 1){response = new byte[256];}

                                    //读等待响应
                                    int readLenTmp = 0;
                                    int returnDataIndex = 0;
                                    int returnDataCount = response.Length;
                                    
                                    //总时长每延时一次增加1,乘以20得出延时时长,延时依次为20,40,60,80,100毫秒
                                    int delay = 0;
                                    
                                    //延时
                                    System.Threading.Thread.Sleep(20);
                                    // The initial pause here is 20 ms, against 30 ms in
                                    // DownloadFonts. The growing waits of 20 to 100 ms are the
                                    // same.
                                    do
                                    {
                                        try
                                        {
                                            readLenTmp = 0;
                                            readLenTmp += currentPort.ReadData(response, returnDataIndex, returnDataCount);
                                            returnDataIndex += readLenTmp;
                                            returnDataCount -= readLenTmp;
                                        }
                                        catch (TimeoutException)
                                        { }

                                        if (returnDataCount > 0 && (response[11] == 0 && response[10] == 0))
                                        {
                                            //串口通讯时，多次读取数据，数据时长倍增
                                            System.Threading.Thread.Sleep(++delay * 20);
                                        }
                                    } while (returnDataCount > 0 && response[11] == 0 && response[10] == 0 && delay < 5 && !CancelCommunication);


                                    //接收消息返回失败
                                    if (returnDataCount > 0 && (response[11] == 0 && response[10] == 0))
                                    {
                                        // Unlike DownloadFonts, an incomplete reply with zero
                                        // bytes 10 and 11 throws on any try, so a silent printer
                                        // is not given the remaining tries. Only a reply that
                                        // arrives but fails the checks below is sent again.
                                        throw new ExceptionData(ResourceMine.DownloadFontConnectError, ExceptionAction.All);
                                    }


                                    downloadResult = true;
                                    for (int j = 0; j < 8; j++)
                                    {
                                        if (response[j] != data[j])
                                        {
                                            downloadResult = false;
                                            break;
                                        }
                                    }

                                    // Every model must return zero status bytes and a matching
                                    // checksum here; there is no PT561_Serial exception.
                                    if (downloadResult && response[8] == 0 && response[9] == 0)
                                    {
                                        checkSum = 0;
                                        for (int j = 0; j < 10; j++)
                                        {
                                            checkSum += response[j];
                                            checkSum &= 0x0FFFF; //按WORD计算校验和
                                        }
                                        downloadResult = response[10] == (checkSum & 0x0FF)
                                                && response[11] == ((checkSum & 0x0FF00) >> 8);
                                    }
                                    else
                                    {
                                        downloadResult = false;
                                    }
                                    
                                }
                                catch (Exception exp)
                                {
                                    downloadResult = false;
                                    throw exp;
                                }
                                if (downloadResult)
                                {
                                    break;
                                }
                            } while (retryCount++ < 3 && !CancelCommunication);

                            // As in DownloadFonts, a packet that fails all 4 tries without throwing
                            // aborts the whole download.
                            if (!downloadResult)
                            {
                                throw new ExceptionData(ResourceMine.DownloadFontConnectError, ExceptionAction.All);
                            }

                            // Progress counts payload bytes only, so the extra zero-length packet
                            // adds 0 bytes but still adds 1 to TotalDownloadedPackageCount.
                            curDownLoadSize += curSendCount;
                            totalDownloadedSize += curSendCount;

                            e.EventType = DownloadNoticeEventType.CompleteOnePacket;
                            e.CurrentFilePackageNo = i;
                            e.CurrentDownloadSize = curDownLoadSize;
                            e.TotalDownloadedSize = totalDownloadedSize;
                            e.TotalDownloadedPackageCount = e.TotalDownloadedPackageCount + 1;
                            this.FireDownloadEvent(e); //完成一个数据包下载

                        }//end for

                    }//end using Read
                    #endregion
                }
                catch (Exception exp)
                {
                    // An error is reported and false returned unless a cancel is pending, the same
                    // rule as in DownloadFonts.
                    if (!CancelCommunication)
                    {
                        e.EventType = DownloadNoticeEventType.Error;
                        e.ErrorMessage = exp is ExceptionData ? ((ExceptionData)exp).Message : exp.Message;
                        e.OccuredException = exp;
                        this.FireDownloadEvent(e);
                        return false;
                    }
                }
                finally
                {
                    //如果是初始打开的，则关闭端口
                    if (null != currentPort && isPortOpen == false)
                    {
                        // Closes the port only if it was closed on entry, and also does so after
                        // an early return on cancel.
                        currentPort.ClosePort();
                        e.EventType = DownloadNoticeEventType.ClosePort;
                        this.FireDownloadEvent(e);
                    }
                }
            }
            finally { }
            // The completion event carries the final byte total. Under a cancel no completion
            // event is raised and the result is false.
            if (!CancelCommunication)
            {
                e.EventType = (downloadResult == true ? DownloadNoticeEventType.DownloadCompleteSuccessful : DownloadNoticeEventType.DownloadCompleteFailed);
                e.TotalDownloadedSize = totalDownloadedSize;
                this.FireDownloadEvent(e);
                return downloadResult;
            }
            return false;

        }

        /// <summary>
        /// 汉字库下载
        /// </summary>
        /// <param name="fileName">汉字库文件名称</param>
        /// <returns>true:下载成功;false:下载失败</returns>
        public bool DownloadUserFont(string fileName,string fontName)
        {
            // Downloads a user font file under the name fontName, using the packet protocol of
            // DownloadFontsTSC. Packets are 1024 bytes for models in UserFontOnePackegIs1024 and
            // 2048 otherwise, the checksum is computed, and an extra zero-length packet follows a
            // file whose length is an exact multiple of the packet size. Every model waits 1 s
            // after the first packet, and an incomplete reply fails at once.
            DownloadNoticeEventArgs e = new DownloadNoticeEventArgs();
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
            {
                e.EventType = DownloadNoticeEventType.Error;
                e.ErrorMessage = ResourceMine.NoSelectedFiles;
                e.OccuredException = null;
                this.FireDownloadEvent(e);
                return false;
            }


            int totalFilePackageCount = 0;
            long totalFileSize = 0;

            long totalDownloadedSize = 0;

            //文件包大小
            int packageSize = 0;
            // Only UserFontOnePackegIs1024 is consulted here, so the 4096-byte list used by
            // DownloadFontsTSC does not apply.
            if (GlobalConst.UserFontOnePackegIs1024.Contains("," + modelName + ",")){packageSize = 1024;}
            else{packageSize = 2048;}

            //本次下载授否成功;
            bool downloadResult = false;

            //如果端口未打开，函数结束前会关闭端口
            bool isPortOpen = currentPort.IsOpen;

            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                // As in DownloadFontsTSC, this count leaves out the extra packet added for exact
                // multiples.
                totalFilePackageCount += Convert.ToInt32(Math.Ceiling(Convert.ToDouble(fs.Length) / Convert.ToDouble(packageSize)));
                totalFileSize += fs.Length;
            }

            //抛出事件，传送下载字节长度和次数
            e.EventType = DownloadNoticeEventType.CountPackets;
            e.FileCount = 1;
            e.TotalFileSize = totalFileSize;
            e.TotalPackageCount = totalFilePackageCount;
            this.FireDownloadEvent(e);

            try
            {
                try
                {
                    //开启端口
                    e.EventType = DownloadNoticeEventType.OpenPort;
                    this.FireDownloadEvent(e);
                    // The port preparation from DownloadFontsTSC is reused, so the same setup runs
                    // before the user-font command.
                    if (!isPortOpen)
                    {
                        //发送下载字库的命令前进行联机参数初始化，若此时联机需要密码则需要在此处理，
                        //否则在发送下载字库的命令过程中报端口关闭的错误
                        InitPortForDownloadFontsTSC();
                    }

                    int handshakeTries = 0;

                    //通知开始下载
                    e.EventType = DownloadNoticeEventType.StartDownload;
                    this.FireDownloadEvent(e);




                    byte[] Command;
                    byte[] response = new byte[2];
                    do
                    {
                        handshakeTries++;

                        downloadResult = false;
                        response = new byte[2];
                        // fontName is put between double quotes in the command as it is. A quote or line
                        // break inside fontName would change the command text the printer receives.
                        Command = Encoding.GetEncoding("ASCII").GetBytes(((char)27).ToString() + ((char)28).ToString() + "& V1 do \"userfont_download\" \"" + fontName + "\"" + "\r\n");

                        // Transfer starts only after the exact reply 'O', 'K' within two attempts.
                        // A timeout counts as a failed attempt.
                        try
                        {
                            currentPort.WriteData(Command, 0, Command.Length);

                            Thread.Sleep(50);

                            int readCount = 0;
                            try
                            {
                                readCount = this.ReadData(ref response, 0, 2, 3);
                            }
                            catch (TimeoutException)
                            { }
                            if (2 == readCount && response[0] == 0x4F && response[1] == 0x4B)
                            {
                                downloadResult = true;
                            }
                        }
                        catch (Exception exp)
                        {
                            downloadResult = false;
                            throw exp;
                        }
                    } while (!downloadResult && handshakeTries < 2 && !CancelCommunication);

                    // After two empty or wrong handshake replies, this throws
                    // DownloadFontCodeError, the same error the other methods use.
                    if (!downloadResult)
                    {
                        throw new ExceptionData(ResourceMine.DownloadFontCodeError, ExceptionAction.All);
                    }

                    e.EventType = DownloadNoticeEventType.Downloading;
                    e.TotalDownloadedSize = 0;
                    e.TotalDownloadedPackageCount = 0;

                    byte headLen = 10;
                    byte tailLen = 2;

                    byte[] data = new byte[headLen + packageSize + tailLen];

                    //包头
                    data[0] = 0xDD;
                    data[1] = 0xCC;
                    data[2] = 0xBB;
                    data[3] = 0xAA;

                    for (int i = 4; i < headLen; i++)
                    {
                        data[i] = 0;
                    }

                    response = new byte[12];

                    #region 下载点阵字库文件

                    // A cancel after the handshake returns before any packet is sent. The finally
                    // block still closes a port that was closed on entry.
                    if (CancelCommunication)
                    {
                        return false;
                    }


                    downloadResult = false;
                    using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                    {
                        int pkgCount = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(fs.Length) / Convert.ToDouble(packageSize)));
                        // Example: a 2048-byte font with 2048-byte packets is sent as one full
                        // packet and one zero-length packet, so CurrentFilePackageCount is 2.
                        if (fs.Length % packageSize == 0) { pkgCount++; }

                        e.EventType = DownloadNoticeEventType.Downloading;
                        int pos = fileName.LastIndexOf("\\");
                        e.CurrentFileName = pos > 0 ? fileName.Substring(pos + 1) : fileName;
                        e.CurrentFileItemNo = 1;
                        e.CurrentFileSize = fs.Length;
                        e.CurrentFilePackageCount = pkgCount;
                        e.CurrentFilePackageNo = 0;
                        e.CurrentDownloadSize = 0;
                        this.FireDownloadEvent(e);


                        //剩余等待发送的字符数
                        int remainByteCount = (int)fs.Length;
                        //当前文件下载的总字节长度
                        long curDownLoadSize = 0;
                        //填入待发送的数据
                        for (int i = 0; i < pkgCount; i++)
                        {
                            if (CancelCommunication)
                            {
                                return false;
                            }

                            int curSendCount;
                            // For a 3000-byte file with 1024-byte packets the payloads are 1024,
                            // 1024, then 952. No extra packet follows, because 3000 is not a
                            // multiple of 1024.
                            if (remainByteCount >= packageSize)
                            {
                                curSendCount = packageSize;
                                remainByteCount = remainByteCount - curSendCount;
                            }
                            else
                            {
                                curSendCount = remainByteCount;
                            }


                            // Refills from byte 8 with 0xFF so that a short or empty packet
                            // carries no bytes from the packet before it.
                            for (int k = (headLen - 2); k < data.Length; k++)
                            {
                                data[k] = 0xFF;
                            }
                            if (curSendCount > 0)
                            {
                                fs.Read(data, headLen, curSendCount);
                            }
                            //包序号
                            ByteArrayUtility.Int32ToByteArray(i, data, 4);

                            //数据长度
                            ByteArrayUtility.ShortToByteArray((short)curSendCount, data, 8);

                            //检验和
                            int checkSum = 0;

                            // Computed over the header and the full payload area for every model,
                            // as in DownloadFontsTSC.
                            for (int j = 0; j < (headLen + packageSize); j++)
                            {
                                checkSum += data[j];
                                checkSum &= 0x0FFFF; //按WORD计算校验和
                            }

                            ByteArrayUtility.ShortToByteArray((short)checkSum, data, headLen + packageSize);

                            //发送数据
                            int retryCount = 0;
                            do
                            {
                                try
                                {
                                    //清空响应数据
                                    for (int j = 0; j < response.Length; j++)
                                    {
                                        response[j] = 0;
                                    }

                                    //发送数据
                                    currentPort.WriteData(data, 0, headLen + packageSize + 2);

                                    // Every model waits 1 s after the first packet before reading;
                                    // no model list is involved.
                                    if (i == 0)
                                    {
                                        System.Threading.Thread.Sleep(1000);
                                    }

                                    // The final packet's reply buffer grows to 256 bytes. The read
                                    // loop still stops once byte 10 or 11 is non-zero.
                                    if (i == pkgCount - 1)
                                    {
                                        response = new byte[256];
                                    }

                                    //读等待响应
                                    int readLenTmp = 0;
                                    int returnDataIndex = 0;
                                    int returnDataCount = response.Length;

                                    //总时长每延时一次增加1,乘以20得出延时时长,延时依次为20,40,60,80,100毫秒
                                    int delay = 0;

                                    //延时
                                    System.Threading.Thread.Sleep(20);
                                    // Same wait loop as the other methods: up to five extra pauses
                                    // of 20 to 100 ms, ended early by a full buffer, a non-zero
                                    // byte 10 or 11, or a cancel.
                                    do
                                    {
                                        try
                                        {
                                            readLenTmp = 0;
                                            readLenTmp += currentPort.ReadData(response, returnDataIndex, returnDataCount);
                                            returnDataIndex += readLenTmp;
                                            returnDataCount -= readLenTmp;
                                        }
                                        catch (TimeoutException)
                                        { }

                                        if (returnDataCount > 0 && (response[11] == 0 && response[10] == 0))
                                        {
                                            //串口通讯时，多次读取数据，数据时长倍增
                                            System.Threading.Thread.Sleep(++delay * 20);
                                        }
                                    } while (returnDataCount > 0 && response[11] == 0 && response[10] == 0 && delay < 5 && !CancelCommunication);


                                    //接收消息返回失败
                                    if (returnDataCount > 0 && (response[11] == 0 && response[10] == 0))
                                    {
                                        // A reply that stays incomplete with zero bytes 10 and 11
                                        // fails the first time it happens, without using the
                                        // remaining tries.
                                        throw new ExceptionData(ResourceMine.DownloadFontConnectError, ExceptionAction.All);
                                    }


                                    downloadResult = true;
                                    for (int j = 0; j < 8; j++)
                                    {
                                        if (response[j] != data[j])
                                        {
                                            downloadResult = false;
                                            break;
                                        }
                                    }

                                    // Status bytes 8 and 9 must be zero, and bytes 10 and 11 must
                                    // carry the low and high byte of the sum of reply bytes 0-9.
                                    if (downloadResult && response[8] == 0 && response[9] == 0)
                                    {
                                        checkSum = 0;
                                        for (int j = 0; j < 10; j++)
                                        {
                                            checkSum += response[j];
                                            checkSum &= 0x0FFFF; //按WORD计算校验和
                                        }
                                        downloadResult = response[10] == (checkSum & 0x0FF)
                                                && response[11] == ((checkSum & 0x0FF00) >> 8);
                                    }
                                    else
                                    {
                                        downloadResult = false;
                                    }

                                }
                                catch (Exception exp)
                                {
                                    // Write and read failures leave the retry loop at once and
                                    // reach the outer catch.
                                    downloadResult = false;
                                    throw exp;
                                }
                                if (downloadResult)
                                {
                                    break;
                                }
                            } while (retryCount++ < 3 && !CancelCommunication);

                            // As in DownloadFontsTSC, a packet that fails all retries aborts the
                            // whole download.
                            if (!downloadResult)
                            {
                                throw new ExceptionData(ResourceMine.DownloadFontConnectError, ExceptionAction.All);
                            }

                            // Adds only the payload bytes of this packet, so the zero-length
                            // packet leaves both totals unchanged.
                            curDownLoadSize += curSendCount;
                            totalDownloadedSize += curSendCount;

                            e.EventType = DownloadNoticeEventType.CompleteOnePacket;
                            e.CurrentFilePackageNo = i;
                            e.CurrentDownloadSize = curDownLoadSize;
                            e.TotalDownloadedSize = totalDownloadedSize;
                            // TotalDownloadedPackageCount was reset to 0 before the first packet
                            // and grows by one here, including for the zero-length packet.
                            e.TotalDownloadedPackageCount = e.TotalDownloadedPackageCount + 1;
                            this.FireDownloadEvent(e); //完成一个数据包下载

                        }//end for

                    }//end using Read
                    #endregion
                }
                catch (Exception exp)
                {
                    // The error is reported as an Error event and false returned, unless a cancel
                    // is pending, in which case it is dropped.
                    if (!CancelCommunication)
                    {
                        e.EventType = DownloadNoticeEventType.Error;
                        e.ErrorMessage = exp is ExceptionData ? ((ExceptionData)exp).Message : exp.Message;
                        e.OccuredException = exp;
                        this.FireDownloadEvent(e);
                        return false;
                    }
                }
                finally
                {
                    //如果是初始打开的，则关闭端口
                    if (null != currentPort && isPortOpen == false)
                    {
                        // The port is closed only when it was closed on entry, after success,
                        // error or an early return on cancel.
                        currentPort.ClosePort();
                        e.EventType = DownloadNoticeEventType.ClosePort;
                        this.FireDownloadEvent(e);
                    }
                }
            }
            finally { }
            // Returns true only when the last packet was acknowledged (for exact multiples, that
            // is the zero-length packet) and no cancel is pending.
            if (!CancelCommunication)
            {
                e.EventType = (downloadResult == true ? DownloadNoticeEventType.DownloadCompleteSuccessful : DownloadNoticeEventType.DownloadCompleteFailed);
                e.TotalDownloadedSize = totalDownloadedSize;
                this.FireDownloadEvent(e);
                return downloadResult;
            }
            return false;

        }

        #endregion
    }

}
