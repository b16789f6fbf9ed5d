namespace BRITETO.ProvideBase {
  /// <summary>
  /// Profile资源修改已完成事件
  /// </summary>
  public delegate void ProfileChangedHandler(object sender,ProfileChangedArgs e);
}
