namespace BRITETO.ProvideBase {

  /// <summary>
  /// 若按键对应的消息不存在此事件被触发，用来展示消息
  /// <para>Show message while the key is absence by event.</para>
  /// </summary>
  public delegate void ShowMessageEvent(object sender, ShowMessageEventArgs arg);
}
