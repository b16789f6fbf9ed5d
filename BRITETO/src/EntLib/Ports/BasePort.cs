/*
 * Wraps one IOPort to give the port members every port object shares: settings, open state,
 * timeouts and buffer sizes pass straight through, writes are retried, and reads take from
 * IOPort's received bytes. Errors from opening, from a failed write and from IOPort's reader
 * thread all reach the one Error event. Received bytes go either to ReadData or, while
 * ReceiveDataAsync is on, to DataReceived, which is raised on IOPort's reader thread.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace BRITETO.EntLib.Ports
{
  /// <summary>
  /// 端口基类
  /// <para>The IPort members every port object shares, over one IOPort. Each port object adds
  /// PortType and SupportBidi.</para>
  /// </summary>
  public class BasePort
  {
    protected IOPort port;
    private readonly IPortSettings portSettings;
    private bool receiveDataAsync;

    public BasePort(IOPort port, IPortSettings settings)
    {
      this.port = port;
      this.portSettings = settings;
      // Forwards reader-thread failures as this object's Error, so one subscription covers every
      // error source.
      this.port.Error += delegate(object sender, EventArgs e) { OnError(); };
    }

    #region IPort 成员

    public IPortSettings PortSettings
    {
      get { return portSettings; }
    }

    public bool IsOpen
    {
      get { return port.IsOpen; }
    }

    public int ReadTimeout
    {
      get { return port.ReadTimeout; }
      set { port.ReadTimeout = value; }
    }

    public int WriteTimeout
    {
      get { return port.WriteTimeout; }
      set { port.WriteTimeout = value; }
    }

    /// <summary>
    /// While on, received bytes go to DataReceived instead of ReadData.
    /// </summary>
    public bool ReceiveDataAsync
    {
      get { return receiveDataAsync; }
      set
      {
        receiveDataAsync = value;
        if (value)
          port.Received = OnDataReceived;
        else
          port.Received = null;
      }
    }

    public int WriteBufferSize
    {
      get { return port.WriteBufferSize; }
      set { port.WriteBufferSize = value; }
    }

    public int ReadBufferSize
    {
      get { return port.ReadBufferSize; }
      set { port.ReadBufferSize = value; }
    }

    public event DataReceivedEventHandler DataReceived;

    public event EventHandler Error;

    public void OpenPort()
    {
      try
      {
        port.OpenPort();
      }
      catch (Exception)
      {
        // Error is raised before rethrowing, so listeners hear of the failure and the caller still
        // gets the exception.
        OnError();
        throw;
      }
    }

    public void ClosePort()
    {
      port.ClosePort();
    }

    public void WriteData(IntPtr buffer, int offset, int count, ref int written)
    {
      byte[] data = new byte[count];
      // Copies count bytes from the unmanaged address buffer plus offset; written is set only if
      // the write did not throw.
      Marshal.Copy(new IntPtr(buffer.ToInt64() + offset), data, 0, count);
      WriteData(data, 0, count);
      written = count;
    }

    public void WriteData(byte[] buffer, int offset, int count)
    {
      WriteData(buffer, offset, count, 2, 100);
    }

    public void WriteData(byte[] buffer, int offset, int count, int Retry, int Sleep)
    {
      for (int i = 0; ; i++)
      {
        try
        {
          port.Write(buffer, offset, count);
          return;
        }
        catch (Exception ex)
        {
          // IOException and TimeoutException are retried: with Retry 2 and Sleep 100 that makes
          // three tries with 100 ms between them, after which Error is raised and the last
          // exception rethrown. Any other exception, such as writing to a closed port, fails at
          // once.
          if (!(ex is IOException || ex is TimeoutException) || i >= Retry)
          {
            OnError();
            throw;
          }
        }
        System.Threading.Thread.Sleep(Sleep);
      }
    }

    public int ReadData(byte[] buffer, int offset, int count)
    {
      return port.Read(buffer, offset, count, true);
    }

    /// <summary>
    /// With retryRead it waits up to ReadTimeout (TimeoutException when nothing comes); without,
    /// it takes only what has already arrived.
    /// </summary>
    public int ReadData(byte[] buffer, int offset, int count, bool retryRead)
    {
      return port.Read(buffer, offset, count, retryRead);
    }

    #endregion

    private void OnDataReceived(byte[] data)
    {
      if (DataReceived != null)
        DataReceived(new DataReceivedEventArgs(data));
    }

    private void OnError()
    {
      if (Error != null)
        Error(this, EventArgs.Empty);
    }
  }

  /// <summary>
  /// 数据接收事件参数
  /// </summary>
  public class DataReceivedEventArgs : EventArgs
  {
    private readonly byte[] bytesReceived;

    public DataReceivedEventArgs(byte[] bytesReceived)
    {
      this.bytesReceived = bytesReceived;
    }

    public byte[] BytesReceived
    {
      get { return bytesReceived; }
    }
  }
}
