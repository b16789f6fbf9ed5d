using System;

namespace BRITETO.ProvideBase {
  /// <summary>
  /// 带处理方式的异常
  /// <para>Exception that carries how it is to be handled.</para>
  /// </summary>
  public class ExceptionData : Exception {
    private readonly ExceptionAction exceptionAction;

    public ExceptionData(string message, ExceptionAction action)
      : base(message) {
      exceptionAction = action;
    }

    public ExceptionData(Exception inner, string message, ExceptionAction action)
      : base(message, inner) {
      exceptionAction = action;
    }

    /// <summary>
    /// 对异常的处理方式
    /// </summary>
    public ExceptionAction ExceptionAction {
      get { return exceptionAction; }
    }
  }
}
