using System;

namespace BRITETO.Printer
{
    /// <summary>
    /// 键值参数指令 of the KeyCMD models. A key is three numbers (group, page, item, e.g. 16 0 2
    /// for the USB interface). Setting n values sends 1F 4B 57 key n values; reading sends
    /// 1F 4B 52 key n and the printer answers the n values.
    /// </summary>
    public class Command_Key
    {
        public static readonly byte[] PARA_usb_interface_select = { 16, 0, 2 };
        public static readonly byte[] PARA_saving_top = { 17, 0, 1 };
        public static readonly byte[] PARA_saving_buttom = { 17, 0, 2 };
        public static readonly byte[] PARA_saving_line = { 17, 0, 3 };
        public static readonly byte[] PARA_saving_feed = { 17, 0, 4 };
        public static readonly byte[] PARA_saving_barcode = { 17, 0, 5 };

        private readonly BasePrinter printer;

        public Command_Key(BasePrinter printer)
        {
            this.printer = printer;
        }

        private static byte[] Frame(byte op, byte[] key, int n)
        {
            return new byte[] { 0x1F, 0x4B, op, key[0], key[1], key[2], (byte)n };
        }

        public void SetVal(int n, byte[] key, byte value)
        {
            SetVal(n, key, new byte[] { value });
        }

        public void SetVal(int n, byte[] key, byte[] value)
        {
            byte[] command = new byte[7 + n];
            Array.Copy(Frame(0x57, key, n), command, 7);
            Array.Copy(value, 0, command, 7, n);
            printer.WriteData(command, command.Length);
        }

        /// <summary>
        /// Reads the first value of the key into value.
        /// </summary>
        public void GetVal(int n, byte[] key, ref byte value)
        {
            value = Query(n, key)[0];
        }

        /// <summary>
        /// Asks for n values of key; TimeoutException when fewer come back.
        /// </summary>
        internal byte[] Query(int n, byte[] key)
        {
            byte[] command = Frame(0x52, key, n);
            printer.WriteData(command, command.Length);
            byte[] reply = new byte[n];
            if (printer.ReadData(ref reply) < n)
                throw new TimeoutException();
            return reply;
        }
    }
}
