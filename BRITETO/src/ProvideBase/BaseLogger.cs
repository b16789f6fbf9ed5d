/*
 * Appends UTF-8 text to a single log file whose path is fixed at construction. Write is the only
 * method that touches the disk; WriteLine and WriteExceptionInfo build their text and pass it on.
 * The lock serializes writes made through the same instance only.
 */
using System;
using System.IO;
using System.Text;

namespace BRITETO.ProvideBase {
  /// <summary>
  /// 文本文件日志
  /// <para>Appends log text to one file.</para>
  /// </summary>
  public class BaseLogger : ILogger {
    private readonly string logFileFullName;
    private readonly object syncWrite = new object();

    /// <summary>
    /// The name is built once here, so with withDate set the file keeps the day the logger was
    /// created, for example Log_yyyyMMdd.log in the program folder.
    /// </summary>
    public BaseLogger()
      : this(CombineLogFileFullName("", "Log", "log", true, 0)) {
    }

    public BaseLogger(string logFileFullName) {
      this.logFileFullName = logFileFullName;
    }

    /// <summary>
    /// 组合日志文件全名
    /// <para>An empty directory is the program's folder. withDate adds _yyyyMMdd to the name, an
    /// index above 0 adds _index.</para>
    /// </summary>
    public static string CombineLogFileFullName(string directory, string name, string extension, bool withDate, int index) {
      if (string.IsNullOrEmpty(directory))
        directory = AppDomain.CurrentDomain.BaseDirectory;
      string fileName = name;
      if (withDate)
        fileName += "_" + DateTime.Now.ToString("yyyyMMdd");
      if (index > 0)
        fileName += "_" + index;
      return Path.Combine(directory, fileName + "." + extension);
    }

    public void Write(string log) {
      lock (syncWrite) {
        File.AppendAllText(logFileFullName, log, Encoding.UTF8);
      }
    }

    public void WriteLine(string log) {
      Write(log + Environment.NewLine);
    }

    public void WriteExceptionInfo(Exception ex) {
      StringBuilder text = new StringBuilder();
      text.AppendLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
      // Walks from the outermost exception to the innermost; an exception that was never thrown
      // has a null StackTrace and gets only its type and message line.
      for (Exception e = ex; e != null; e = e.InnerException) {
        text.AppendLine(e.GetType().FullName + ": " + e.Message);
        if (e.StackTrace != null)
          text.AppendLine(e.StackTrace);
      }
      WriteLine(text.ToString());
    }
  }
}
