using System;
namespace BRITETO.EntLib.Ports {
  /// <summary>
  /// 端口设备接口
  /// </summary>
  public interface IPort {
    #region Properties
    /// <summary>
    /// Settings the port was set up with; IPortSettings can turn them into a configure string and
    /// read one back.
    /// </summary>
    IPortSettings PortSettings { get; }

    /// <summary>
    /// 获取是否已经打开
    /// </summary>
    bool IsOpen { get; }

    /// <summary>
    /// 读写超时时间 (以毫秒为单位)
    /// </summary>
    int ReadTimeout { get; set; }

    /// <summary>
    /// Write timeout in milliseconds, the counterpart of ReadTimeout.
    /// </summary>
    int WriteTimeout { get; set; }

    /// <summary>
    /// 获取一个值是否是双向通讯端口
    /// </summary>
    bool SupportBidi { get; }

    /// <summary>
    /// 获取或设置通讯端口在打开的情况下是否可以异步接收数据
    /// </summary>
    bool ReceiveDataAsync { get; set; }

    /// <summary>
    /// 设置或获取端口写入通讯端的数据缓存大小,在OpenPort之前有效
    /// </summary>
    int WriteBufferSize {
      // A new value only takes effect when set before OpenPort; changing it on an open port has no
      // effect on that session.
      get; set;
    }

    /// <summary>
    /// 设置或获取端口读取通讯端的数据缓存大小
    /// </summary>
    int ReadBufferSize {
      // Unlike WriteBufferSize, no point is stated after which a change stops taking effect.
      get; set;
    }
    /// <summary>
    /// 获取端口类型: 文件路径COM,网口:Eth,共享路径:Shared,打印机:LPT打印机路径,:VCom虚拟COM打印机路径,:USB,:NETBIOS
    /// </summary>
    string PortType { get; }

    #endregion Properties


    #region Events
    /// <summary>
    /// 接收到数据
    /// </summary>
    event DataReceivedEventHandler DataReceived;

    /// <summary>
    /// 通讯时产生的异常
    /// <para>Port error</para>
    /// </summary>
    event EventHandler Error;

    #endregion Events


    #region Action Method
    /// <summary>
    /// 打开通讯端口
    /// </summary>
    void OpenPort();

    /// <summary>
    /// 关闭
    /// </summary>
    void ClosePort();

    /// <summary>
    /// 写入数据到端口
    /// </summary>
    /// <param name="buffer">需写入的数据</param>
    /// <param name="offset">偏移量</param>
    /// <param name="count">写入的字节数</param>
    /// <param name="written">已经写入的字节数</param>
    void WriteData(IntPtr buffer, int offset, int count, ref int written);

    /// <summary>
    /// 写入数据到端口
    /// <para>若写入失败，函数内部默认Retry2次</para> 
    /// <para>Write data, retry 2 times by default</para> 
    /// </summary>
    /// <param name="buffer">需写入的数据</param>
    /// <param name="offset">偏移量</param>
    /// <param name="count">写入的字节数</param>
    void WriteData(byte[] buffer, int offset, int count);

    /// <summary>
    /// 写入数据到端口
    /// </summary>
    /// <param name="buffer">需写入的数据</param>
    /// <param name="offset">偏移量</param>
    /// <param name="count">写入的字节数</param>
    /// <param name="Retry">重试次数 0:do once</param> 
    /// <param name="Sleep">当写入失败后需停止的时间：ms</param>
    void WriteData(byte[] buffer, int offset, int count, int Retry, int Sleep);

    /// <summary>
    /// 自端口读取数据
    /// </summary>
    /// <param name="buffer">读到的数据存放的数组</param>
    /// <param name="offset">偏移量</param>
    /// <param name="count">所读取的字节数</param>
    /// <returns>实际读取到的字节数</returns>
    int ReadData(byte[] buffer, int offset, int count);

    /// <summary>
    /// 端口读取数据
    /// </summary>
    /// <param name="buffer">读到的数据存放的数组</param>
    /// <param name="offset">偏移量</param>
    /// <param name="count">所读取的字节数</param>
    /// <param name="retryRead">是否尝试次读取</param> 
    /// <returns>实际读取到的字节数</returns>
    int ReadData(byte[] buffer, int offset, int count, bool retryRead);
    #endregion Action Method
  }
}
