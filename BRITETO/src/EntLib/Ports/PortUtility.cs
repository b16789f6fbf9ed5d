/*
 * Picks the port object class that matches the runtime type of a settings object.
 */
using System;

namespace BRITETO.EntLib.Ports
{
  /// <summary>
  /// 端口工具类
  /// </summary>
  public static class PortUtility
  {
    /// <summary>
    /// 根据端口设定创建端口对象
    /// </summary>
    public static IPort CreatePortObjectFromPortSettins(IPortSettings settings)
    {
      if (settings is TCPIPSettings)
        return new TCPIPPortObject((TCPIPSettings)settings);
      if (settings is SerialPortSettings)
        return new SerialPortObject((SerialPortSettings)settings);
      if (settings is USBSettings)
        return new USBObject((USBSettings)settings);
      if (settings is ParallelPortSettings)
        return new ParallelPortObject((ParallelPortSettings)settings);
      // A null settings object matches no case and is reported by the text "null"; an unknown type
      // is reported by its class name.
      throw new NotSupportedException(settings == null ? "null" : settings.GetType().Name);
    }
  }
}
