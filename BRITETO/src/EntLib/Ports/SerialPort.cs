/*
 * Defines the allowed baud rates and data bit widths for a serial port, and a settings class that
 * turns a port name, baud rate and data bits into a comma-separated string and back.
 * SerialPortObject builds its IOPort from that string with "COM," in front. GenConfigureString and
 * SetPortProperties share the field order (name, rate, bits), so changing one means changing the
 * other.
 */
using System;

namespace BRITETO.EntLib.Ports
{
    /// <summary>
    /// 波特率
    /// </summary>
    public enum SerialPortBaudRates
    {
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
        FiveBits = 5,
        SixBits = 6,
        SeventBits = 7,
        EightBits = 8
    }
}

namespace BRITETO.EntLib.Ports
{
  /// <summary>
  /// 串口参数设置类
  /// </summary>
  public class SerialPortSettings : IPortSettings
  {
    public string PortName { get; set; }
    public SerialPortBaudRates BaudRate { get; set; }
    public SerialPortDatabits DataBits { get; set; }

    public SerialPortSettings()
      : this("COM1", SerialPortBaudRates.BaudRate_9600, SerialPortDatabits.EightBits)
    {
    }

    public SerialPortSettings(string portName, SerialPortBaudRates baudRate, SerialPortDatabits dataBits)
    {
      PortName = portName;
      BaudRate = baudRate;
      DataBits = dataBits;
    }

    /// <summary>
    /// args[0] = port name; args[1] = baud rate; args[2] = data bits
    /// </summary>
    public void SetPortProperties(params string[] args)
    {
      PortName = args[0];
      // Only the name is required, and later fields left out keep their current values. The values
      // are cast without any check, so 2400 becomes an unnamed SerialPortBaudRates value. A field
      // that is not a number makes Convert.ToInt32 throw a FormatException.
      if (args.Length > 1) BaudRate = (SerialPortBaudRates)Convert.ToInt32(args[1]);
      if (args.Length > 2) DataBits = (SerialPortDatabits)Convert.ToInt32(args[2]);
    }

    public string GenConfigureString()
    {
      return string.Join(",", new string[] { PortName, ((int)BaudRate).ToString(), ((int)DataBits).ToString() });
    }

    public void SetByConfigureString(string configure)
    {
      SetPortProperties(configure.Split(','));
    }
  }

  /// <summary>
  /// Represents a serial port
  /// </summary>
  public class SerialPortObject : BasePort, IPort
  {
    /// <summary>
    /// With the default settings, GenConfigureString gives "COM1,9600,8", so the base receives
    /// "COM,COM1,9600,8".
    /// </summary>
    public SerialPortObject(SerialPortSettings portSettings)
      : base(new IOPort(string.Format("COM,{0}", portSettings.GenConfigureString())), portSettings)
    {
    }

    public string PortType
    {
      get { return "COM"; }
    }

    public bool SupportBidi
    {
      get { return true; }
    }
  }
}
