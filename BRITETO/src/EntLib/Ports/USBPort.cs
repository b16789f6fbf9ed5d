using System;

namespace BRITETO.EntLib.Ports
{
  /// <summary>
  /// USB端口参数设置类
  /// <para>The printer's device path; IsUsbLPT marks a USB-to-parallel cable, which only writes.</para>
  /// </summary>
  public class USBSettings : IPortSettings
  {
    public string DevicePath { get; set; }
    public bool IsUsbLPT { get; set; }

    public USBSettings()
      : this("/dev/usb/lp0", false)
    {
    }

    public USBSettings(string devicePath, bool isUsbLPT)
    {
      DevicePath = devicePath;
      IsUsbLPT = isUsbLPT;
    }

    /// <summary>
    /// args[0] = device path; args[1] = is USB-LPT
    /// </summary>
    public void SetPortProperties(params string[] args)
    {
      DevicePath = args[0];
      IsUsbLPT = args.Length > 1 && Convert.ToBoolean(args[1]);
    }

    public string GenConfigureString()
    {
      return string.Join(",", new string[] { DevicePath, IsUsbLPT.ToString() });
    }

    public void SetByConfigureString(string configure)
    {
      SetPortProperties(configure.Split(','));
    }
  }

  /// <summary>
  /// Represents a USB port
  /// </summary>
  public class USBObject : BasePort, IPort
  {
    private readonly bool isUsbLPT;

    public USBObject(USBSettings portSettings)
      : base(new IOPort(string.Format("USB,{0}", portSettings.DevicePath)), portSettings)
    {
      isUsbLPT = portSettings.IsUsbLPT;
    }

    public bool IsUsbLPT
    {
      get { return isUsbLPT; }
    }

    public string PortType
    {
      get { return "USB"; }
    }

    public bool SupportBidi
    {
      get { return !isUsbLPT; }
    }
  }
}
