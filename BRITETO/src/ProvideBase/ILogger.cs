/*
 * Declares a logging contract for text, text lines and exception details.
 */
using System;

namespace BRITETO.ProvideBase {
  /// <summary>
  /// 日志记录接口
  /// </summary>
  public interface ILogger {
    void Write(string log);

    void WriteLine(string log);

    void WriteExceptionInfo(Exception ex);
  }
}
