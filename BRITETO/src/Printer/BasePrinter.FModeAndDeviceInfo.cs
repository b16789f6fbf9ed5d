/*
 * Turns bitmap files into one-bit column data, stores them in the printer's flash and can print
 * them, and also sends device-setting, ID and info commands over the current port and reads short
 * replies. DownloadImagesFMode first measures every image to report totals, then converts each
 * image to gray, dithers it to black and white, packs it into bit rows and reorders it into 8-row
 * columns with bmpDataToColumnData. Each image's data is appended behind a 4-byte size header, and
 * the whole stream is sent in 1024-byte packets with progress events. Most port methods follow one
 * pattern: note whether the port was already open, open it if not, and close it in finally only
 * when the method opened it, so a caller holding the port open keeps it open. Most failures are
 * rethrown as ExceptionData carrying the UnknowError1 resource text plus the original message.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Text;
using BRITETO.ProvideBase;
using BRITETO.EntLib.Ports;
using BRITETO.EntLib.Ports.Access;
namespace BRITETO.Printer
{
    /// <summary>
    /// 打印机抽象类
    /// </summary>
    public abstract partial class BasePrinter
    {
        #region Download


        /// <summary>
        /// 写图片到Flash中
        /// </summary>
        /// <param name="fileNames">FLSAH文件名称 ：最长5个字母</param>
        /// <param name="overrideImage">
        /// 图片存在是否覆盖 True:是（覆盖），False:否
        /// </param>
        /// <returns>[True：成功，False：失败]
        /// </returns>
        public bool DownloadImagesFMode(string[] fileNames, bool overrideImage, bool isPrintImageAfterDownload, byte[] positionByte)
        {
            // Works in two passes over fileNames. The first opens each existing file only to
            // measure its packed size and reports the totals in a CountPackets event. The second
            // converts and concatenates all images into imgByteStream, which is sent after a begin
            // command. Returns true only when everything was sent, and printed if asked, without
            // error or cancellation. An error raises an Error event and returns false, and a
            // cancellation returns false. positionByte is used only when isPrintImageAfterDownload
            // is true.
            int eIndex = 0;
            int total = 0;
            DownloadNoticeEventArgs e = new DownloadNoticeEventArgs();
            e.PromptRestartPrinter = false;
            // A null or empty list is reported through the error event before any port access.
            if (fileNames == null || fileNames.Length == 0)
            {
                FireDownloadErrorEvent(e, new ExceptionData(Printer.PrinterConfigure.ResourceMine.ImageErrror_NotSelectFile,ExceptionAction.Prompt));
                return false;
            }
            int FileItem = 0;
            string fileName;

            int commandPacketCount = 0;  //总数据消息数  
            long totalFileSize = 0;
            // The packet size is used both for the counted totals and for slicing the final
            // stream.
            int PACKAGESIZE = 1024 ; // 1KB per package by default
            long totalDownloadedSize = 0;
            int maxFileSize = 0;
            bool success = false;
            // Remembered so the finally block closes the port only if this method opened it.
            bool isOpenned = this.currentPort.IsOpen;
            Bitmap bmp = null;
            int allImagesSize = 0;
            /******************************获取第一次校验的内容**************************************************************/
            int curFileSize = 0;
            do
            {
                fileName = fileNames[FileItem++];
                // Names that are empty or point at no file are skipped here and add nothing to the
                // totals.
                if ((!string.IsNullOrEmpty(fileName)) && File.Exists(fileName))
                {
                    try
                    {
                        bmp = new Bitmap(fileName);
                        // Packed size is the width rounded up to whole bytes times the height
                        // rounded up to a multiple of 8. For a 100 x 50 image: 107/8 = 13 bytes
                        // per row, 57/8*8 = 56 rows, 13*56 = 728 bytes.
                        curFileSize = (bmp.Width + 7) / 8 * ((bmp.Height+7)/ 8) * 8;
                        // Integer ceiling of curFileSize / PACKAGESIZE: 728 gives (728+1023)/1024
                        // = 1, and 1025 gives 2.
                        commandPacketCount += (curFileSize + (PACKAGESIZE - 1)) / PACKAGESIZE;
                        totalFileSize += curFileSize;
                        // maxFileSize sets the starting size of the pixel and gray buffers used in
                        // the second pass.
                        maxFileSize = Math.Max(maxFileSize, curFileSize);

                        // The sum of packed sizes plus 4 header bytes per image fixes the length
                        // of the whole download stream.
                        allImagesSize += curFileSize;
                    }
                    catch (Exception ex)
                    {
                        // A file that exists but cannot be read as an image stops the whole
                        // operation before the port is touched.
                        FireDownloadErrorEvent(e, new ExceptionData(ex.Message, ExceptionAction.Prompt));
                        return false;
                    }
                    finally
                    {
                        if (bmp != null)
                        {
                            bmp.Dispose();
                        }
                    }
                }
                // One second pause after every entry, including skipped ones, so measuring n names
                // takes at least n seconds.
                Thread.Sleep(1000);
            } while (FileItem < fileNames.Length);
            // Totals are reported before the port is opened. PromptRestartPrinter stays false up
            // to here and is set true once data will go to the printer.
            e.EventType = DownloadNoticeEventType.CountPackets;
            e.FileCount = fileNames.Length;
            e.TotalFileSize = totalFileSize;
            e.TotalPackageCount = commandPacketCount;
            FireDownloadEvent(e);


            /**************************************************************/


            e.PromptRestartPrinter = true;
            byte[] imgByteStream, pixelBuffer, beginDownloadCommandArry;
            int moveItem;
            int[] colorBit;
            int i, w, h, rw, rh, itemNo;
            string itemName;
            BitmapData bitmapData;
            int bmHeight;
            int bmWidth;
            int stride;
            int picTotalSize;
            int picTotalCount;
            IntPtr currPixPtr;
            int iColorBitIndex;
            int j;
            float err ;
            int k, l, y, x, index;
            byte[] bmap;
            int startPos;         
            int currentDataSize;

            int totalDataSize, packageCount ;
            byte[] sendImage;
            int packageIndex;
            try
            {
                /********打开端口******/
                e.EventType = DownloadNoticeEventType.OpenPort;
                FireDownloadEvent(e);
                // The port is opened only if it was closed on entry.
                if (!isOpenned)
                    this.currentPort.OpenPort();
                /*********开始下载***************/
                e.EventType = DownloadNoticeEventType.Downloading;
                e.TotalDownloadedSize = 0;
                e.TotalDownloadedPackageCount = 0;
                FileItem = 0;
                // The begin command is sent alone before the packets. The (byte) cast keeps only
                // the low 8 bits of the image count, so 256 images would be sent as 0.
                beginDownloadCommandArry = new byte[]{
						0x1c,0x71,(byte)fileNames.Length																						
						};
                // Per image the stream holds a 2-byte width in bytes, a 2-byte height in 8-row
                // bands, then the column data. These lengths add up to exactly allImagesSize plus
                // 4 per image.
                imgByteStream = new byte[allImagesSize + 4 * fileNames.Length];

                imgByteStream[0] = 0x1c;
                imgByteStream[1] = 0x71;
                imgByteStream[2] = (byte)fileNames.Length;
                for (i = 0; i < imgByteStream.Length; i++)
                    imgByteStream[i] = 0;
                // moveItem is the write position in imgByteStream. It advances by 4 plus the
                // column-data length for each image.
                moveItem = 0;
                pixelBuffer = new byte[maxFileSize];
                colorBit = new int[maxFileSize];
                do
                {
                    /******Cancel Command*********/
                    if (this.CancelCommunication)
                        break;
                    /******载入图片********/
                    fileName = fileNames[FileItem];
                    try
                    {
                        try
                        {
                            // The bitmap from the previous image, or from the measuring pass, is
                            // released before the next one is loaded.
                            if (bmp != null)
                                bmp.Dispose();
                        }
                        catch
                        {
                        }

                        bmp = new Bitmap(fileName);
                    }
                    catch (Exception ex)
                    {
                        // Load failures are rethrown with the ImageReadError text and reach the
                        // Error event through the outer catch.
                        throw new ExceptionData(ex, Printer.PrinterConfigure.ResourceMine.ImageReadError, ExceptionAction.Prompt);
                    }
                    // w is the row length in bytes. rw and rh are the width and height rounded up
                    // to multiples of 8, matching the packed size from the first pass.
                    w = (bmp.Width+7) / 8 ;
                    h = bmp.Height;
                    rh =  (h+7)/8*8;
                    rw = (bmp.Width+7)/8*8;
                    /***载入完毕*******/
                    success = false;
                    /***通知下载开始*****/
                    e.EventType = DownloadNoticeEventType.Downloading;
                    itemName = "";
                    // Item names are the zero-padded running index: 0 gives "00", 9 gives "09" and
                    // 12 gives "12".
                    itemNo = eIndex++;

                    if (itemNo < 10)
                    {
                        itemName = "0" + itemNo.ToString();
                    }
                    else
                    {
                        itemName = itemNo.ToString();
                    }
                    e.CurrentFileName = itemName;
                    e.CurrentFileItemNo = FileItem;
                    // CurrentFileSize uses the unrounded height, so it can be smaller than the
                    // bytes actually sent for this image. The package count is its ceiling over
                    // 1024.
                    e.CurrentFileSize = h * w;
                    e.CurrentFilePackageCount = (int)Math.Ceiling((Double)e.CurrentFileSize/PACKAGESIZE);
                    e.CurrentFilePackageNo = 0;
                    e.CurrentDownloadSize = 0;
                    FireDownloadEvent(e);
                    /**********************/
                    if (this.CancelCommunication) //取消 
                    {
                        break;
                    }
                    /*****将图片转换为灰度图片点字节流*********/
                    ByteArrayUtility.ShortToByteArray((short)(rw/8), imgByteStream, moveItem);
                    moveItem+=2;
                    ByteArrayUtility.ShortToByteArray((short)(rh/8), imgByteStream, moveItem);
                    moveItem+=2;
                    success = false;

                    // Locking as Format24bppRgb gives 3 bytes per pixel in blue, green, red order,
                    // whatever the file's own format. Each row takes Stride bytes, which can
                    // include padding.
                    BitmapData bData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),
                        ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                    bmHeight = bmp.Height;
                    bmWidth = bmp.Width;
                    stride = bData.Stride;
                    // picTotalSize counts bytes including row padding, while picTotalCount counts
                    // pixels.
                    picTotalSize = stride * h;
                    picTotalCount = bmWidth * bmHeight;
                    try
                    {
                        currPixPtr = bData.Scan0;
                        // Marshal.Copy reads stride * height bytes, so the buffer is grown when it
                        // is smaller.
                        if (picTotalSize > pixelBuffer.Length)
                            pixelBuffer = new byte[picTotalSize];
                        // colorBit is reallocated for every image and holds one gray value per
                        // pixel in row-major order without padding.
                        colorBit = new int[picTotalCount ];
                        Marshal.Copy(currPixPtr, pixelBuffer, 0, picTotalSize);
                        //start filter
                        iColorBitIndex = 0;
                        for (j = 0; j < picTotalCount; j++)
                        {
                            // When rows carry padding, a pixel start with 3 or fewer bytes left in
                            // the row lies in the padding, so the index jumps to the next row.
                            // Example: width 5, stride 16. After five pixels the index is 15, and
                            // 16 - 15 = 1, so it moves to 16.
                            if (bmWidth * 3 != stride)
                            {
                                if (stride - iColorBitIndex % stride <= 3)
                                    iColorBitIndex = (iColorBitIndex / stride + 1) * stride;
                            }
                            // Operands are evaluated left to right, so the index steps through
                            // blue, green and red with weights 0.11448, 0.58661 and 0.29891. The
                            // index ends on red, and the next line moves past it.
                            colorBit[j] = (byte)(pixelBuffer[iColorBitIndex++] * 0.11448 + pixelBuffer[iColorBitIndex++] * 0.58661 + pixelBuffer[iColorBitIndex] * 0.29891) & 0xFF;

                            iColorBitIndex++;
                        }

                        // 灰度图象矩阵抖动
                        k = 0; l = 0;
                        // Floyd-Steinberg error diffusion turns each pixel into 0 or 255 and
                        // spreads the difference 7/16 right, 3/16 down-left, 5/16 down and 1/16
                        // down-right. Shares are truncated toward zero: gray 200 becomes 255 with
                        // error -55, and the right neighbour gets (int)(-24.06) = -24.
                        for (y = 0; y < bmHeight; y++)
                        {
                            k = y * bmWidth;
                            for (x = 0; x < bmWidth; x++)
                            {
                                // Pixels above 128 become white. Earlier errors can push a value
                                // outside 0..255 before it is reached, and the comparison still
                                // works then.
                                if (colorBit[k] > 128)
                                {
                                    err = colorBit[k] - 255;
                                    colorBit[k] = 255;
                                }
                                else
                                {
                                    err = colorBit[k];
                                    colorBit[k] = 0;
                                }
                                // These bounds checks keep every share inside the current row and
                                // the image.
                                if (x < bmWidth - 1)
                                    colorBit[k + 1] += (int)(0.4375 * err);
                                if (y < bmHeight - 1)
                                {
                                    // The down-left share is skipped at x = 0, where there is no
                                    // down-left neighbour.
                                    if (x > 0)
                                        colorBit[k + bmWidth - 1] += (int)(0.1875 * err);
                                    colorBit[k + bmWidth] += (int)(0.3125 * err);
                                    if (x < bmWidth - 1)
                                        colorBit[k + bmWidth + 1] += (int)(0.0625 * err);
                                }
                                k++;
                            }
                        }
                        k = 0; l = 0; index = 0; i = 0; j = 0;
                        // Packed rows are w bytes wide and the height is rounded up to whole 8-row
                        // bands. Rows past the image height stay zero.
                        pixelBuffer = new byte[((bmp.Width + 7) / 8)*((bmp.Height+7)/8)*8];
                        for (y = 0; y < bmHeight; y++)
                        {
                            k = y * bmWidth;
                            // l starts each row at its own w-byte offset.
                            l = y * w;
                            for (x = 0; x < bmWidth; x++)
                            {
                                // A black pixel sets a bit, with the most significant bit for the
                                // leftmost pixel of each group of eight.
                                if (colorBit[k++] <= 128) //黑色点
                                {
                                    i |= (0x80 >> (x % 8));
                                }
                                j++;
                                // A byte is stored after every eighth pixel and at the row end, so
                                // a partial last byte keeps its unused low bits at zero.
                                if (x % 8 == 7 || x == bmWidth - 1)
                                {

                                    pixelBuffer[l++] = (byte)i;
                                    i = 0;
                                }
                            }
                        }
                    }
                    finally
                    {
                        // Unlocked in finally so that a conversion failure still releases the
                        // bitmap bits.
                        bmp.UnlockBits(bData);
                    }

                    // Reorders this image's packed rows into column data and appends it after the
                    // image's header.
                    bmpDataToColumnData(pixelBuffer, out bmap, rw, rh);
                    bmap.CopyTo(imgByteStream, moveItem);
                    moveItem += bmap.Length;
                }
                while ((++FileItem) < fileNames.Length && (!this.CancelCommunication));

                /***************发送图片*****************/
                totalDataSize= imgByteStream.Length;
                // The stream is sent in PACKAGESIZE slices, and the last slice carries the
                // remainder. For example, 2100 bytes go out as 1024, 1024 and 52.
                packageCount =(int)Math.Ceiling((double)totalDataSize / PACKAGESIZE);
                currentDataSize=PACKAGESIZE;
                startPos = 0;

                // The begin command goes first, followed by a 5-second pause before the data.
                this.currentPort.WriteData(beginDownloadCommandArry, 0, beginDownloadCommandArry.Length);
                Thread.Sleep(5000);

                for (packageIndex = 0; packageIndex < packageCount; packageIndex++)
                {
                    // Cancelling between packets returns false at once. The finally block still
                    // closes the port if this method opened it.
                    if (this.CancelCommunication)
                        return false;
                    if (totalDataSize > PACKAGESIZE)
                    {
                        currentDataSize = PACKAGESIZE;
                        totalDataSize -= currentDataSize;
                    }
                    else
                    {
                        currentDataSize = totalDataSize;
                    }
                    this.currentPort.WriteData(imgByteStream, startPos, currentDataSize);
                    startPos += currentDataSize;

                    // A 200 ms pause follows every packet.
                    Thread.Sleep(200);

                    e.EventType = DownloadNoticeEventType.CompleteOnePacket;
                    // CurrentFilePackageNo holds the zero-based packet index over the whole
                    // stream. CurrentDownloadSize, reset for the last image, grows with every
                    // packet sent.
                    e.CurrentFilePackageNo = packageIndex;
                    e.CurrentDownloadSize += currentDataSize;
                    totalDownloadedSize += currentDataSize;
                    e.TotalDownloadedSize += currentDataSize;
                    e.TotalDownloadedPackageCount += 1;
                    FireDownloadEvent(e);
                }
                
                // When requested, each stored image is printed by its 1-based number, all with the
                // same positionByte.
                if (isPrintImageAfterDownload)
                {
                    //Init  Printer 
                    byte[] init= new byte[2] { 0x1B, 0x40 };
                    this.currentPort.WriteData(init, 0, init.Length);
                    
                    for (int printIndex = 1; printIndex <= fileNames.Length; printIndex++)
                    {
                        PrintImageFMode((byte)printIndex, (byte)fileNames.Length, positionByte);
                    }
                }
                success = true;
            }
            catch (Exception e1)
            {
                // An exception during a cancelled run is not reported. The method then falls
                // through to the end and returns false.
                if (!this.CancelCommunication)
                {
                    e.EventType = DownloadNoticeEventType.Error;
					e.ErrorMessage = e1 is ExceptionData ? ((ExceptionData)e1).Message : e1.Message;
                    e.OccuredException = e1;
                    FireDownloadEvent(e);
                    return false;
                }
            }
            finally
            {
                // The ClosePort event and the close happen only when the port was closed on entry.
                if (this.currentPort != null && (!isOpenned))
                {
                    e.EventType = DownloadNoticeEventType.ClosePort;
                    FireDownloadEvent(e);
                    this.currentPort.ClosePort();
                }
                // The last picture loaded is released, so its file is no longer locked.
                if (bmp != null)
                    bmp.Dispose();
            }
            if (!this.CancelCommunication)
            {
                // The final event reports success or Error together with the total bytes sent, and
                // the return value matches it.
                e.EventType = (success) ? DownloadNoticeEventType.DownloadCompleteSuccessful : DownloadNoticeEventType.Error;
                // totalDownloadedSize holds the bytes of every packet sent.
                e.TotalDownloadedSize = totalDownloadedSize;
                FireDownloadEvent(e);
                return success;
            }
            return false;
        }

        /// <summary>
        /// 打印Flash中的图片
        /// </summary>
        /// <param name="n">编号</param>
        /// <param name="m">总数</param>
        /// <param name="positionByte">
        /// the position of picture at
        /// </param>
        private void PrintImageFMode(byte n, byte m, byte[] positionByte)
        {
            // Prints flash image n of m. It writes positionByte, then text built from the
            // PrintImage resource with n and m, a line break, the four-byte command carrying n,
            // another line break and the cutCmd bytes. Returns silently when there is no port.
            if (this.currentPort == null)
                return;
            bool isOpenned = this.currentPort.IsOpen;
            try
            {
                if (!isOpenned)
                    this.currentPort.OpenPort();

                // Encoding.ASCII replaces any non-ASCII character of the formatted text with '?'.
                byte[] byteOfn = Encoding.ASCII.GetBytes(
                                string.Format(BRITETO.Printer.PrinterConfigure.ResourceMine.PrintImage,
                                n, m)
                             );
                this.currentPort.WriteData(positionByte, 0, positionByte.Length);
                this.currentPort.WriteData(byteOfn, 0, byteOfn.Length);
                
				// The line break is the platform newline encoded as UTF-8.
				byte[] newLine = Encoding.UTF8.GetBytes(Environment.NewLine);
				byte[] cmdValue = new byte[]{0x1C, 0x70, n, 0x00};
				this.currentPort.WriteData(newLine, 0, newLine.Length);
				
                this.currentPort.WriteData(cmdValue, 0, cmdValue.Length);
                this.currentPort.WriteData(newLine, 0, newLine.Length);
                byte[] cutCmd = new byte[] { 0x1D, 0x56, 0x42, 0x01 };
                this.currentPort.WriteData(cutCmd, 0, 4);
            }
            finally
            {
                // Closes only if this call opened the port and it is still open.
                if ((!isOpenned) && (this.currentPort.IsOpen))
                    this.currentPort.ClosePort();
            }
        }

        /// <summary>
        /// Sends the same four bytes that PrintImageFMode sends last, with the same open-if-closed
        /// and close-if-opened handling.
        /// </summary>
        private void TearANDCut()
        {
            if (this.currentPort == null)
                return;
            bool isOpenned = this.currentPort.IsOpen;
            try
            {
                if (!isOpenned)
                    this.currentPort.OpenPort();
                byte[] tearCmd = new byte[] { 0x1D, 0x56, 0x42, 0x01 };
                this.currentPort.WriteData(tearCmd, 0, 4);
            }
            finally
            {
                if ((!isOpenned) && (this.currentPort.IsOpen))
                    this.currentPort.ClosePort();

            }
        }


        /// <summary>
        /// Converts row-major packed bits (imageWidth/8 bytes per row, leftmost pixel in the most
        /// significant bit) into column order: for each pixel column, one byte per 8-row band with
        /// the top row in the most significant bit. Output holds imageHeight/8 * imageWidth bytes,
        /// with column i and band j at i * bc_h + j. Both sizes must be multiples of 8, and bData
        /// must hold imageWidth/8 * imageHeight bytes.
        /// </summary>
        public void bmpDataToColumnData(byte[] bData, out byte[] newDate, int imageWidth, int imageHeight)
        {

            int bc_w = imageWidth / 8;
            int bc_h = imageHeight / 8;
            int i = 0;
            int newDateIndex = 0;
            newDate = new byte[bc_h * imageWidth];
            byte[] bit = new byte[] { 0x80, 0x40, 0x20, 0x10, 0x08, 0x04, 0x02, 0x01 };
            while (i < imageWidth)
            {
                
                for (int j = 0; j < bc_h; j++)// 第几个8字节
                {
                    // Column i lives in byte i / 8 of each row under mask 0x80 >> (i % 8). For
                    // example, column 10 reads byte 1 with mask 0x20.
                    int bc_xu = i % 8;     //处理第几列
                    int bc_yu = i / 8;     // 处理第几行
                    byte a1 = bData[j * 8 * bc_w + bc_yu];
                    byte a2 = bit[bc_xu];
                    #region 数据截取
                    // Each of the eight rows of band j adds one bit: row j*8 gives 0x80, down to
                    // row j*8+7 giving 0x01.
                    newDate[newDateIndex++] = (byte)((((byte)(bData[j * 8 * bc_w + bc_yu] & bit[bc_xu])) == 0 ? 0 : 0x80)
                             | (byte)((((byte)(bData[(j * 8 + 1) * bc_w + bc_yu] & bit[bc_xu])) == 0 ? 0 : 0x40))
                             | (byte)((((byte)(bData[(j * 8 + 2) * bc_w + bc_yu] & bit[bc_xu])) == 0 ? 0 : 0x20))
                             | (byte)((((byte)(bData[(j * 8 + 3) * bc_w + bc_yu] & bit[bc_xu])) == 0 ? 0 : 0x10))
                             | (byte)(((byte)(bData[(j * 8 + 4) * bc_w + bc_yu] & bit[bc_xu]) == 0 ? 0 : 0x08))
                             | (byte)(((byte)(bData[(j * 8 + 5) * bc_w + bc_yu] & bit[bc_xu]) == 0 ? 0 : 0x04))
                             | (byte)(((byte)(bData[(j * 8 + 6) * bc_w + bc_yu] & bit[bc_xu]) == 0 ? 0 : 0x02))
                             | (byte)(((byte)(bData[(j * 8 + 7) * bc_w + bc_yu] & bit[bc_xu]) == 0 ? 0 : 0x01))
                               );
                    #endregion
                }
                i++;
                // The next column starts at i * bc_h, which is where the inner loop already left
                // the index.
                newDateIndex = i*bc_h;
            }
        }

        /// <summary>
        /// Packs rows of bmp into dataBuffer, bytWidth bytes per row at j * bytWidth + i, without
        /// dithering. A pixel sets its bit only when its green channel is exactly 255. Pixel i*8
        /// goes to 0x80 and i*8+7 to 0x01. Math.Min clamps columns past the image width to the last
        /// column, so padding bits repeat the rightmost pixel.
        /// </summary>
        public static void GetPix(byte[] dataBuffer, int height, int bytWidth, int pixWidth, Bitmap bmp)
        {
			byte px1,px2,px3,px4,px5,px6,px7,px8;
			int i,j;
			for( j=0;j< height; j++)
			{
				for( i = 0; i < bytWidth ; i ++ )
				{ 
				   px1 = (byte)((bmp.GetPixel(Math.Min(i * 8 + 7, pixWidth - 1), j).G == 255) ? 1 : 0);
                   px2 = (byte)((bmp.GetPixel(Math.Min(i * 8 + 6, pixWidth - 1), j).G == 255) ? 2 : 0);
                   px3 = (byte)((bmp.GetPixel(Math.Min(i * 8 + 5, pixWidth - 1), j).G == 255) ? 4 : 0);
                   px4 = (byte)((bmp.GetPixel(Math.Min(i * 8 + 4, pixWidth - 1), j).G == 255) ? 8 : 0);
                   px5 = (byte)((bmp.GetPixel(Math.Min(i * 8 + 3, pixWidth - 1), j).G == 255) ? 16 : 0);
                   px6 = (byte)((bmp.GetPixel(Math.Min(i * 8 + 2, pixWidth - 1), j).G == 255) ? 32 : 0);
                   px7 = (byte)((bmp.GetPixel(Math.Min(i * 8 + 1, pixWidth - 1), j).G == 255) ? 64 : 0);
                   px8 = (byte)((bmp.GetPixel(Math.Min(i * 8, pixWidth - 1), j).G == 255) ? 128 : 0);
				   dataBuffer[j*bytWidth+i] = (byte)(px1 | px2 | px3 | px4 | px5 | px6 | px7 | px8);  
				}
			}
        }


        /// <summary>
        /// Same as GetPix but with the bit order reversed: pixel i*8 goes to 0x01 and i*8+7 to
        /// 0x80.
        /// </summary>
        public static void GetPixReverse(byte[] dataBuffer, int height, int bytWidth, int pixWidth, Bitmap bmp)
        {
			byte px1,px2,px3,px4,px5,px6,px7,px8;
			int i,j;
			for( j=0;j< height; j++)
			{
				for( i = 0; i < bytWidth ; i ++ )
				{ 
                    px1 = (byte)((bmp.GetPixel(Math.Min(i * 8, pixWidth - 1), j).G == 255) ? 1 : 0);
                    px2 = (byte)((bmp.GetPixel(Math.Min(i * 8 + 1, pixWidth - 1), j).G == 255) ? 2 : 0);
                    px3 = (byte)((bmp.GetPixel(Math.Min(i * 8 + 2, pixWidth - 1), j).G == 255) ? 4 : 0);
                    px4 = (byte)((bmp.GetPixel(Math.Min(i * 8 + 3, pixWidth - 1), j).G == 255) ? 8 : 0);
                    px5 = (byte)((bmp.GetPixel(Math.Min(i * 8 + 4, pixWidth - 1), j).G == 255) ? 16 : 0);
                    px6 = (byte)((bmp.GetPixel(Math.Min(i * 8 + 5, pixWidth - 1), j).G == 255) ? 32 : 0);
                    px7 = (byte)((bmp.GetPixel(Math.Min(i * 8 + 6, pixWidth - 1), j).G == 255) ? 64 : 0);
                    px8 = (byte)((bmp.GetPixel(Math.Min(i * 8 + 7, pixWidth - 1), j).G == 255) ? 128 : 0);
				    dataBuffer[j*bytWidth+i] = (byte)(px1 | px2 | px3 | px4 | px5 | px6 | px7 | px8);  
				}
			}
        }

        /// <summary>
        /// Same bit order as GetPix with the test inverted: a bit is set when green is not 255, so
        /// non-white pixels become set bits.
        /// </summary>
        public static void GetPix2(byte[] dataBuffer, int height, int bytWidth, int pixWidth, Bitmap bmp)
        {
            byte px1, px2, px3, px4, px5, px6, px7, px8;
            int i, j;
            for (j = 0; j < height; j++)
            {
                for (i = 0; i < bytWidth; i++)
                {
                    px1 = (byte)((bmp.GetPixel(Math.Min(i * 8 + 7, pixWidth - 1), j).G == 255) ? 0 : 1);
                    px2 = (byte)((bmp.GetPixel(Math.Min(i * 8 + 6, pixWidth - 1), j).G == 255) ? 0 : 2);
                    px3 = (byte)((bmp.GetPixel(Math.Min(i * 8 + 5, pixWidth - 1), j).G == 255) ? 0 : 4);
                    px4 = (byte)((bmp.GetPixel(Math.Min(i * 8 + 4, pixWidth - 1), j).G == 255) ? 0 : 8);
                    px5 = (byte)((bmp.GetPixel(Math.Min(i * 8 + 3, pixWidth - 1), j).G == 255) ? 0 : 16);
                    px6 = (byte)((bmp.GetPixel(Math.Min(i * 8 + 2, pixWidth - 1), j).G == 255) ? 0 : 32);
                    px7 = (byte)((bmp.GetPixel(Math.Min(i * 8 + 1, pixWidth - 1), j).G == 255) ? 0 : 64);
                    px8 = (byte)((bmp.GetPixel(Math.Min(i * 8 + 0, pixWidth - 1), j).G == 255) ? 0 : 128);
                     
                    dataBuffer[j * bytWidth + i] = (byte)(px1 | px2 | px3 | px4 | px5 | px6 | px7 | px8);
                }
            }
        }



        /// <summary>
        /// Fills each row with 0xFF at every byte index divisible by 8 and 0x00 elsewhere. With
        /// bytWidth 16, bytes 0 and 8 of each row are 0xFF.
        /// </summary>
        public static void SetSampleImage2(byte[] dataBuffer, int height, int bytWidth)
        {
            //生成八位对半格方格黑白块
            for (int j = 0; j < height; j++)
            {
                for (int i = 0; i < bytWidth; i++)
                {
                    dataBuffer[j * bytWidth + i] = (byte)((i % 8) == 0 ? 0xff : 0x00);
                }
            }
        }
        /// <summary>
        /// Produces the same pattern as SetSampleImage2.
        /// </summary>
        public static void SetSampleImage4(byte[] dataBuffer, int height, int bytWidth)
        {
            for (int j = 0; j < height; j++)
            {
                for (int i = 0; i < bytWidth; i++)
                {
                    dataBuffer[j * bytWidth + i] = (byte)((i%8) == 0 ? 0xff : 0x00);
                }
            }
        }
        public static void SetSampleImage3(byte[] dataBuffer, int height, int bytWidth)
        {
            //创造变化点图象，边沿线断面有好几个象素
            for (int j = 0; j < height; j++)
            {
                // Writes alternating 0x0F and 0xF0 into bytes 0 to 2*(bytWidth/2)-1. These indices
                // do not depend on j.
                for (int i = 0; i < bytWidth / 2; i++)
                {
                    dataBuffer[i * 2] = 0x0f;
                    dataBuffer[i * 2 + 1] = 0xf0;
                }
            }
        }
        #endregion
        /// <summary>
        /// 判断是否可以声明端口
        /// </summary>
        public bool CanClaimPort
        {
            // A closed port is opened on trial, and false is returned only for
            // UnauthorizedAccessException. Any other exception from opening propagates. An already
            // open port yields true without any attempt, and a port opened here is closed again
            // before returning.
            get
            {
                bool isOpenned = this.currentPort.IsOpen;
                try
                {
                    if (!isOpenned)
                        this.currentPort.OpenPort();
                }
                catch (System.UnauthorizedAccessException)
                {
                    return false;
                }
                finally
                {
                    if (!isOpenned)
                        this.currentPort.ClosePort();
                }
                return true;
            }
        }

		/// <summary>
		/// Sends the hardware query and reads up to 4 reply bytes into the returned buffer. Zero
		/// bytes read throws PrinterNoRespond, which the catch then wraps like any other error.
		/// </summary>
		public byte[] GetPrinterHardwareInfo(Command hardWare)
		{
			bool isOpenned = false;
			try
			{
				isOpenned = this.currentPort.IsOpen;
				if(!isOpenned)
				this.currentPort.OpenPort();			
				SendSimpleCommand(hardWare);
				int length = 4;
				byte[] buffer = new byte[length];
				int number = this.ReadData(ref buffer, 0, 4);
				if(number == 0)
					throw new ExceptionData(PrinterConfigure.ResourceMine.PrinterNoRespond, ExceptionAction.Prompt);	
				return buffer;
			}
			catch(Exception e)
			{
				throw new ExceptionData(e, PrinterConfigure.ResourceMine.UnknowError1 + e.Message, ExceptionAction.All);
			}
			finally
			{
				if(! isOpenned)
					this.currentPort.ClosePort();
			}
		}

        /// <summary>
        /// 设置打印机的DIP信息
        /// </summary>
        /// <param name="dipByte">DIP信息</param>
        /// <param name="dipCommand">DIP命令</param> 
        /// <param name="reByte">响应字符串</param> 
        public void SetPrinterDIPInfoAndCheck(byte[] dipByte, Command dipCommand, byte[] reByte)
        {
            // The commandHelper template is copied over the start of dipByte, so a non-empty
            // dipByte must be at least as long as the template, while an empty one is sent
            // unchanged. After writing, the method waits 100 ms and reads up to 2 bytes into
            // reByte. No reply throws PrinterNoRespond, which the catch wraps with UnknowError1.
            byte[] temdipCommand = this.commandHelper.GetCommand(dipCommand);
            int i;
            if (dipByte.Length > 0)
            {
                for (i = 0; i < temdipCommand.Length; i++)
                {
                    dipByte[i] = temdipCommand[i];
                }
            }
            bool isOpenned = false;
            try
            {
                isOpenned = this.currentPort.IsOpen;
                if (!isOpenned)
                    this.currentPort.OpenPort();
                this.currentPort.WriteData(dipByte, 0, dipByte.Length);
                System.Threading.Thread.Sleep(100);
                int received = this.ReadData(ref reByte, 0, 2);
                if (received == 0)
                    throw new ExceptionData(PrinterConfigure.ResourceMine.PrinterNoRespond, ExceptionAction.Prompt);	
            }
            catch (Exception e)
            {
                throw new ExceptionData(e, PrinterConfigure.ResourceMine.UnknowError1 + e.Message, ExceptionAction.All);
            }
            finally
            {
                if (!isOpenned)
                    this.currentPort.ClosePort();
            }
        }

        /// <summary>
        /// 设置打印机PPTIIA 
        /// 临时方案(没付返回,10035这台机子不执行关闭端口,5528这台执行也可以,所以采用临时方案)
        /// </summary>
        /// <param name="dipByte">数据</param>
        /// <param name="dipCommand">命令字</param>
        public void SetPPTIIAInfo(byte[] dipByte, Command dipCommand)
        {
            // Like SetPrinterDIPInfoAndCheck, but copies every template byte except the last and
            // reads no reply.
            byte[] temdipCommand = this.commandHelper.GetCommand(dipCommand);
            int i;
            if (dipByte.Length > 0)
            {
                for (i = 0; i < temdipCommand.Length - 1; i++)
                {
                    dipByte[i] = temdipCommand[i];
                }
            }
            bool isOpenned = false;
            try
            {
                isOpenned = this.currentPort.IsOpen;
                if (!isOpenned)
                    this.currentPort.OpenPort();
                this.currentPort.WriteData(dipByte, 0, dipByte.Length);
            }
            catch (Exception e)
            {
                throw new ExceptionData(e, PrinterConfigure.ResourceMine.UnknowError1 + e.Message, ExceptionAction.All);
            }
            finally
            {
                if (!isOpenned)
                    this.currentPort.ClosePort();
            }
        }




		/// <summary>
        /// 设置有线的ID和SN 和NPN 和FI
		/// </summary>
		public void SetPrinterHardwareInfo(byte[] hardbyte, Command hardWareCommand)
        {
			// Copies the whole template over the start of a non-empty hardbyte and writes it
			// without reading a reply.
			byte[] tempCommand = this.commandHelper.GetCommand(hardWareCommand);
			int i;
			if(hardbyte.Length > 0)
			{
				for (i=0; i<tempCommand .Length; i++)
				{
					hardbyte[i] = tempCommand[i];
				}
			}
			bool isOpenned = false;
			try
			{
				isOpenned = this.currentPort.IsOpen;
				if (! isOpenned)
					this.currentPort.OpenPort();	
				this.currentPort.WriteData(hardbyte, 0, hardbyte.Length);
			}
			catch(Exception e)
			{
				throw new BRITETO.ProvideBase.ExceptionData(e,
					PrinterConfigure.ResourceMine.UnknowError1+ e.Message,
					ExceptionAction.All);
			}
			finally
			{
				if (! isOpenned)
					this.currentPort.ClosePort();
			}
        }
		/// <summary>
		/// Builds a 259-byte command from the SET_ID_SN template with four text fields in 32-byte
		/// slots: ID at 3, SN at 35, FactoryInfo at 67 and PrinterName at 99. It adds the current 4
		/// hardware bytes at 131 to 134 and a 16-bit sum at 257. It sends up to 6 times until the
		/// printer answers 0x00. No reply ends with PrinterDidNotRespond, and repeated other
		/// replies end with SettingError.
		/// </summary>
		public bool SetIDSNPNFI(string ID, string SN, string PrinterName, string FactoryInfo)
		{

                        // Current hardware settings are read first, with their own port open and
                        // close, so that they can be written back unchanged.
                        byte[] resetHardWareInfo = GetPrinterHardwareInfo(Command.GET_HARDWARE_SETTING);
            
			bool success = false;
			byte[] command;
			int start = 3;
			command = this.commandHelper.GetCommand(Command.SET_ID_SN);
			//清除空间数据
			for (int i = 3 ; i < 259; i++)
			{
				command[i] = 0;
            
			}
			//重新设置缓冲
			foreach(byte abyte in System.Text.Encoding.Default.GetBytes(ID))
			{
				command[start++] = abyte;
			}
			start = 35;
			foreach(byte abyte in System.Text.Encoding.Default.GetBytes(SN))
			{
				command[start++] = abyte;
			}
			start = 67;
			foreach(byte abyte in System.Text.Encoding.Default.GetBytes(FactoryInfo))
			{
				command[start++] = abyte;
			}
			start = 99;
			foreach(byte abyte in System.Text.Encoding.Default.GetBytes(PrinterName))
			{
				command[start++] = abyte;
			}
                        // keep the current hardware settings of the printer
                       command[131] = resetHardWareInfo[0];
                       command[132] = resetHardWareInfo[1];
                       command[133] = resetHardWareInfo[2];
                       command[134] = resetHardWareInfo[3];
			// The checksum covers bytes 3 to 134, kept to 16 bits. A raw sum of 70000 is stored as
			// 70000 - 65536 = 4464.
			int iSum = 0;
			for (int i = 3; i < 135; i++)
			{
				iSum += command[i];
				iSum &= 0xffff;
			}
			ByteArrayUtility.ShortToByteArray((short)iSum, command, 257);
			int writeTimes = 0;
			int readTimes = 0;
			int replyLength = 0;
			bool isOpenned = false;
			try
			{
				isOpenned = this.currentPort.IsOpen;
				if (! isOpenned)
					this.currentPort.OpenPort();											
				do 
				{
					this.currentPort.WriteData(command, 0, 259);	 //Write order				
                    //設置響應數據處理
                    byte[] reResult = new byte[1]; 
                    // Each write counts only its own reply.
                    replyLength = 0;
                    // This polls for a one-byte reply up to six times. readTimes is not reset,
                    // so later resends get no extra reads.
                    do 
                    {
                        try
                        {
                            // Reads straight from currentPort, where a timeout counts as no data
                            // for that attempt.
                            replyLength += this.currentPort.ReadData(reResult, 0, 1);
                        }
                        catch (TimeoutException)
                        {
                        }
                        if (replyLength != 0)
                            break;
                    }
                    while ((readTimes++) < 5 && (!this.CancelCommunication));
					// 0x00 means accepted and no reply stops retrying at once. Any other byte
					// triggers a resend.
					if (replyLength > 0 && reResult[0] == 0x00)
                    {
						success = true;
						break;
					}
                    else if (replyLength<=0 && replyLength == 0)
					{	
						success = false;
						break;
                    }
				}while((writeTimes++) < 5);				
			}
			catch(Exception e)
			{
				throw new BRITETO.ProvideBase.ExceptionData(e,
					PrinterConfigure.ResourceMine.UnknowError1+ e.Message,
					ExceptionAction.All);
			}
			finally
			{
				if (! isOpenned)
					this.currentPort.ClosePort();
			}
			// These errors are thrown after the port is closed and are not wrapped with
			// UnknowError1.
			if (!success)
			{
				if (replyLength == 0)
					throw new BRITETO.ProvideBase.ExceptionData(PrinterConfigure.ResourceMine.PrinterDidNotRespond, ExceptionAction.Prompt);	
				else
					throw new BRITETO.ProvideBase.ExceptionData(PrinterConfigure.ResourceMine.SettingError, ExceptionAction.Prompt);
			}
			return success;
		}

		/// <summary>
		/// 设置 ADF 进纸延时
		/// </summary>
		public void SetDeviceADF(string adf , Command enumCommand )
		{
			// Parses adf as a decimal integer before the try, so a non-numeric string throws
			// FormatException unwrapped. The value is cast to short at byte 3 and the first 5
			// command bytes are sent. Values above 32767 wrap: 40000 becomes -25536.
			int wValue =  Convert.ToInt32(adf);
			int len = adf.Length;
			byte[] command = this.commandHelper.GetCommand(enumCommand );			
			ByteArrayUtility.ShortToByteArray((short)wValue, command, 3);
			bool isOpenned = false;
			try
			{
				isOpenned = this.currentPort.IsOpen;
				if (! isOpenned)
					this.currentPort.OpenPort();								
				this.currentPort.WriteData(command, 0, 5);							
			}
			catch(Exception e)
			{
				throw new BRITETO.ProvideBase.ExceptionData(e,
					PrinterConfigure.ResourceMine.UnknowError1+ e.Message,
					ExceptionAction.All);
			}
			finally
			{
				// The port is closed only if this method opened it.
				if (! isOpenned)
					this.currentPort.ClosePort();
			}			
		}

		/// <summary>
		/// 设置ID 或SN 命令
		/// </summary>
		public void SetDeviceAnyInfo(string IDorSN , Command enumCommand   ) //设置ID 或SN 命令
		{
			// Clears bytes 3 to 34 of the template, writes IDorSN there and sends the first 35
			// bytes, so encoded text beyond 32 bytes is not sent. Text running past the template
			// end throws, and the catch wraps it.
			byte[] command;
			bool isOpenned = false;
			int start = 3;

			try
			{
				isOpenned = this.currentPort.IsOpen;
				if (! isOpenned)
					this.currentPort.OpenPort();																	
				command = this.commandHelper.GetCommand(enumCommand);
				for (int i = 3 ; i < 35; i++)
				{
					command[i] = 0;
				}			
				foreach(byte abyte in System.Text.Encoding.Default.GetBytes(IDorSN))
				{
					command[start++] = abyte;
				}			
				this.currentPort.WriteData(command, 0, 35);
			}
			catch(Exception e)
			{
				throw new BRITETO.ProvideBase.ExceptionData(e,
					PrinterConfigure.ResourceMine.UnknowError1+ e.Message,
					ExceptionAction.All);
			}
			finally
			{
				// The port is closed only if this method opened it.
				if (! isOpenned)
					this.currentPort.ClosePort();
			}			
		}


        /// <summary>
        /// Same as SetDeviceAnyInfo with the 32-byte field at intOffset instead of 3. It sends
        /// intOffset + 32 bytes, so offset 5 sends 37.
        /// </summary>
        public void SetDeviceAnyInfoTSC(string IDorSN, Command enumCommand, int intOffset)
        {
            byte[] command;
            bool isOpenned = false;
            int start = intOffset;

            try
            {
                isOpenned = this.currentPort.IsOpen;
                if (!isOpenned)
                    this.currentPort.OpenPort();
                command = this.commandHelper.GetCommand(enumCommand);
                for (int i = start; i < start + 32; i++)
                {
                    command[i] = 0;
                }
                int idx = start;
                foreach (byte abyte in System.Text.Encoding.Default.GetBytes(IDorSN))
                {
                    command[idx++] = abyte;
                }
                this.currentPort.WriteData(command, 0, start + 32);
            }
            catch (Exception e)
            {
                throw new BRITETO.ProvideBase.ExceptionData(e,
                    PrinterConfigure.ResourceMine.UnknowError1 + e.Message,
                    ExceptionAction.All);
            }
            finally
            {
                if (!isOpenned)
                    this.currentPort.ClosePort();
            }
        }

		/// <summary>
		/// 打印设备当前信息,senseMode printCommand
		/// </summary>
		public void PrintDeviceInfo(Command printCommand) 
		{
			// Sends the given command with SendSimpleCommand, opening the port only if needed, and
			// reads no reply.
			bool isOpenned = false;
			try
			{
				isOpenned = this.currentPort.IsOpen;
				if (! isOpenned)
					this.currentPort.OpenPort();								
				SendSimpleCommand(printCommand);
			}
			catch(Exception e)
			{
				throw new BRITETO.ProvideBase.ExceptionData(e,
					PrinterConfigure.ResourceMine.UnknowError1+ e.Message,
					ExceptionAction.All);
			}
			finally
			{
				if (! isOpenned)
					this.currentPort.ClosePort();			
			}
		}

		/// <summary>
		/// 打印设备当前信息,senseMode ByteArray
		/// </summary>
		public void PrintDeviceInfo(Command printCommand, byte[] byteBeep)
		{
			// Writes byteBeep after the command, but only for SET_OPEN_CUTTED_SOUNDING. Other
			// commands ignore it.
			bool isOpenned = false;
			try
			{
				isOpenned = this.currentPort.IsOpen;
				if (! isOpenned)
					this.currentPort.OpenPort();								
				SendSimpleCommand(printCommand);
				if(printCommand == Command.SET_OPEN_CUTTED_SOUNDING)
				{
					this.currentPort.WriteData(byteBeep, 0, byteBeep.Length);
				}
			}
			catch(Exception e)
			{
				throw new BRITETO.ProvideBase.ExceptionData(e,
					PrinterConfigure.ResourceMine.UnknowError1+ e.Message,
					ExceptionAction.All);
			}
			finally
			{
				if (! isOpenned)
					this.currentPort.ClosePort();			
			}
		}
		   
		/// <summary>
		/// 获得接口板的信息
		/// </summary>
		public byte GetInterfaceBoardInfo(Command getInterfaceBoard)
		{
			// Returns the single byte the board sends back. Zero bytes read gives
			// PrinterNoRespond, and a count other than 0 or 1 gives UnknowError. Both pass through
			// the catch and come out wrapped with UnknowError1 plus their message.
			bool isOpenned = false;
			try
			{
				isOpenned = this.currentPort.IsOpen;
				if (! isOpenned)
					this.currentPort.OpenPort();
				//write command
				SendSimpleCommand(getInterfaceBoard);
				//read
				byte[] receiveBytes = new byte[1] ;
				int number = this.ReadData(ref receiveBytes, 0, 1);				
				if (number == 0)
					throw new ExceptionData(PrinterConfigure.ResourceMine.PrinterNoRespond, ExceptionAction.Prompt);	
				else if (number == 1)
					return receiveBytes[0];
				else
					throw new ExceptionData(PrinterConfigure.ResourceMine.UnknowError, ExceptionAction.Prompt);			
			}
			catch(Exception e)
			{
				throw new ExceptionData(e, PrinterConfigure.ResourceMine.UnknowError1 + e.Message, ExceptionAction.All);
			}
			finally
			{
				if (! isOpenned)
					this.currentPort.ClosePort();
			}
		}
	}
}
