namespace BRITETO.EntLib.Ports
{
    /// <summary>
    /// 波特率
    /// </summary>
    public enum SerialPortBaudRates
    {
        /// <summary>
        /// Each value equals its bits-per-second rate, so casting to int gives the rate itself,
        /// e.g. 9600.
        /// </summary>
        BaudRate_4800 = 4800,
        BaudRate_9600 = 9600,
        BaudRate_14400 = 14400,
        BaudRate_19200 = 19200,
        BaudRate_38400 = 38400,
        BaudRate_57600 = 57600,
        BaudRate_115200 = 115200,
        BaudRate_921600 = 921600
    }
    /// <summary>
    /// 数据位
    /// </summary>
    public enum SerialPortDatabits
    {
        /// <summary>
        /// Values equal the bit count, so (int)EightBits is 8.
        /// </summary>
        FiveBits = 5,
        SixBits = 6,
        SeventBits = 7,
        EightBits = 8
    }
}
