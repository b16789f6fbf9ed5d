namespace BRITETO.ProvideBase {
  /// <summary>
  /// 资源文本修改事件
  /// </summary>
  public delegate void ProfileChangingHandler(object sender,ProfileChangingArgs e);
}
