/*
 * Describes a parallel port by its device path, with /dev/lp0 as the default and the path itself
 * as the configure string; ParallelPortObject prefixes that string with LPT for IOPort, which
 * opens the path as a file stream, and reports no two-way support.
 */
namespace BRITETO.EntLib.Ports
{
  /// <summary>
  /// 并口参数设置类
  /// </summary>
  public class ParallelPortSettings : IPortSettings
  {
    public string DevicePath { get; set; }

    public ParallelPortSettings()
      : this("/dev/lp0")
    {
    }

    public ParallelPortSettings(string devicePath)
    {
      DevicePath = devicePath;
    }

    /// <summary>
    /// args[0] = device path
    /// </summary>
    public void SetPortProperties(params string[] args)
    {
      DevicePath = args[0];
    }

    public string GenConfigureString()
    {
      return DevicePath;
    }

    public void SetByConfigureString(string configure)
    {
      // The whole string is the path; it is not split at commas.
      SetPortProperties(configure);
    }
  }

  /// <summary>
  /// Represents a parallel (LPT) port
  /// </summary>
  public class ParallelPortObject : BasePort, IPort
  {
    public ParallelPortObject(ParallelPortSettings portSettings)
      : base(new IOPort(string.Format("LPT,{0}", portSettings.GenConfigureString())), portSettings)
    {
    }

    public string PortType
    {
      get { return "LPT"; }
    }

    public bool SupportBidi
    {
      get { return false; }
    }
  }
}
