using System;
using System.Text;
using System.Threading;
using BRITETO.EntLib.Ports;

namespace BRITETO.Printer
{
    /// <summary>
    /// 打印机基类: raw port access, test prints, label settings and checksums
    /// </summary>
    public abstract partial class BasePrinter
    {
        // 1F 1B 'L' id value sets a label setting, 1F 1B 'l' id asks for it (one byte back), and
        // 1F 1B 'T' with a 16-bit length stores the label text.
        private const byte LABEL_TEXT_LEFT_MARGIN = 1;
        private const byte LABEL_TEXT_RIGHT_MARGIN = 2;
        private const byte LABEL_LOGO_COUNTER_DISTANCE = 3;
        private const byte LABEL_COUNTER_TEXT_DISTANCE = 4;
        private const byte LABEL_FEED = 5;
        private const byte LABEL_COUNTER_NUMBER_SIZE = 6;
        private const byte LABEL_COUNTER_TEXT_SIZE = 7;

        // Command_Key parameter that holds the packet size of an SD file download.
        private static readonly byte[] PARA_package_size = { 16, 0, 1 };

        private static uint[] crc32Table;

        #region 端口读写
        /// <summary>
        /// 写入数据到端口; a closed port is opened first and left open.
        /// </summary>
        public void WriteData(byte[] data, int length)
        {
            if (!currentPort.IsOpen)
                currentPort.OpenPort();
            currentPort.WriteData(data, 0, length);
        }

        /// <summary>
        /// 读取数据, up to data.Length bytes.
        /// </summary>
        /// <returns>读取的字节数; 0 when the printer does not answer</returns>
        public int ReadData(ref byte[] data)
        {
            if (!currentPort.IsOpen)
                currentPort.OpenPort();
            int read = 0;
            try
            {
                while (read < data.Length && !CancelCommunication)
                    read += currentPort.ReadData(data, read, data.Length - read);
            }
            catch (TimeoutException)
            {
            }
            return read;
        }

        /// <summary>
        /// 合并数组; a null array counts as empty.
        /// </summary>
        public byte[] UnionArray(byte[] first, byte[] second)
        {
            first = first ?? new byte[0];
            second = second ?? new byte[0];
            byte[] union = new byte[first.Length + second.Length];
            Array.Copy(first, union, first.Length);
            Array.Copy(second, 0, union, first.Length, second.Length);
            return union;
        }

        /// <summary>
        /// 直接写入端口
        /// </summary>
        public void DirectIO(byte[] data, int offset, int length)
        {
            currentPort.WriteData(data, offset, length);
        }
        #endregion

        /// <summary>
        /// 比较固件版本: GS I A gives the firmware version; its digits make the number compared,
        /// so "V1.40" is 140.
        /// </summary>
        /// <returns>1 when the printer's version is at least version, 0 when lower, -1 without an answer</returns>
        public int CheckVersionESC(int version)
        {
            byte[] reply = new byte[32];
            WriteData(new byte[] { 0x1D, 0x49, 0x41 }, 3);
            int length = ReadDataUtilEOF(reply, 0, 0x00, reply.Length);
            StringBuilder digits = new StringBuilder();
            for (int i = 0; i < length; i++)
            {
                if (reply[i] >= '0' && reply[i] <= '9')
                    digits.Append((char)reply[i]);
            }
            if (digits.Length == 0)
                return -1;
            return int.Parse(digits.ToString()) >= version ? 1 : 0;
        }

        /// <summary>
        /// 切纸
        /// </summary>
        public void CutPaper()
        {
            byte[] command = new byte[] { 0x1d, 0x56, 0x42, 0x01 };
            WriteData(command, command.Length);
        }

        /// <summary>
        /// 走纸 lines 行
        /// </summary>
        public void FeedLine(int lines)
        {
            byte[] newLine = new byte[2] { 0x0d, 0x0a };
            for (int i = 0; i < lines; i++)
                WriteData(newLine, 2);
        }

        /// <summary>
        /// 文本编码: the code page of the user's language.
        /// </summary>
        public string GetLanguageString()
        {
            switch (Thread.CurrentThread.CurrentUICulture.Name)
            {
                case "zh-CN":
                case "zh-SG":
                    return "GB2312";
                case "zh-TW":
                case "zh-HK":
                    return "BIG5";
                default:
                    return "Windows-1252";
            }
        }

        #region 测试打印
        /// <summary>
        /// ESC/POS条码测试: CODE39, EAN13 and CODE128, each with its text below.
        /// </summary>
        public void btnBarcodeTestCode()
        {
            byte[] setup = { 0x1B, 0x40, 0x1B, 0x61, 0x01, 0x1D, 0x48, 0x02, 0x1D, 0x68, 0x50, 0x1D, 0x77, 0x02 };
            WriteData(setup, setup.Length);
            PrintBarcode(0x45, "CODE39");
            PrintBarcode(0x43, "690123456789");
            PrintBarcode(0x49, "{B128-Test");
        }

        private void PrintBarcode(byte type, string data)
        {
            byte[] text = Encoding.ASCII.GetBytes(data);
            byte[] command = UnionArray(new byte[] { 0x1D, 0x6B, type, (byte)text.Length }, text);
            command = UnionArray(command, new byte[] { 0x0d, 0x0a });
            WriteData(command, command.Length);
        }

        /// <summary>
        /// TSPL条码测试
        /// </summary>
        public void btnBarcodeTestTSCCode()
        {
            string label = "SIZE 60 mm,40 mm\r\nGAP 2 mm,0 mm\r\nCLS\r\n"
                + "BARCODE 40,40,\"128\",80,1,0,2,2,\"BARCODE128\"\r\n"
                + "BARCODE 40,180,\"39\",80,1,0,2,4,\"CODE39\"\r\n"
                + "PRINT 1\r\n";
            byte[] command = Encoding.ASCII.GetBytes(label);
            WriteData(command, command.Length);
        }

        /// <summary>
        /// 黑块打印测试: a solid black raster block (GS v 0) across the print width.
        /// </summary>
        public void btnBlockPrintCode()
        {
            int widthBytes = GlobalConst.Use58mm.Contains("," + modelName + ",") ? 48 : 72;
            int height = 200;
            byte[] command = new byte[8 + widthBytes * height];
            command[0] = 0x1D;
            command[1] = 0x76;
            command[2] = 0x30;
            command[3] = 0x00;
            ByteArrayUtility.ShortToByteArray((short)widthBytes, command, 4);
            ByteArrayUtility.ShortToByteArray((short)height, command, 6);
            for (int i = 8; i < command.Length; i++)
                command[i] = 0xFF;
            WriteData(command, command.Length);
            FeedLine(3);
        }
        #endregion

        #region 标签设置
        private void SetLabelValue(byte id, int value)
        {
            WriteData(new byte[] { 0x1F, 0x1B, 0x4C, id, (byte)value }, 5);
        }

        private int GetLabelValue(byte id)
        {
            WriteData(new byte[] { 0x1F, 0x1B, 0x6C, id }, 4);
            byte[] reply = new byte[1];
            return ReadData(ref reply) == 1 ? reply[0] : -1;
        }

        public void SetLabelTextLeftMargin(int value) { SetLabelValue(LABEL_TEXT_LEFT_MARGIN, value); }
        public void SetLabelTextRightMargin(int value) { SetLabelValue(LABEL_TEXT_RIGHT_MARGIN, value); }
        public void SetLabelLogoAndCounterDistance(int value) { SetLabelValue(LABEL_LOGO_COUNTER_DISTANCE, value); }
        public void SetLabelCounterAndTextDistance(int value) { SetLabelValue(LABEL_COUNTER_TEXT_DISTANCE, value); }
        public void SetLabelFeed(int value) { SetLabelValue(LABEL_FEED, value); }
        /// <summary>value = wide * 16 + high</summary>
        public void SetLabelCounterNumberSize(int value) { SetLabelValue(LABEL_COUNTER_NUMBER_SIZE, value); }
        /// <summary>value = wide * 16 + high</summary>
        public void SetLabelCounterTextSize(int value) { SetLabelValue(LABEL_COUNTER_TEXT_SIZE, value); }

        /// <returns>the value, or -1 when the printer gives none</returns>
        public int GetLabelTextLeftMargin() { return GetLabelValue(LABEL_TEXT_LEFT_MARGIN); }
        public int GetLabelTextRightMargin() { return GetLabelValue(LABEL_TEXT_RIGHT_MARGIN); }
        public int GetLabelLogoAndCounterDistance() { return GetLabelValue(LABEL_LOGO_COUNTER_DISTANCE); }
        public int GetLabelCounterAndTextDistance() { return GetLabelValue(LABEL_COUNTER_TEXT_DISTANCE); }
        public int GetLabelFeed() { return GetLabelValue(LABEL_FEED); }
        public int GetLabelCounterNumberSize() { return GetLabelValue(LABEL_COUNTER_NUMBER_SIZE); }
        public int GetLabelCounterTextSize() { return GetLabelValue(LABEL_COUNTER_TEXT_SIZE); }

        /// <summary>
        /// 下载标签文字
        /// </summary>
        public void DownLoadLabelText(string text)
        {
            byte[] data = Encoding.GetEncoding(GetLanguageString()).GetBytes(text);
            byte[] head = new byte[] { 0x1F, 0x1B, 0x54, 0x00, 0x00 };
            ByteArrayUtility.ShortToByteArray((short)data.Length, head, 3);
            byte[] command = UnionArray(head, data);
            WriteData(command, command.Length);
        }
        #endregion

        /// <summary>
        /// The packet size of an SD file download, as the printer reports it (two bytes, low
        /// byte first).
        /// </summary>
        private int rujfmv()
        {
            byte[] size = new Command_Key(this).Query(2, PARA_package_size);
            return size[0] + size[1] * 256;
        }

        /// <summary>
        /// CRC32 (IEEE 802.3) of data[offset .. offset + length).
        /// </summary>
        private static uint his083nhuws(byte[] data, int offset, uint length)
        {
            if (crc32Table == null)
            {
                uint[] table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++)
                        c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                    table[n] = c;
                }
                crc32Table = table;
            }
            uint crc = 0xFFFFFFFF;
            for (int i = offset; i < offset + length; i++)
                crc = crc32Table[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFF;
        }
    }
}
