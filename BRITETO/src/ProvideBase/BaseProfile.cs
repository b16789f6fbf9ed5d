using System;

namespace BRITETO.ProvideBase {
  /// <summary>
  /// 资源配置接口
  /// </summary>
  public interface IProfile {
  }

  /// <summary>
  /// 资源配置
  /// </summary>
  public class BaseProfile : IProfile {
  }

  /// <summary>
  /// Profile资源修改已完成事件参数
  /// </summary>
  public class ProfileChangedArgs : EventArgs {
  }

  /// <summary>
  /// 资源文本修改事件参数
  /// </summary>
  public class ProfileChangingArgs : EventArgs {
  }

  /// <summary>
  /// 展示消息事件参数
  /// </summary>
  public class ShowMessageEventArgs : EventArgs {
  }
}
