using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Ports;
using BRITETO.EntLib.Uuids;
using BRITETO.EntLib.Digests;
using BRITETO.ProvideBase;
using BRITETO.Printer.PrinterConfigure;
using BRITETO.EntLib.Ports;

namespace BRITETO.Printer
{
    /// <summary>
    /// 最基本的打印机类，描述了打印机最基本的属性、行为
    /// </summary>
    public abstract partial class BasePrinter
    {
        #region GetImageList
        /// <summary>
        /// 获取打印机中已经存在的图片的列表
        /// </summary>
        /// <returns>已经存在的图片列表</returns>
        public List<byte[]> GetImageList()
        {
            // Records whether the caller already had the port open; the finally block uses it so
            // that only a port opened here is closed again, leaving an outer caller's session
            // open.
            bool bOpenOuterPort = false;
            try
            {
                bOpenOuterPort = currentPort.IsOpen;
                if (!bOpenOuterPort) currentPort.OpenPort();
                List<byte[]> lstImages = new List<byte[]>();
                // One 260-byte buffer receives the reply on both protocol paths, so a reply longer
                // than this is cut to this length before parsing.
                int iMaxBufferSize = 260;
                byte[] reponseData = new byte[iMaxBufferSize];
                // Only the ESC and STAR protocol values choose a query step; for any other value
                // no query is sent, and the ten-attempt reading loop below still runs.
                if (iWhichProtocol == ESC_PROTOCOL)
                {
                    SendSimpleCommand(Command.IMAGE_QUERY_IMAGES);
                }
                else if (STAR_PROTOCOL == iWhichProtocol)
                {
                    // This first read drains bytes still waiting on the port, so that the reply
                    // parsed below is the answer to this query rather than leftover data.
                    currentPort.ReadData(reponseData, 0, reponseData.Length, false);
                    byte[] cmdImageQuery = new byte[] { 27, 29, 40, 76, 4, 0, 48, 64, 75, 67 };
                    currentPort.WriteData(cmdImageQuery, 0, cmdImageQuery.Length);
                    // The 20 ms pause gives the printer time to answer before the single read
                    // below; unlike the ESC path, this path makes no second attempt.
                    System.Threading.Thread.Sleep(20);
                    //读取返回值
                    int iRespLen = this.currentPort.ReadData(reponseData, 0, reponseData.Length, false);
                    // The reply is accepted only if it is longer than 12 bytes and ends with a
                    // zero byte; codes are taken in pairs from byte 12. Example: with iRespLen 17,
                    // pairs at 12-13 and 14-15 are added, the offset becomes 16, which is not
                    // below 15, so the trailing zero is never read as a code. A reply that fails
                    // the check gives an empty list.
                    if ((iRespLen > 12) && (reponseData[iRespLen - 1] == 0))
                    {
                        int iOffset = 12;
                        do
                        {
                            lstImages.Add(new byte[] { reponseData[iOffset], reponseData[iOffset + 1] });
                            iOffset += 2;
                        } while (iOffset < (iRespLen - 2));
                    }
                    // The STAR path returns here and skips the ESC retry loop; the finally block
                    // still runs and closes a port opened by this method.
                    return lstImages;
                }
                // Up to ten attempts, each after a 500 ms pause, so a printer that never sends a
                // usable reply costs about five seconds before an empty list is returned.
                for (int i = 0; i < 10; i++)
                {
                    Thread.Sleep(500);
                    // Each attempt reads into the same buffer from index 0, passing 0x00 as the
                    // end marker and the buffer size as the limit; the returned count drives the
                    // checks below.
                    int iResponseDataLength = ReadDataUtilEOF(reponseData, 0, System.Convert.ToByte(0x00), iMaxBufferSize);
                    //从返回数据中解析出图片列表，其前三个字节为前导符'7' 'r' '@'，最后以'\0'结尾
                    if ((iResponseDataLength > 5) && (reponseData[iResponseDataLength - 1] == 0x00))
                    {
                        // The default of 3 assumes the prefix starts at index 0; the scan below
                        // moves the start to just past the prefix wherever it is found, and leaves
                        // 3 if it is not found.
                        int iOffset = 3;
                        for (int j = 0; j < (iResponseDataLength - 1); j++)
                        {
                            if ((reponseData[j] == '7') && (reponseData[j + 1] == 'r') && (reponseData[j + 2] == '@'))
                            {
                                iOffset = j + 3;
                                break;
                            }
                        }
                        // Each pair of bytes is one image key code. Example: a reply of length 8
                        // holding the 3-byte prefix, four code bytes and the terminator yields
                        // pairs 3-4 and 5-6; the offset then reaches 7, which is not below 7, so
                        // the terminator is not taken as a code.
                        do
                        {
                            lstImages.Add(new byte[] { reponseData[iOffset], reponseData[iOffset + 1] });
                            iOffset += 2;

                        } while (iOffset < (iResponseDataLength - 1));
                        return lstImages;
                    }
                    //长度为4表示没有图片
                    else if (iResponseDataLength == 4)
                    {
                        return lstImages;
                    }

                }
                // A reply that is neither a terminated list nor the 4-byte empty answer leads to
                // another attempt; once all ten attempts are used, the list, still empty, is
                // returned.
                return lstImages;
            }
            catch (Exception ex)
            {
                // Any failure, including one while opening the port, is rethrown as ExceptionData
                // with the original as its inner exception and its message appended, so callers
                // deal with one exception type.
                throw new ExceptionData(ex, ResourceMine.UnknowError1 + ex.Message, ExceptionAction.All);
            }
            finally
            {
                //是否端口由此方法打开，是则关闭之
                if ((!bOpenOuterPort) && (currentPort.IsOpen)) currentPort.ClosePort();
            }
        }
        #endregion
        #region
        /// <summary>
        /// 获得数据包的唯一Keycode。主要用于Image
        /// </summary>
        public void GetUniqueKC(ref byte kc1, ref byte kc2)
        {
            // Out-of-range inputs are reset to minKC before the search; together with the wrapping
            // below, this keeps both returned bytes within minKC..maxKC.
            if ((kc1 > maxKC) || (kc1 < minKC)) kc1 = minKC;
            if ((kc2 > maxKC) || (kc2 < minKC)) kc2 = minKC;

            // The printer's list is fetched once, opening and closing the port if it was closed;
            // codes stored on the printer after this call are not seen by the search.
            List<byte[]> lstImages = GetImageList(); ;
            bool bExists = false;
            // The candidate pair advances like a two-digit counter: kc2 steps up, and when it
            // passes maxKC it returns to minKC while kc1 steps up, with kc1 wrapping to minKC in
            // the same way. Example: kc1 = minKC and kc2 = maxKC step to (minKC + 1, minKC). The
            // search stops at the first pair not in the list, and the result reaches the caller
            // through the ref parameters.
            do
            {
                if (bExists)
                {
                    kc2++;
                    if (kc2 > maxKC)
                    {
                        kc1++;
                        kc2 = minKC;
                        if (kc1 > maxKC) kc1 = minKC;
                    }
                    bExists = false;
                }
                // Each pass compares the candidate with every listed code; a match sets bExists,
                // so the next pass first advances the candidate and then checks it again.
                foreach (byte[] kc in lstImages)
                {
                    if ((kc[0] == kc1) && (kc[1] == kc2))
                    {
                        bExists = true;
                        break;
                    }
                }

            } while (bExists);

        }
        #endregion

        #region 事件处理程序
        /// <summary>
        /// 触发下载异常事件
        /// </summary>
        public void FireDownloadErrorEvent(DownloadNoticeEventArgs noticeEventArgs, String errorMessage, Exception ex)
        {
            // The caller's args object is changed in place, so EventType, ErrorMessage and
            // OccuredException stay set on it for later events that reuse the same object.
            noticeEventArgs.EventType = DownloadNoticeEventType.Error;
            noticeEventArgs.ErrorMessage = errorMessage;
            noticeEventArgs.OccuredException = ex;
            FireDownloadEvent(noticeEventArgs);
        }

        /// <summary>
        /// 触发下载异常事件
        /// </summary>
        public void FireDownloadErrorEvent(DownloadNoticeEventArgs noticeEventArgs, ExceptionData ex)
        {
            // Same as the overload above, except that the message is taken from the ExceptionData
            // itself rather than passed in separately.
            noticeEventArgs.EventType = DownloadNoticeEventType.Error;
            noticeEventArgs.ErrorMessage = ex.Message;
            noticeEventArgs.OccuredException = ex;
            FireDownloadEvent(noticeEventArgs);
        }
        #endregion
        #region DownbloadFontZ
        /// <summary>
        /// Sends one file to the printer in packets, each with a 29-byte header holding the
        /// packet's file offset, payload length and payload checksum, and waits for an 8-byte
        /// acknowledgement after each packet. Progress, errors and completion are reported only
        /// through FireDownloadEvent; the method returns true only when the last packet was
        /// accepted and the run was not cancelled.
        /// </summary>
        public bool q2p9z2a7(string fileName) {
            DownloadNoticeEventArgs noticeEventArgs = new DownloadNoticeEventArgs();
            // A null, empty or missing file name is reported as an Error event with no exception,
            // and the method returns false before the port is used.
            if (string.IsNullOrEmpty(fileName) || (!File.Exists(fileName)))
            {
                noticeEventArgs.EventType = DownloadNoticeEventType.Error;
                noticeEventArgs.ErrorMessage = ResourceMine.NoSelectedFiles;
                noticeEventArgs.OccuredException = null;
                FireDownloadEvent(noticeEventArgs);
                return false;
            }
            //1。统计下载文件占用的包数、下载文件大小等
            int iDownloadPackageCount = 0;
            long lDownloadFileSize = 0;
            // Each packet carries 1024 payload bytes by default; only models found in the list
            // below take the size from rujfmv instead.
            int iPackageSize = 1024;
            long lDownloadSize = 0;
            bool bAllCompleted = false;
            // bOwnerOpenPort is true when the port was already open before this call; only when it
            // is false does this method prepare the port here and close it at the end.
            bool bOwnerOpenPort = currentPort.IsOpen;
            if (!bOwnerOpenPort) InitPortForDownloadFonts();

            //根据打印机型号，确定打印机
            try
            {
                // Commas are placed around the model name so that it matches only a whole entry of
                // the comma-separated list, not part of a longer name.
                if (GlobalConst.jhciSize72.Contains("," + ModelName + ","))
                {
                    iPackageSize = rujfmv();
                }
            }
            catch (Exception except)
            {
                // A failure while choosing the packet size is shown in a message box instead of an
                // Error event; the method closes a port it prepared and returns false.
                System.Windows.Forms.MessageBox.Show(except.Message);
                if (!bOwnerOpenPort) currentPort.ClosePort();
                return false;
            }
            using (FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                // The packet count is the file length divided by the packet size, rounded up.
                // Example: a 2500-byte file with 1024-byte packets needs 3 packets.
                iDownloadPackageCount += Convert.ToInt32(Math.Ceiling(Convert.ToDouble(file.Length) / Convert.ToDouble(iPackageSize)));
                lDownloadFileSize += file.Length;
            }
            // CountPackets reports the totals before any data is sent, so listeners can set up
            // their progress display first.
            noticeEventArgs.EventType = DownloadNoticeEventType.CountPackets;
            noticeEventArgs.FileCount = 1;
            noticeEventArgs.TotalFileSize = lDownloadFileSize;
            noticeEventArgs.TotalPackageCount = iDownloadPackageCount;
            FireDownloadEvent(noticeEventArgs);
            //2。下载字体文件
            try
            {
                // OpenPort and StartDownload are raised here after the port was already prepared
                // above; both events carry the totals set for CountPackets.
                noticeEventArgs.EventType = DownloadNoticeEventType.OpenPort;
                FireDownloadEvent(noticeEventArgs);

                long lCurrentItemSize = 0;
                byte[] reponseData = null;
                int iRepeatTimes = 0;
                //开始下载字体文件
                noticeEventArgs.EventType = DownloadNoticeEventType.StartDownload;
                FireDownloadEvent(noticeEventArgs);


                noticeEventArgs.EventType = DownloadNoticeEventType.Downloading;
                noticeEventArgs.TotalDownloadedSize = 0;
                noticeEventArgs.TotalDownloadedPackageCount = 0;
                // The header is 17 fixed bytes followed by three 4-byte fields at offsets 17, 21
                // and 25, giving 29 bytes; the payload starts right after it.
                byte iPackageHeaderLength = 29;
                byte[] preparedData = null;
                // The acknowledgement buffer holds exactly 8 bytes, and a reply counts only once
                // all 8 have arrived.
                reponseData = new byte[8];
                // On cancellation the method returns false here; the finally block still closes a
                // port it prepared, and no completion event is raised.
                if (CancelCommunication) return false;
                bAllCompleted = false;
                //分包下载SD卡文件
                using (FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    // Computed again from the same file and packet size, so it equals the count
                    // announced with CountPackets.
                    int iCurPackageCount = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(file.Length) / Convert.ToDouble(iPackageSize)));
                    noticeEventArgs.EventType = DownloadNoticeEventType.Downloading;
                    // Only the part after the last backslash is reported as the file name; a path
                    // with no backslash, or with one only at index 0, is reported whole.
                    int curIndex = fileName.LastIndexOf("\\");
                    noticeEventArgs.CurrentFileName = (curIndex > 0 ? fileName.Substring(curIndex + 1) : fileName);
                    noticeEventArgs.CurrentFileItemNo = 1;
                    noticeEventArgs.CurrentFileSize = file.Length;
                    noticeEventArgs.CurrentFilePackageCount = iCurPackageCount;
                    noticeEventArgs.CurrentFilePackageNo = 0;
                    noticeEventArgs.CurrentDownloadSize = 0;
                    FireDownloadEvent(noticeEventArgs);

                    // leftLength holds the bytes not yet packed; each full packet subtracts its
                    // size, and the last packet takes what is left. Example for 2500 bytes: 1024
                    // (1476 left), 1024 (452 left), then 452. An empty file gives zero packets, so
                    // bAllCompleted stays false and the run ends with DownloadCompleteFailed.
                    int leftLength = (int)file.Length, curDataLength;
                    lCurrentItemSize = 0;
                    for (int i = 0; i < iCurPackageCount; i++)
                    {
                        if (CancelCommunication) return false;
                        //确定包长度
                        if (leftLength > iPackageSize)
                        {
                            curDataLength = iPackageSize;
                            leftLength -= curDataLength;
                        }
                        else
                        {
                            curDataLength = leftLength;
                        }
                        // A new buffer is made for each packet, sized as header plus payload,
                        // because the last packet is usually shorter than the others.
                        preparedData = new byte[iPackageHeaderLength + curDataLength];
                        //包头
                        preparedData[0] = 0x1B;
                        preparedData[1] = 0x1C;
                        preparedData[2] = 0x26;
                        preparedData[3] = 0x20;
                        preparedData[4] = 0x56;
                        preparedData[5] = 0x31;
                        preparedData[6] = 0x20;
                        preparedData[7] = 0x64;
                        preparedData[8] = 0x6F;
                        preparedData[9] = 0x20;
                        preparedData[10] = 0x22;
                        preparedData[11] = 0x6F;
                        preparedData[12] = 0x74;
                        preparedData[13] = 0x61;
                        preparedData[14] = 0x22;
                        preparedData[15] = 0x0D;
                        preparedData[16] = 0x0A;
                        // The payload is read from the stream's current position, so packets have
                        // to be built in order for each offset field to match its data.
                        if (curDataLength > 0) file.Read(preparedData, iPackageHeaderLength, curDataLength);
                        //文件偏移量,以4字节存放
                        ByteArrayUtility.Int32ToByteArray(i * iPackageSize, preparedData, 17);
                        //数据长度
                        ByteArrayUtility.Int32ToByteArray(curDataLength, preparedData, 21);
                        //数据校验
                        uint crc32 = his083nhuws(preparedData, iPackageHeaderLength, (uint)curDataLength);
                        // The checksum comes from his083nhuws over the curDataLength payload bytes
                        // that start at the header's end, so the offset and length fields written
                        // just before it do not affect it. The offset field is i * iPackageSize,
                        // for example 2048 for the third 1024-byte packet.
                        ByteArrayUtility.Int32ToByteArray(crc32, preparedData, 25);

                        //1,清理Reponse
                        //2,发送数据包
                        //3,检测响应长度至少为8
                        //4,验证置位
                        iRepeatTimes = 0;
                        // A packet is sent at most four times: the counter is tested after each
                        // rejected reply, and values 0, 1 and 2 allow another send while 3 stops.
                        // Only a complete but rejected reply leads to a resend; a short reply
                        // throws, and the catch below rethrows it, which ends the whole download.
                        do
                        {
                            try
                            {
                                //每次使用之前必须清零，否则下次容易出错
                                for (int j = 0; j < reponseData.Length; j++) reponseData[j] = 0;
                                // The whole packet, header included, is written again on every
                                // attempt.
                                this.currentPort.WriteData(preparedData, 0, preparedData.Length);
                                //读取返回值,至少为8位，且为特定值
                                int iActualReceiveBytes = 0, iBufferOffset = 0, iBufferLength = reponseData.Length, iCurTimes = 0;

                                // The last packet waits longer: 500 ms, then up to 30 rounds of
                                // another 500 ms plus a read, about 15.5 seconds in all, against
                                // at most 450 ms of sleeping for the other packets.
                                if (i == (iCurPackageCount - 1))
                                {
                                    PublicFunction.delay(500);
                                    for (int j = 0; j < 30; j++)
                                    {
                                        PublicFunction.delay(500);
                                        try
                                        {
                                            iActualReceiveBytes = 0;
                                            // Each read appends at iBufferOffset into the space
                                            // still free; a timeout is ignored, so the next round
                                            // simply reads again.
                                            iActualReceiveBytes += currentPort.ReadData(reponseData, iBufferOffset, iBufferLength);
                                            iBufferOffset += iActualReceiveBytes;
                                            iBufferLength -= iActualReceiveBytes;
                                            if (iBufferLength == 0) break;
                                        }
                                        catch (TimeoutException)
                                        { }
                                    }
                                }
                                else
                                {
                                    // Other packets get up to five reads, sleeping 30, 60, 90, 120
                                    // and 150 ms after each read that leaves bytes missing;
                                    // cancellation also ends the wait.
                                    do
                                    {
                                        try
                                        {
                                            iActualReceiveBytes = 0;
                                            iActualReceiveBytes += currentPort.ReadData(reponseData, iBufferOffset, iBufferLength);
                                            iBufferOffset += iActualReceiveBytes;
                                            iBufferLength -= iActualReceiveBytes;
                                        }
                                        catch (TimeoutException)
                                        {
                                        }
                                        if (iBufferLength > 0) Thread.Sleep(++iCurTimes * 30);

                                    } while ((iBufferLength > 0)
                                        && (iCurTimes < 5)
                                        && (!CancelCommunication));
                                }


                                // Fewer than 8 bytes after the wait is treated as a lost
                                // connection and thrown, rather than counted as a rejected reply
                                // that would be retried.
                                if (iBufferLength > 0)
                                {
                                    throw new ExceptionData(ResourceMine.DownloadFontConnectError, ExceptionAction.All);
                                }



                                // A reply is accepted when its first three bytes equal the first
                                // three bytes of every packet header and byte 7 is zero; bytes 3
                                // to 6 play no part in the decision.
                                bAllCompleted = (reponseData[0] == 0x1B) && (reponseData[1] == 0x1C) && (reponseData[2] == 0x26) && (reponseData[7] == 0);

                            }
                            catch (Exception ex)
                            {
                                bAllCompleted = false;
                                throw ex;
                            }
                            if (bAllCompleted) break;
                        } while ((iRepeatTimes++ < 3) && (!CancelCommunication));

                        // Once the attempts are used up, or cancellation stopped the retries, the
                        // unaccepted packet ends the download with DownloadFontAsFileCodeError.
                        if (!bAllCompleted)
                        {
                            throw new ExceptionData(ResourceMine.DownloadFontAsFileCodeError, ExceptionAction.All);
                        }
                        // CurrentFilePackageNo is the zero-based index of the packet just
                        // accepted, while TotalDownloadedPackageCount counts accepted packets from
                        // one.
                        lCurrentItemSize += curDataLength;
                        lDownloadSize += curDataLength;
                        noticeEventArgs.EventType = DownloadNoticeEventType.CompleteOnePacket;
                        noticeEventArgs.CurrentFilePackageNo = i;
                        noticeEventArgs.CurrentDownloadSize = lCurrentItemSize;
                        noticeEventArgs.TotalDownloadedSize = lDownloadSize;
                        noticeEventArgs.TotalDownloadedPackageCount += 1;
                        FireDownloadEvent(noticeEventArgs);
                    }
                }
            }
            catch (Exception ex)
            {
                // After cancellation the exception is swallowed here with no Error event, and the
                // method goes on to return false at the end.
                if (!CancelCommunication)
                {
                    noticeEventArgs.EventType = DownloadNoticeEventType.Error;
                    noticeEventArgs.ErrorMessage = (ex is ExceptionData ? ((ExceptionData)ex).Message : ex.Message);
                    noticeEventArgs.OccuredException = ex;
                    FireDownloadEvent(noticeEventArgs);
                    return false;
                }
            }
            finally
            {
                // The port is closed only if this method opened it.
                if (currentPort != null && !bOwnerOpenPort)
                {
                    currentPort.ClosePort();
                    noticeEventArgs.EventType = DownloadNoticeEventType.ClosePort;
                    FireDownloadEvent(noticeEventArgs);
                }
            }
            // The completion event is raised only when the run was not cancelled. bAllCompleted
            // holds the result for the last packet, and it can be true only if every earlier
            // packet was accepted, since any rejected packet throws.
            if (!CancelCommunication)
            {
                noticeEventArgs.EventType = (bAllCompleted ? DownloadNoticeEventType.DownloadCompleteSuccessful : DownloadNoticeEventType.DownloadCompleteFailed);
                noticeEventArgs.TotalDownloadedSize = lDownloadSize;
                FireDownloadEvent(noticeEventArgs);
                return bAllCompleted;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region DownbloadFontCID
        /// <summary>
        /// Follows the same packet exchange, retry and event rules as q2p9z2a7, but with a 39-byte
        /// header whose fields sit at 27, 31 and 35. It may also send a fixed command before the
        /// first packet, and it sends a reset command after the last one.
        /// </summary>
        public bool q2p9zFont(string fileName) {
            //下载字体文件
            DownloadNoticeEventArgs noticeEventArgs = new DownloadNoticeEventArgs();

            if (string.IsNullOrEmpty(fileName) || (!File.Exists(fileName)))
            {
                noticeEventArgs.EventType = DownloadNoticeEventType.Error;
                noticeEventArgs.ErrorMessage = ResourceMine.NoSelectedFiles;
                noticeEventArgs.OccuredException = null;
                FireDownloadEvent(noticeEventArgs);
                return false;
            }
            //1。统计下载文件占用的包数、下载文件大小等
            int iDownloadPackageCount = 0;
            long lDownloadFileSize = 0;
            int iPackageSize = 1024;
            long lDownloadSize = 0;
            bool bAllCompleted = false;
            //放到这里主要是让用户能够看到下载过程
            bool bOwnerOpenPort = currentPort.IsOpen;
            if (!bOwnerOpenPort) InitPortForDownloadFonts();

            //根据打印机型号，确定打印机
            try
            {
                // The same whole-entry model match as in q2p9z2a7 decides whether rujfmv sets the
                // packet size.
                if (GlobalConst.jhciSize72.Contains("," + ModelName + ","))
                {
                    iPackageSize = rujfmv();
                }
            }
            catch (Exception except)
            {
                System.Windows.Forms.MessageBox.Show(except.Message);
                if (!bOwnerOpenPort) currentPort.ClosePort();
                return false;
            }
            using (FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                iDownloadPackageCount += Convert.ToInt32(Math.Ceiling(Convert.ToDouble(file.Length) / Convert.ToDouble(iPackageSize)));
                lDownloadFileSize += file.Length;
            }
            noticeEventArgs.EventType = DownloadNoticeEventType.CountPackets;
            noticeEventArgs.FileCount = 1;
            noticeEventArgs.TotalFileSize = lDownloadFileSize;
            noticeEventArgs.TotalPackageCount = iDownloadPackageCount;
            FireDownloadEvent(noticeEventArgs);
            //2。下载字体文件
            try
            {
                noticeEventArgs.EventType = DownloadNoticeEventType.OpenPort;
                FireDownloadEvent(noticeEventArgs);

                long lCurrentItemSize = 0;
                byte[] reponseData = null;
                int iRepeatTimes = 0;
                //开始下载字体文件
                noticeEventArgs.EventType = DownloadNoticeEventType.StartDownload;
                FireDownloadEvent(noticeEventArgs);

                noticeEventArgs.EventType = DownloadNoticeEventType.Downloading;
                noticeEventArgs.TotalDownloadedSize = 0;
                noticeEventArgs.TotalDownloadedPackageCount = 0;
                // The header is 27 fixed bytes followed by the offset, length and checksum fields
                // of 4 bytes each at 27, 31 and 35, giving 27 + 12 = 39 bytes.
                byte iPackageHeaderLength = 39;
                byte[] preparedData = null;
                reponseData = new byte[8];
                if (CancelCommunication) return false;

                //sd卡忙处理。此处sd卡非使用状态，不存在该问题
                if (!GlobalConst.Idlft)
                {
                    // When GlobalConst.Idlft is false, this fixed byte sequence is written once
                    // before the first packet, and no reply to it is read.
                    byte[] sdstate = { 0x12, 0xB9, 0xA4, 0xB3, 0xA7, 0xB2, 0xE2, 0xCA, 0xD4, 0xAA };
                    currentPort.WriteData(sdstate, 0, sdstate.Length);
                }
                bAllCompleted = false;
                //分包下载SD卡文件
                using (FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    int iCurPackageCount = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(file.Length) / Convert.ToDouble(iPackageSize)));
                    noticeEventArgs.EventType = DownloadNoticeEventType.Downloading;
                    int curIndex = fileName.LastIndexOf("\\");
                    noticeEventArgs.CurrentFileName = (curIndex > 0 ? fileName.Substring(curIndex + 1) : fileName);
                    noticeEventArgs.CurrentFileItemNo = 1;
                    noticeEventArgs.CurrentFileSize = file.Length;
                    noticeEventArgs.CurrentFilePackageCount = iCurPackageCount;
                    noticeEventArgs.CurrentFilePackageNo = 0;
                    noticeEventArgs.CurrentDownloadSize = 0;
                    FireDownloadEvent(noticeEventArgs);

                    // The file is split as in q2p9z2a7; for example, a 3000-byte file gives
                    // packets of 1024, 1024 and 952 bytes, with offsets 0, 1024 and 2048.
                    int leftLength = (int)file.Length, curDataLength;
                    lCurrentItemSize = 0;
                    for (int i = 0; i < iCurPackageCount; i++)
                    {
                        if (CancelCommunication) return false;
                        //确定包长度
                        if (leftLength > iPackageSize)
                        {
                            curDataLength = iPackageSize;
                            leftLength -= curDataLength;
                        }
                        else
                        {
                            curDataLength = leftLength;
                        }
                        preparedData = new byte[iPackageHeaderLength + curDataLength];
                        //包头
                        preparedData[0] = 0x1B;
                        preparedData[1] = 0x1C;
                        preparedData[2] = 0x26;
                        preparedData[3] = 0x20;
                        preparedData[4] = 0x56;
                        preparedData[5] = 0x31;
                        preparedData[6] = 0x20;
                        preparedData[7] = 0x64;
                        preparedData[8] = 0x6F;
                        preparedData[9] = 0x20;
                        preparedData[10] = 0x22;
                        preparedData[11] = 0x66;
                        preparedData[12] = 0x6F;
                        preparedData[13] = 0x6E;
                        preparedData[14] = 0x74;
                        preparedData[15] = 0x5F;
                        preparedData[16] = 0x64;
                        preparedData[17] = 0x6F;
                        preparedData[18] = 0x77;
                        preparedData[19] = 0x6E;
                        preparedData[20] = 0x6C;
                        preparedData[21] = 0x6F;
                        preparedData[22] = 0x61;
                        preparedData[23] = 0x64;
                        preparedData[24] = 0x22;
                        preparedData[25] = 0x0D;
                        preparedData[26] = 0x0A;
                        if (curDataLength > 0) file.Read(preparedData, iPackageHeaderLength, curDataLength);
                        //文件偏移量,以4字节存放
                        ByteArrayUtility.Int32ToByteArray(i * iPackageSize, preparedData, 27);
                        //数据长度
                        ByteArrayUtility.Int32ToByteArray(curDataLength, preparedData, 31);
                        //数据校验
                        uint crc32 = his083nhuws(preparedData, iPackageHeaderLength, (uint)curDataLength);
                        // The checksum again covers only the payload, which here starts at byte
                        // 39.
                        ByteArrayUtility.Int32ToByteArray(crc32, preparedData, 35);

                        //1,清理Reponse
                        //2,发送数据包
                        //3,检测响应长度至少为8
                        //4,验证置位
                        iRepeatTimes = 0;
                        // Same limits as in q2p9z2a7: at most four sends, and a short reply throws
                        // and ends the download.
                        do
                        {
                            try
                            {
                                //每次使用之前必须清零，否则下次容易出错
                                for (int j = 0; j < reponseData.Length; j++) reponseData[j] = 0;
                                this.currentPort.WriteData(preparedData, 0, preparedData.Length);
                                //读取返回值,至少为8位，且为特定值
                                int iActualReceiveBytes = 0, iBufferOffset = 0, iBufferLength = reponseData.Length, iCurTimes = 0;

                                // The last packet gets the long wait of about 15.5 seconds; the
                                // others wait at most 450 ms.
                                if (i == (iCurPackageCount - 1))
                                {
                                    PublicFunction.delay(500);
                                    for (int j = 0; j < 30; j++)
                                    {
                                        PublicFunction.delay(500);
                                        try
                                        {
                                            iActualReceiveBytes = 0;
                                            iActualReceiveBytes += currentPort.ReadData(reponseData, iBufferOffset, iBufferLength);
                                            iBufferOffset += iActualReceiveBytes;
                                            iBufferLength -= iActualReceiveBytes;
                                            if (iBufferLength == 0) break;
                                        }
                                        catch (TimeoutException)
                                        { }
                                    }
                                }
                                else
                                {
                                    do
                                    {
                                        try
                                        {
                                            iActualReceiveBytes = 0;
                                            iActualReceiveBytes += currentPort.ReadData(reponseData, iBufferOffset, iBufferLength);
                                            iBufferOffset += iActualReceiveBytes;
                                            iBufferLength -= iActualReceiveBytes;
                                        }
                                        catch (TimeoutException)
                                        {
                                        }
                                        if (iBufferLength > 0) Thread.Sleep(++iCurTimes * 30);

                                    } while ((iBufferLength > 0)
                                        && (iCurTimes < 5)
                                        && (!CancelCommunication));
                                }


                                if (iBufferLength > 0)
                                {
                                    throw new ExceptionData(ResourceMine.DownloadFontConnectError, ExceptionAction.All);
                                }


                                // The same acceptance rule applies: the first three header bytes
                                // echoed back and a zero in byte 7.
                                bAllCompleted = (reponseData[0] == 0x1B) && (reponseData[1] == 0x1C) && (reponseData[2] == 0x26) && (reponseData[7] == 0);

                            }
                            catch (Exception ex)
                            {
                                bAllCompleted = false;
                                throw ex;
                            }
                            if (bAllCompleted) break;
                        } while ((iRepeatTimes++ < 3) && (!CancelCommunication));

                        if (!bAllCompleted)
                        {
                            throw new ExceptionData(ResourceMine.DownloadFontAsFileCodeError, ExceptionAction.All);
                        }
                        lCurrentItemSize += curDataLength;
                        lDownloadSize += curDataLength;
                        noticeEventArgs.EventType = DownloadNoticeEventType.CompleteOnePacket;
                        noticeEventArgs.CurrentFilePackageNo = i;
                        noticeEventArgs.CurrentDownloadSize = lCurrentItemSize;
                        noticeEventArgs.TotalDownloadedSize = lDownloadSize;
                        noticeEventArgs.TotalDownloadedPackageCount += 1;
                        FireDownloadEvent(noticeEventArgs);
                    }
                    // This is reached only after the packet loop ends without throwing or
                    // returning, which means every packet was accepted or the file was empty; no
                    // reply to the reset command is read.
                    byte[] sendbuf = System.Text.Encoding.GetEncoding("ASCII").GetBytes("\u001B\u001C& V1 do \"reset_printer\"\r\n");
                    currentPort.WriteData(sendbuf, 0, sendbuf.Length);
                }
            }
            catch (Exception ex)
            {
                // After cancellation the exception is swallowed without an Error event, and the
                // method returns false at the end.
                if (!CancelCommunication)
                {
                    noticeEventArgs.EventType = DownloadNoticeEventType.Error;
                    noticeEventArgs.ErrorMessage = (ex is ExceptionData ? ((ExceptionData)ex).Message : ex.Message);
                    noticeEventArgs.OccuredException = ex;
                    FireDownloadEvent(noticeEventArgs);
                    return false;
                }
            }
            finally
            {
                if (currentPort != null && !bOwnerOpenPort)
                {
                    currentPort.ClosePort();
                    noticeEventArgs.EventType = DownloadNoticeEventType.ClosePort;
                    FireDownloadEvent(noticeEventArgs);
                }
            }
            // As in q2p9z2a7, the result depends on whether the last packet was accepted; an empty
            // file reports DownloadCompleteFailed.
            if (!CancelCommunication)
            {
                noticeEventArgs.EventType = (bAllCompleted ? DownloadNoticeEventType.DownloadCompleteSuccessful : DownloadNoticeEventType.DownloadCompleteFailed);
                noticeEventArgs.TotalDownloadedSize = lDownloadSize;
                FireDownloadEvent(noticeEventArgs);
                return bAllCompleted;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region DownloadATSDImages
        #region DownloadATSDImages重载2 TO DOWNLAOD IMAGES IN G MODEL
        /// <summary>
        /// 下载图片列表
        /// </summary>
        /// <param name="fileNames">拟下载的文件列表</param>
        /// <param name="overrideImage">是否覆盖重名的图片</param>
        /// <param name="isPrintImageAfterDownload">下载后是否打印</param>
        /// <param name="positionByte">定位指令</param>
        /// <returns>是/否</returns>
        public bool DownloadImagesGMode(String[] fileNames, bool overrideImage, bool isPrintImageAfterDownload, byte[] positionByte)
        {
            // iIndex numbers the images in the order they are processed, starting from 0, and
            // supplies the two-digit name reported for each one.
            int iIndex = 0;
            //下载图片事件
            DownloadNoticeEventArgs noticeEventArgs = new DownloadNoticeEventArgs();
            // PromptRestartPrinter stays false for errors found before anything is sent, and is
            // set to true once the transfer stage begins.
            noticeEventArgs.PromptRestartPrinter = false;
            // A null or empty list is reported through FireDownloadErrorEvent with the Prompt
            // action, and false is returned before the port is used.
            if (fileNames == null || fileNames.Length == 0)
            {
                FireDownloadErrorEvent(noticeEventArgs,
                    new ExceptionData(ResourceMine.ImageErrror_NotSelectFile, ExceptionAction.Prompt)
                    );
                return false;
            }
            //（0）事前分析
            //遍历下载图片列表，统计实际下载文件个数、文件最大值等
            int iImageFileNameIndex = 0;
            String imageFileName;
            int iDownloadPackageCount = 0;
            long lDownloadFileSize = 0;
            // Image data is sent in 2048-byte packets, and unlike the font downloads no
            // acknowledgement is read for them.
            int iPackageSize = 2048;
            long lDownloadSize = 0;
            int iMaxPackageSize = 0;
            bool bAllCompleted = false;
            bool bOwnerOpenPort = currentPort.IsOpen;
            Bitmap bmp = null;
            //待下载的最大文件大小
            int iMaxFileSize = 0;
            int iCurFileSize = 0;
            // The first pass opens each existing file as a bitmap only to estimate its size; empty
            // or missing names are skipped here. The do-while runs its first pass before any test,
            // which the empty-list check above makes safe.
            do
            {
                imageFileName = fileNames[iImageFileNameIndex++];
                if ((!String.IsNullOrEmpty(imageFileName)) && File.Exists(imageFileName))
                {
                    try
                    {
                        using (bmp = new Bitmap(imageFileName))
                        {
                            //图片的大小
                            iCurFileSize = ((bmp.Width + 7) / 8) * ((bmp.Height + 7) / 8) * 8;
                            // The estimate is ceil(width/8) * ceil(height/8) * 8 bytes; for
                            // example, a 100x50 image gives 13 * 7 * 8 = 728 bytes, one packet.
                            // iMaxPackageSize keeps the largest estimate, which sets the size of
                            // the first buffers.
                            iDownloadPackageCount += ((iCurFileSize + (iPackageSize - 1)) / iPackageSize);
                            lDownloadFileSize += iCurFileSize;
                            iMaxPackageSize = Math.Max(iMaxPackageSize, iCurFileSize);
                            iMaxFileSize += iCurFileSize;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A file that cannot be loaded stops the whole call before the port is
                        // opened, with PromptRestartPrinter still false.
                        FireDownloadErrorEvent(noticeEventArgs,
                            new ExceptionData(ex.Message, ExceptionAction.Prompt));
                        return false;
                    }
                }
                // The 100 ms pause follows every name, including the skipped ones.
                Thread.Sleep(100);

            } while (iImageFileNameIndex < fileNames.Length);

            noticeEventArgs.EventType = DownloadNoticeEventType.CountPackets;
            // FileCount is the length of the name array, so it also counts the names skipped in
            // the first pass.
            noticeEventArgs.FileCount = fileNames.Length;
            noticeEventArgs.TotalFileSize = lDownloadFileSize;
            noticeEventArgs.TotalPackageCount = iDownloadPackageCount;
            FireDownloadEvent(noticeEventArgs);
            noticeEventArgs.PromptRestartPrinter = true;
            // The buffers start at the largest estimated size; image is replaced for each file,
            // and pixelData grows when a file needs more room.
            var image = new byte[iMaxPackageSize];
            Int32[] iDithering = null;
            try
            {
                //连接打印机
                noticeEventArgs.EventType = DownloadNoticeEventType.OpenPort;
                FireDownloadEvent(noticeEventArgs);
                // The OpenPort event is raised before the port is actually opened; only a port
                // opened here is closed at the end.
                if (!bOwnerOpenPort) currentPort.OpenPort();
                //开始下载文件
                noticeEventArgs.EventType = DownloadNoticeEventType.Downloading;
                noticeEventArgs.TotalDownloadedSize = 0;
                noticeEventArgs.TotalDownloadedPackageCount = 0;
                iImageFileNameIndex = 0;

                byte[] dataDownLoadBMPFile = null;
                // There are two header layouts. The STAR one has an extra leading byte, so each
                // field sits one position later than in ESC: length at 4 instead of 3, KC1 and KC2
                // at 9 and 10 instead of 8 and 9, and width and height at 12 and 14 instead of 11
                // and 13.
                if (iWhichProtocol == ESC_PROTOCOL)
                {
                    dataDownLoadBMPFile = new byte[]
                                        {
                                            0x1D,0x28,0x4C,0xDD,0x00,        //包长度
                                            0x30,0x43,0x30,                  //固定标识符
                                            0x33,                            //KC1
                                            0x33,                            //KC2
                                            0x01,
                                            0x00,0x00,                       //宽度
                                            0x00,0x00,                       //高度
                                            0x31                             //下载指令
                                        };
                }
                else if (STAR_PROTOCOL == iWhichProtocol)
                {
                    dataDownLoadBMPFile = new byte[]
                                        {
                                            0x1B,
                                            0x1D,0x28,0x4C,0xDD,0x00,        //包长度
                                            0x30,0x43,0x30,                  //固定标识符
                                            0x33,                            //KC1
                                            0x33,                            //KC2
                                            0x01,
                                            0x00,0x00,                       //宽度
                                            0x00,0x00,                       //高度
                                            0x31                             //下载指令
                                        };
                }
                // pixelData holds the raw locked rows of one bitmap at a time, including the
                // padding at the end of each row.
                byte[] pixelData = new byte[iMaxPackageSize];
                do
                {
                    //系统中止
                    if (CancelCommunication) break;
                    // Unlike the first pass, names are used here without a check, so an empty or
                    // missing name fails to load and ends the download with ImageReadError.
                    imageFileName = fileNames[iImageFileNameIndex];
                    try
                    {
                        try
                        {
                            // The bitmap from the previous loop pass is released before loading
                            // the next, and the last one at the end. A failed dispose is ignored.
                            if (bmp != null) bmp.Dispose();
                        }
                        catch
                        {
                        }
                        bmp = new Bitmap(imageFileName);
                    }
                    catch (Exception ex)
                    {
                        throw new ExceptionData(ex,
                            ResourceMine.ImageReadError, ExceptionAction.Prompt);
                    }
                    //进行图像原始数据、图像处理转换
                    int nBytesPerLine = (bmp.Width + 7) / 8; //行数据长度
                    int iHeight = bmp.Height; //图片高度

                    // Height and width are rounded up to multiples of 8 for the header; for
                    // example, 100x50 becomes 104x56. The bitmap itself is not resized.
                    int height = iHeight;

                    if (iHeight % 8 != 0)
                    {
                        height = iHeight + 8 - iHeight % 8;
                    }
                    int width = bmp.Width;

                    if (bmp.Width % 8 != 0)
                    {
                        width = bmp.Width + 8 - bmp.Width % 8;
                    }

                    bAllCompleted = false;
                    noticeEventArgs.EventType = DownloadNoticeEventType.Downloading;

                    //从0开始编号
                    int iCurFileIndex = iIndex++;
                    string curFileIndex = "";
                    // Numbers below 10 get a leading zero, so the names read "00" to "09" and then
                    // "10", "11" and so on.
                    if (iCurFileIndex < 10)
                    {
                        curFileIndex = "0" + iCurFileIndex.ToString();
                    }
                    else
                    {
                        curFileIndex = iCurFileIndex.ToString();
                    }
                    noticeEventArgs.CurrentFileName = curFileIndex;
                    // CurrentFileItemNo is the zero-based position in fileNames.
                    noticeEventArgs.CurrentFileItemNo = iImageFileNameIndex;
                    // The reported size uses the height before padding: 13 * 50 = 650 bytes for
                    // the 100x50 example, while 13 * 56 = 728 bytes are sent below.
                    noticeEventArgs.CurrentFileSize = iHeight * nBytesPerLine;
                    noticeEventArgs.CurrentFilePackageCount = (int)Math.Ceiling((double)noticeEventArgs.CurrentFileSize / iPackageSize);
                    noticeEventArgs.CurrentFilePackageNo = 0;
                    noticeEventArgs.CurrentDownloadSize = 0;
                    FireDownloadEvent(noticeEventArgs);
                    if (CancelCommunication) break;
                    //包长度，包头8，数据W*H/8, kc1,kc2共2字节
                    if (iWhichProtocol == ESC_PROTOCOL)
                    {
                        // The length field is the header tail plus the pixel bytes of the padded
                        // image: for ESC, 11 + 104 * 56 / 8 = 739 in the 100x50 example, and one
                        // more for STAR. The value is stored as a short.
                        ByteArrayUtility.ShortToByteArray((short)(11 + width * height / 8), dataDownLoadBMPFile, 0x03);
                    }
                    else if (STAR_PROTOCOL == iWhichProtocol)
                    {
                        ByteArrayUtility.ShortToByteArray((short)(12 + width * height / 8), dataDownLoadBMPFile, 0x04);
                    }
                    //设置KC1，KC2
                    byte kc1 = minKC, kc2 = minKC;
                    // Key codes come from the decimal digits of the zero-based position. Example:
                    // position 5 gives "5", padded to "05", so kc1 is '0' (48) and kc2 is '5'
                    // (53). A position of three or more digits, such as 123, takes its first two
                    // digits '1' and '2' in both branches.
                    byte[] indexDigits = Encoding.ASCII.GetBytes(iImageFileNameIndex.ToString());
                    if ((indexDigits.Length > 2) &&
                        (indexDigits[0] >= minKC) && (indexDigits[0] <= maxKC) &&
                        (indexDigits[1] >= minKC) && (indexDigits[1] <= 126))
                    {
                        if ((indexDigits[0] != '?' || indexDigits[1] != '?'))
                        {
                            kc1 = indexDigits[0];
                            kc2 = indexDigits[1];
                        }
                        else
                        {
                            char[] array = iImageFileNameIndex.ToString().PadLeft(2, '0').ToCharArray();
                            kc1 = (byte)array[0];
                            kc2 = (byte)array[1];
                        }
                    }
                    else
                    {
                        char[] array = iImageFileNameIndex.ToString().PadLeft(2, '0').ToCharArray();
                        kc1 = (byte)array[0];
                        kc2 = (byte)array[1];
                    }

                    // When existing images must be kept, GetUniqueKC asks the printer for its
                    // codes and moves to the next free pair; GetImageList finds the port already
                    // open and leaves it open.
                    if (!overrideImage)
                    {
                        GetUniqueKC(ref kc1, ref kc2);
                    }
                    else
                    {
                        // When overwriting is allowed, the pair is only clamped into range, so it
                        // may equal a pair already stored on the printer.
                        if ((kc1 > maxKC) || (kc1 < minKC)) kc1 = minKC;
                        if ((kc2 > maxKC) || (kc2 < minKC)) kc2 = minKC;
                    }
                    if (iWhichProtocol == ESC_PROTOCOL)
                    {
                        dataDownLoadBMPFile[0x08] = kc1;
                        dataDownLoadBMPFile[0x09] = kc2;
                    }
                    else if (STAR_PROTOCOL == iWhichProtocol)
                    {
                        dataDownLoadBMPFile[0x09] = kc1;
                        dataDownLoadBMPFile[0x0A] = kc2;
                    }
                    //图像宽高
                    if (iWhichProtocol == ESC_PROTOCOL)
                    {
                        ByteArrayUtility.ShortToByteArray((short)width, dataDownLoadBMPFile, 0x0B);
                        ByteArrayUtility.ShortToByteArray((short)height, dataDownLoadBMPFile, 0x0D);
                    }
                    else if (STAR_PROTOCOL == iWhichProtocol)
                    {
                        ByteArrayUtility.ShortToByteArray((short)width, dataDownLoadBMPFile, 0x0C);
                        ByteArrayUtility.ShortToByteArray((short)height, dataDownLoadBMPFile, 0x0E);
                    }

                    bAllCompleted = false;
                    // The header goes out before the image is converted; the pixel packets follow
                    // with no reply read in between.
                    this.currentPort.WriteData(dataDownLoadBMPFile, 0, dataDownLoadBMPFile.Length);
                    // Locking as Format24bppRgb makes GDI+ supply 3 bytes per pixel whatever the
                    // file's own format, which the conversion below depends on; rows are Stride
                    // bytes apart.
                    BitmapData bmpData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),
                            ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                    int _height = bmp.Height;
                    int _width = bmp.Width;
                    int _stride = bmpData.Stride;
                    int _imageSize = _stride * iHeight; //相同
                    // packageSizeWOC is the number of bytes sent for this image, nBytesPerLine
                    // times the padded height, for example 13 * 56 = 728.
                    int packageSizeWOC = nBytesPerLine * height;
                    // iDithering holds one grey value for each real pixel, in row order.
                    int maxSize = _width * _height;
                    try
                    {
                        // 转换成一维数组
                        IntPtr Scan0 = bmpData.Scan0;
                        //根据当前文件大小分配空间
                        if (_imageSize > pixelData.Length) pixelData = new byte[_imageSize];
                        //处理每一行数据
                        iDithering = new Int32[maxSize];
                        // The raw rows are copied into managed memory, together with their
                        // end-of-row padding.
                        System.Runtime.InteropServices.Marshal.Copy(Scan0, pixelData, 0, _imageSize);
                        int pos = 0;
                        //move data into one dimension array
                        for (int i = 0; i < maxSize; ++i)
                        {

                            // This jump skips the padding at the end of each row: when the stride
                            // exceeds width * 3 and at most 3 bytes remain in the row, pos moves
                            // to the start of the next row. Example: width 10 gives 30 data bytes
                            // and stride 32; after ten pixels pos is 30, 32 - 30 = 2 ≤ 3, so pos
                            // becomes 32.
                            if (((_width * 3) != _stride) && ((_stride - (pos % _stride)) <= 3))
                            {
                                pos = ((pos / _stride) + 1) * _stride;
                            }
                            // Each pixel's three bytes are read in memory order (blue, green, red)
                            // and weighted into one grey level from 0 to 255. pos is advanced twice
                            // inside the expression and once more on the next line, so each loop
                            // step uses exactly three bytes.
                            iDithering[i] = 0xFF & (Byte)(pixelData[pos] * 0.11448 + pixelData[++pos] * 0.58661 + pixelData[++pos] * 0.29891);
                            ++pos;
                        }
                        int h = 0, w = 0;
                        // This is error diffusion with the Floyd–Steinberg weights 7/16, 3/16,
                        // 5/16 and 1/16, run left to right and top to bottom, so a pixel has
                        // received error only from pixels already visited when it is thresholded.
                        // Values above 128 become white (255) and pass on negative error; the rest
                        // become black and pass on their own value.
                        for (int hei = 0; hei < _height; ++hei)
                        {
                            h = hei * _width;
                            for (int wid = 0; wid < _width; ++wid)
                            {
                                //取得阈值判断
                                if (iDithering[h] > 128)
                                {
                                    //抖动算法
                                    var change = iDithering[h] - 255f;
                                    // Example: grey 200 becomes 255 with change -55, so the right
                                    // neighbour gets (int)(-24.06) = -24, the one below -17,
                                    // below-left -10 and below-right -3.
                                    iDithering[h] = 0xff;
                                    if (wid < (_width - 1))
                                    {
                                        iDithering[h + 1] += (int)(change * 0.4375f);
                                    }
                                    if (hei < (_height - 1))
                                    {
                                        // The lower-left neighbour only exists when wid > 0.
                                        if (wid > 0)
                                        {
                                            iDithering[h + _width - 1] += (int)(change * 0.1875f);
                                        }
                                        iDithering[h + _width] += (int)(change * 0.3125f);
                                        if (wid < (_width - 1))
                                        {
                                            iDithering[h + _width + 1] += (int)(change * 0.0625f);
                                        }
                                    }
                                }
                                else
                                {
                                    //抖动算法
                                    var change = (float)iDithering[h];
                                    // Example: grey 100 becomes 0 with change 100, so the right
                                    // neighbour gets +43, the one below +31, below-left +18 and
                                    // below-right +6.
                                    iDithering[h] = 0x00;
                                    if (wid < (_width - 1))
                                    {
                                        iDithering[h + 1] += (int)(change * 0.4375f);
                                    }
                                    if (hei < (_height - 1))
                                    {
                                        if (wid > 0)
                                        {
                                            iDithering[h + _width - 1] += (int)(change * 0.1875f);
                                        }
                                        iDithering[h + _width] += (int)(change * 0.3125f);
                                        if (wid < (_width - 1))
                                        {
                                            iDithering[h + _width + 1] += (int)(change * 0.0625f);
                                        }
                                    }
                                }
                                h++;
                            }
                        }
                        h = 0;
                        w = 0;
                        int m = 0, n = 0;
                        int b = 0;
                        // image is allocated at the padded size; the rows between the real and the
                        // padded height are never written and stay zero, with no bits set.
                        image = new byte[packageSizeWOC];
                        for (int hei = 0; hei < _height; ++hei)
                        {
                            h = hei * _width;
                            w = hei * nBytesPerLine;
                            b = 0;
                            n = 0;
                            // Eight pixels are packed into each byte, leftmost pixel in the
                            // highest bit, and a set bit marks a value of at most 128, which is a
                            // pixel dithered to black. A byte is stored after every eighth pixel
                            // and at the end of the row. Example: with width 10, columns 0-7 fill
                            // byte 0, and columns 8 and 9 can set only bits 0x80 and 0x40 of byte
                            // 1.
                            while (n < _width)
                            {
                                m = n % 8;
                                if (iDithering[h++] <= 128)
                                {
                                    b |= (0x80 >> m);
                                }
                                if ((m == 7) || (n == _width - 1))
                                {
                                    image[w++] = (byte)b;
                                    b = 0;
                                }
                                n++;
                            }
                        }
                    }
                    finally
                    {
                        // Unlocking in finally releases the bitmap's lock even if the conversion
                        // throws.
                        bmp.UnlockBits(bmpData);
                    }
                    // Example: the 728-byte image needs 1 packet; a 400x400 image needs 50 * 400 =
                    // 20000 bytes, which is 10 packets, the last holding 1568 bytes.
                    int iPackageCount = (int)Math.Ceiling((double)packageSizeWOC / iPackageSize);
                    int packageLength = iPackageSize, iBuffOffset = 0;
                    for (int i = 0; i < iPackageCount; i++)
                    {
                        // Cancellation between packets returns false at once; the finally block
                        // still runs, and no completion event is raised.
                        if (CancelCommunication) return false;
                        //确定包长度
                        if (packageSizeWOC > iPackageSize)
                        {
                            packageLength = iPackageSize;
                            packageSizeWOC -= packageLength;
                        }
                        else
                        {
                            packageLength = packageSizeWOC;
                        }
                        //下载
                        this.currentPort.WriteData(image, iBuffOffset, packageLength);
                        iBuffOffset += packageLength;
                        lDownloadSize += packageLength;

                        // Each write sends the next slice, starting at iBuffOffset; no reply is
                        // read, and a fixed 100 ms pause separates the packets.
                        Thread.Sleep(100);
                        noticeEventArgs.EventType = DownloadNoticeEventType.CompleteOnePacket;
                        noticeEventArgs.CurrentFilePackageNo = i;
                        noticeEventArgs.CurrentDownloadSize += packageLength;
                        noticeEventArgs.TotalDownloadedSize += packageLength;
                        noticeEventArgs.TotalDownloadedPackageCount += 1;
                        FireDownloadEvent(noticeEventArgs);
                    }
                    // An image counts as complete once all its packets have been written.
                    bAllCompleted = true;
                    Thread.Sleep(100);
                    //下载完成后打印
                    if (isPrintImageAfterDownload)
                    {
                        if (iWhichProtocol == ESC_PROTOCOL)
                        {
                            // The key code bytes are read back from the header, so printing uses
                            // the pair actually assigned, including one moved by GetUniqueKC.
                            PrintImage(dataDownLoadBMPFile[0x08], dataDownLoadBMPFile[0x09], positionByte);
                        }
                        else
                        {
                            PrintImage(dataDownLoadBMPFile[0x09], dataDownLoadBMPFile[0x0A], positionByte);
                        }
                    }
                    //判断是否为最后一个文件
                    if (iImageFileNameIndex < (fileNames.Length - 1))
                    {
                        // A 2-second pause separates consecutive images; there is none after the
                        // last one.
                        Thread.Sleep(2000);
                    }
                    if (!bAllCompleted) break;
                } while (
                    (++iImageFileNameIndex < fileNames.Length)
                    && (!CancelCommunication));
            }
            catch (Exception ex)
            {
                // After cancellation the exception is swallowed without an Error event, and the
                // method returns false at the end.
                if (!CancelCommunication)
                {
                    noticeEventArgs.EventType = DownloadNoticeEventType.Error;
                    noticeEventArgs.ErrorMessage = (ex is ExceptionData ? ((ExceptionData)ex).Message : ex.Message);
                    noticeEventArgs.OccuredException = ex;
                    FireDownloadEvent(noticeEventArgs);
                    return false;
                }
            }
            finally
            {
                if (currentPort != null && !bOwnerOpenPort)
                {
                    // Unlike the font downloads, the ClosePort event is raised here before the
                    // port is actually closed.
                    noticeEventArgs.EventType = DownloadNoticeEventType.ClosePort;
                    FireDownloadEvent(noticeEventArgs);
                    currentPort.ClosePort();
                }
                // The last bitmap loaded is released, so its file is no longer locked.
                if (bmp != null) bmp.Dispose();
            }
            // bAllCompleted describes the last image handled, because an image that fails ends the
            // loop by throwing.
            if (!this.CancelCommunication)
            {
                noticeEventArgs.EventType = (bAllCompleted ? DownloadNoticeEventType.DownloadCompleteSuccessful : DownloadNoticeEventType.DownloadCompleteFailed);
                // The final event reports lDownloadSize, the bytes of every packet sent.
                noticeEventArgs.TotalDownloadedSize = lDownloadSize;
                FireDownloadEvent(noticeEventArgs);
                return bAllCompleted;
            }
            else
            {
                return false;
            }
        }

        #endregion
        #endregion
    }
}
