namespace BRITETO.EntLib.Ports {
  /// <summary>
  /// 超时设置
  /// </summary>
  public struct Timeout {
    /// <summary>
    /// 读取时一个间隔的超时
    /// </summary>
    public int read_interval_Timeout;

    /// <summary>
    /// 读取时 总时间 = 这个时间值乘以请求的字节数数加上一个常数 
    /// </summary>
    public int read_total_timeout_multiplier;

    /// <summary>
    /// 读取时的常数超时时间
    /// </summary>
    public int read_total_timeout_constant;

    /// <summary>
    /// 写入时 总时间 = 这个时间值乘以请求的字节数数加上一个常数 
    /// </summary>
    public int write_total_timeout_multiplier;

    /// <summary>
    /// 写入时的常数超时时间
    /// </summary>
    public int write_total_timeout_constant;

    /// <summary>
    /// 打开端口后自动配置端口参数
    /// </summary>
    public int open_timeout_constant;
  }
}
