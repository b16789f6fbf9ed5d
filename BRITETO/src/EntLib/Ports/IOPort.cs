using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using System.Threading;

namespace BRITETO.EntLib.Ports
{
  /// <summary>
  /// 端口读写
  /// <para>Raw I/O on one port, chosen by a configure string "TYPE,settings": NET,ip,port (TCP
  /// socket), COM,name,baudrate,databits (serial port), USB,device or LPT,device (the device path
  /// opened as a stream). A reader thread keeps what arrives until ReadData takes it, or hands it
  /// to Received while that is set.</para>
  /// </summary>
  public class IOPort
  {
    private readonly string portType;
    private readonly string[] settings;
    private TcpClient client;
    private SerialPort serialPort;
    private Stream stream;
    private Thread readerThread;
    private readonly MemoryStream received = new MemoryStream();
    private readonly object syncReceived = new object();

    // The port last opened on each device path. A reader that was blocked on the device when its
    // port closed wakes with the next data there, which belongs to that port.
    private static readonly Dictionary<string, IOPort> deviceOwners = new Dictionary<string, IOPort>();

    public IOPort(string configure)
    {
      string[] parts = configure.Split(',');
      portType = parts[0].Trim().ToUpper();
      settings = new string[parts.Length - 1];
      Array.Copy(parts, 1, settings, 0, settings.Length);
      ReadTimeout = 1000;
      WriteTimeout = 3000;
      ReadBufferSize = 4096;
      WriteBufferSize = 4096;
    }

    public int ReadTimeout { get; set; }
    public int WriteTimeout { get; set; }
    public int ReadBufferSize { get; set; }
    public int WriteBufferSize { get; set; }

    /// <summary>
    /// Takes the bytes that arrive while it is set, instead of keeping them for ReadData.
    /// </summary>
    public Action<byte[]> Received { get; set; }

    /// <summary>
    /// Raised when the reader thread fails on an open port.
    /// </summary>
    public event EventHandler Error;

    public bool IsOpen
    {
      get { return stream != null; }
    }

    public void OpenPort()
    {
      if (IsOpen)
        return;
      switch (portType)
      {
        case "NET":
          client = new TcpClient();
          client.SendBufferSize = WriteBufferSize;
          client.ReceiveBufferSize = ReadBufferSize;
          client.SendTimeout = WriteTimeout;
          client.Connect(settings[0], Convert.ToInt32(settings[1]));
          stream = client.GetStream();
          break;
        case "COM":
          serialPort = new SerialPort(settings[0]);
          if (settings.Length > 1) serialPort.BaudRate = Convert.ToInt32(settings[1]);
          if (settings.Length > 2) serialPort.DataBits = Convert.ToInt32(settings[2]);
          serialPort.ReadBufferSize = ReadBufferSize;
          serialPort.WriteBufferSize = WriteBufferSize;
          serialPort.WriteTimeout = WriteTimeout;
          try
          {
            serialPort.Open();
            stream = serialPort.BaseStream;
          }
          catch (IOException)
          {
            // A pseudo terminal (such as socat's) has no modem lines, which Mono's SerialPort
            // sets on open; the device is then used as a plain stream.
            serialPort = null;
            stream = new FileStream(settings[0], FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
          }
          break;
        case "USB":
        case "LPT":
          stream = new FileStream(settings[0], FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
          break;
        default:
          throw new NotSupportedException(portType);
      }
      if (stream is FileStream)
        lock (deviceOwners)
          deviceOwners[settings[0]] = this;
      lock (syncReceived)
        received.SetLength(0);
      readerThread = new Thread(ReadLoop);
      readerThread.IsBackground = true;
      readerThread.Start(stream);
    }

    public void ClosePort()
    {
      Stream s = stream;
      stream = null;
      if (s == null)
        return;
      try { s.Close(); } catch (IOException) { }
      if (serialPort != null) serialPort.Close();
      if (client != null) client.Close();
      serialPort = null;
      client = null;
      lock (syncReceived)
        Monitor.PulseAll(syncReceived);
    }

    public void Write(byte[] buffer, int offset, int count)
    {
      if (!IsOpen)
        throw new InvalidOperationException("Port is not open.");
      stream.Write(buffer, offset, count);
      stream.Flush();
    }

    /// <summary>
    /// Takes up to count received bytes. With wait it waits up to ReadTimeout for the first one
    /// and throws TimeoutException if none comes; without, it returns 0 when nothing is there.
    /// </summary>
    public int Read(byte[] buffer, int offset, int count, bool wait)
    {
      lock (syncReceived)
      {
        DateTime end = DateTime.Now.AddMilliseconds(ReadTimeout);
        while (wait && received.Length == 0 && IsOpen)
        {
          int left = (int)(end - DateTime.Now).TotalMilliseconds;
          if (left <= 0)
            break;
          Monitor.Wait(syncReceived, left);
        }
        if (received.Length == 0)
        {
          if (wait)
            throw new TimeoutException();
          return 0;
        }
        byte[] all = received.ToArray();
        int n = Math.Min(count, all.Length);
        Array.Copy(all, 0, buffer, offset, n);
        received.SetLength(0);
        received.Write(all, n, all.Length - n);
        return n;
      }
    }

    private void ReadLoop(object state)
    {
      Stream s = (Stream)state;
      byte[] chunk = new byte[4096];
      try
      {
        int n;
        while ((n = s.Read(chunk, 0, chunk.Length)) > 0)
        {
          byte[] data = new byte[n];
          Array.Copy(chunk, data, n);
          if (stream != s)
          {
            IOPort owner;
            lock (deviceOwners)
              deviceOwners.TryGetValue(settings[0], out owner);
            if (owner != null && owner.IsOpen)
              owner.Keep(data);
            return;
          }
          Keep(data);
        }
      }
      catch (Exception)
      {
        if (stream == s && Error != null)
          Error(this, EventArgs.Empty);
      }
    }

    private void Keep(byte[] data)
    {
      Action<byte[]> handler = Received;
      if (handler != null)
      {
        handler(data);
        return;
      }
      lock (syncReceived)
      {
        received.Write(data, 0, data.Length);
        Monitor.PulseAll(syncReceived);
      }
    }
  }
}
