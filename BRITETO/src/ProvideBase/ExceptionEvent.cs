using System;

namespace BRITETO.ProvideBase {

  /// <summary>
  /// 对异常的处理方式
  /// </summary>
  [Flags]
  public enum ExceptionAction {
    /// <summary>
    /// 异常类自动处理
    /// </summary>
    BackGround = 0x1,
    /// <summary>
    /// 显示提示框
    /// </summary>
    Prompt = 0x2,
    /// <summary>
    /// 异常类自动处理并显示提示框
    /// </summary>
    All = BackGround | Prompt
  }

  /// <summary>
  /// 异常触发事件
  /// </summary>
  public delegate void ExceptionEventHandle(object sender, ExceptionData e);
}
