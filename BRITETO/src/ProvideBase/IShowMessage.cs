namespace BRITETO.ProvideBase {
  /// <summary>
  /// 提示信息
  /// </summary>
  public interface IShowMessage {
    /// <summary>
    /// 展示提示信息
    /// </summary>
    /// <param name="message">提示信息</param>
    void ShowMessage(string message);

    /// <summary>
    /// 展示提示信息
    /// </summary>
    /// <param name="caption">提示信息标题</param>
    /// <param name="messages">要展示的信息</param>
    void ShowMessage(string caption, string[] messages);
  }
}
