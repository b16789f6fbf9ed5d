namespace BRITETO.EntLib.Ports {
  /// <summary>
  /// 数据接收事件处理委托
  /// </summary>
  public delegate void DataReceivedEventHandler(DataReceivedEventArgs e);
}
