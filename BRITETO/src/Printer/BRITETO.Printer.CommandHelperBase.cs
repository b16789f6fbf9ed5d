using System;
using System.Collections.Generic;

namespace BRITETO.Printer
{
    /// <summary>
    /// 指令辅助类
    /// <para>The bytes of every Command. Standard ESC/POS requests keep their standard bytes; the
    /// printer's own settings commands are 1F 1B followed by the Command's value, and those that
    /// carry data are as long as the data block BasePrinter writes into them.</para>
    /// </summary>
    public class CommandHelperBase
    {
        private const byte US = 0x1F;
        private const byte ESC = 0x1B;

        private static readonly Dictionary<Command, byte[]> commands = new Dictionary<Command, byte[]>
        {
            // DC2 F, the font download handshake of BasePrinter.DownloadFonts
            { Command.FONT_PREPARE_DOWNLOAD, new byte[] { 0x12, 0x46 } },
            // GS ( L: NV graphics key code list, delete all, delete one (key codes at 7 and 8),
            // remaining and total capacity
            { Command.IMAGE_QUERY_IMAGES, new byte[] { 0x1D, 0x28, 0x4C, 0x04, 0x00, 0x30, 0x40, 0x4B, 0x43 } },
            { Command.IMAGE_DELETE_ALL, new byte[] { 0x1D, 0x28, 0x4C, 0x05, 0x00, 0x30, 0x41, 0x43, 0x4C, 0x52 } },
            { Command.IMAGE_DELETE_ONE, new byte[] { 0x1D, 0x28, 0x4C, 0x04, 0x00, 0x30, 0x42, 0x00, 0x00 } },
            { Command.IMAGE_QUERY_SPACE, new byte[] { 0x1D, 0x28, 0x4C, 0x02, 0x00, 0x30, 0x33 } },
            { Command.IMAGE_QUERY_TOTAL_SPACE, new byte[] { 0x1D, 0x28, 0x4C, 0x02, 0x00, 0x30, 0x30 } },
            // DLE EOT n: real-time printer, offline, error and paper sensor status
            { Command.PRINTER_STATUS, new byte[] { 0x10, 0x04, 0x01 } },
            { Command.PRINTER_OFFLINE_STATUS, new byte[] { 0x10, 0x04, 0x02 } },
            { Command.PRINTER_ERROR_STATUS, new byte[] { 0x10, 0x04, 0x03 } },
            { Command.GET_PRINTER_PAPER_STATUS, new byte[] { 0x10, 0x04, 0x04 } },
            // GS I n: maker, model name and serial number
            { Command.GET_FACTORY_INFO, new byte[] { 0x1D, 0x49, 0x42 } },
            { Command.GET_PRINTER_NAME, new byte[] { 0x1D, 0x49, 0x43 } },
            { Command.GET_SN, new byte[] { 0x1D, 0x49, 0x44 } },
            // ESC a 0 and ESC GS a 0: left alignment
            { Command.ALGINMENT_ESC, new byte[] { 0x1B, 0x61, 0x00 } },
            { Command.ALGINMENT_STAR, new byte[] { 0x1B, 0x1D, 0x61, 0x00 } },
        };

        // The data block that follows the 3-byte header: ID, SN, factory info, name and hardware
        // settings with their checksum (SetIDSNPNFI), one 32-byte field (SetDeviceAnyInfo),
        // a 16-bit value (SetDeviceADF) or a one-byte value (SetPPTIIAInfo).
        private static int DataLength(Command cmd)
        {
            switch (cmd)
            {
                case Command.SET_ID_SN:
                    return 256;
                case Command.SET_ID:
                case Command.SET_SN:
                case Command.SET_FACTORY_INFO:
                case Command.SET_PRINTER_NAME:
                case Command.SET_MAC:
                case Command.SET_ID_TSC:
                case Command.SET_SN_TSC:
                case Command.SET_FACTORY_INFO_TSC:
                case Command.SET_PRINTER_NAME_TSC:
                    return 32;
                case Command.SET_ADF:
                    return 2;
                case Command.SET_PPTIIA_BAUDRATE:
                case Command.SET_PPTIIA_PIN_DENSITY:
                    return 1;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// 获取指令
        /// </summary>
        public byte[] GetCommand(Command cmd)
        {
            byte[] buffer = new byte[QueryCommandLength(cmd)];
            PrepareCommand(cmd, buffer, 0);
            return buffer;
        }

        /// <summary>
        /// 查询指令长度
        /// </summary>
        public int QueryCommandLength(Command cmd)
        {
            byte[] bytes;
            if (commands.TryGetValue(cmd, out bytes))
                return bytes.Length;
            return 3 + DataLength(cmd);
        }

        /// <summary>
        /// 将指令写入缓冲区
        /// </summary>
        /// <returns>写入字节数</returns>
        public int PrepareCommand(Command cmd, byte[] buffer, int offset)
        {
            byte[] bytes;
            if (commands.TryGetValue(cmd, out bytes))
            {
                Array.Copy(bytes, 0, buffer, offset, bytes.Length);
                return bytes.Length;
            }
            int length = QueryCommandLength(cmd);
            Array.Clear(buffer, offset, length);
            buffer[offset] = US;
            buffer[offset + 1] = ESC;
            buffer[offset + 2] = (byte)cmd;
            return length;
        }
    }
}
