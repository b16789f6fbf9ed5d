using System;

namespace BRITETO.ProvideBase {
  /// <summary>
  /// 异常处理通用接口
  /// <para>用于程序产生异常时触发,异常处理</para>
  /// </summary>
  public interface IExceptionHandler {

    /// <summary>
    /// 不允许异常产生时调用
    /// </summary>
    /// <param name="sender">触发者</param>
    void ProcessException(object sender, Exception ex);

    /// <summary>
    /// 允许异常产生时调用
    /// </summary>
    /// <param name="sender">触发者</param>
    /// <param name="message">提示信息</param>
    /// <param name="exceptionAction">对异常的处理方式</param>
    void ProcessException(object sender, Exception ex, string message, ExceptionAction exceptionAction);
  }
}
