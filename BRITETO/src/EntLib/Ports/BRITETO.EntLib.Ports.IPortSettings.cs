namespace BRITETO.EntLib.Ports {
  /// <summary>
  /// 端口设备参数设置
  /// Port Settings
  /// </summary>
  public interface IPortSettings {
    /// <summary>
    /// 根据字符窜设置端口属别
    /// </summary>
    void SetPortProperties(params string[] portSettings);
    /// <summary>
    /// 生配置字符窜
    /// </summary>
    string GenConfigureString();
    /// <summary>
    /// 根据配置字符窜配置当前属性
    /// </summary>
    void SetByConfigureString(string configure);
  }
}
