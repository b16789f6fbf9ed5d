namespace BRITETO.Printer
{
    /// <summary>
    /// 字节数组工具类 (little-endian)
    /// </summary>
    public static class ByteArrayUtility
    {
        /// <summary>
        /// Writes the low 4 bytes of value at offset, low byte first.
        /// </summary>
        public static void Int32ToByteArray(long value, byte[] buffer, int offset)
        {
            for (int i = 0; i < 4; i++)
                buffer[offset + i] = (byte)(value >> (8 * i));
        }

        /// <summary>
        /// Writes value at offset, low byte first.
        /// </summary>
        public static void ShortToByteArray(short value, byte[] buffer, int offset)
        {
            buffer[offset] = (byte)value;
            buffer[offset + 1] = (byte)(value >> 8);
        }
    }
}
