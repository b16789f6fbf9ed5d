using System;
using System.Net;

namespace BRITETO.EntLib.Ports
{
  /// <summary>
  /// TCP/IP端口参数设置类
  /// </summary>
  public class TCPIPSettings : IPortSettings
  {
    private IPAddress _ip = null;
    private int _port = 0;

    /// <summary>
    /// IP accepts null, but GenConfigureString then throws.
    /// </summary>
    public IPAddress IP
    {
      get { return _ip; }
      set { _ip = value; }
    }

    public int Port
    {
      get { return _port; }
      set { _port = value; }
    }
    #region 属性

    /// <summary>
    /// Default port for this port type.
    /// </summary>
    protected int DefaultPort
    {
      get
      {
        // 9100 is the port commonly used for raw printing over TCP.
        return 9100;
      }
    }

    /// <summary>
    /// Default ip address for this port type.
    /// </summary>
    protected IPAddress DefaultIP
    {
      get
      {
        return TCPIPSettings.GetLocalNetwokIPAddress();
      }
    }

    #endregion

    /// <summary>
    /// Return the IP Address by local network
    /// </summary>
    /// <returns></returns>
    public static IPAddress GetLocalNetwokIPAddress()
    {
      // This returns a fixed address and queries nothing from the machine.
      return new IPAddress(new byte[] { 192, 168, 0, 37 });
    }

    #region 构造函数

    /// <summary>
    /// Initialize a new <see cref="TCPIPSettings"/> and set default port settings.
    /// </summary>
    public TCPIPSettings()
    {
      // Without arguments the settings are the fixed address and port 9100.
      this.SetPortProperties(this.DefaultIP, this.DefaultPort);
    }

    /// <summary>
    /// Initialize a new <see cref="TCPIPSettings"/>
    /// </summary>
    /// <param name="IP">IP address</param>
    public TCPIPSettings(string IP)
    {
      // IPAddress.Parse throws on text that is not an address.
      this.SetPortProperties(IPAddress.Parse(IP), this.DefaultPort);
    }

    /// <summary>
    /// Initialize a new <see cref="TCPIPSettings"/>
    /// </summary>
    /// <param name="IP">IP address</param>
    /// <param name="port">Port of the printer</param>
    public TCPIPSettings(string IP, int port)
    {
      this.SetPortProperties(IPAddress.Parse(IP), port);
    }

    #endregion

    #region 公共方法

    /// <summary>
    /// Load port properties from the specified <see cref="IPAddress"/> and port.
    /// </summary>
    /// <param name="IP">IP address</param>
    /// <param name="port">Port of the printer</param>
    public void SetPortProperties(IPAddress IP, int port)
    {
      _ip = IP;
      _port = port;
    }

    /// <summary>
    /// Sets port parameter.
    /// </summary>
    /// <param name="args">array of user arguments
    ///   args[0] = IP Address; args[1] = Port
    /// </param>
    public void SetPortProperties(params string[] args)
    {
      // args needs at least two elements.
      this.IP = IPAddress.Parse(args[0]);
      this.Port = Convert.ToInt32(args[1]);
    }

    /// <summary>
    /// Generate the specified format configure string
    /// </summary>
    /// <returns></returns>
    public string GenConfigureString()
    {
      return string.Join(",", new string[] { this._ip.ToString(), this._port.ToString().Trim() });
    }

    /// <summary>
    /// Set port properties by the specified configure string
    /// </summary>
    /// <param name="configure">Configuration string that is returned from <see cref="GenConfigureString"/> method</param>
    public void SetByConfigureString(string configure)
    {
      string[] configs = configure.Split(new string[] { "," }, StringSplitOptions.None);

      // Both fields change only when there are at least two parts. A string without a comma leaves
      // both unchanged, and any parts after the second are ignored.
      if (configs.Length > 1)
        this._ip = IPAddress.Parse(configs[0]);

      if (configs.Length > 1)
        this._port = Convert.ToInt32(configs[1]);
    }
    #endregion
  }

  /// <summary>
  /// Represents a TCP/IP port
  /// </summary>
  public class TCPIPPortObject : BasePort, IPort
  {
    public TCPIPPortObject(TCPIPSettings portSettings)
      : base(new IOPort(string.Format("NET,{0}", portSettings.GenConfigureString())), portSettings)
    {
    }

    /// <summary>
    /// This closes the port at collection only if it is still open.
    /// </summary>
    ~TCPIPPortObject()
    {
      if (this.IsOpen)
      {
        port.ClosePort();
      }
    }

    #region IPort 成员

    public string PortType
    {
      get { return "TCPIP"; }
    }

    public bool SupportBidi
    {
      get { return true; }
    }

    #endregion
  }
}
