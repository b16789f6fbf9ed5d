/*
 * Lists the kinds of change reported for a profile resource edit.
 */
namespace BRITETO.ProvideBase {
  /// <summary>
  /// 资源修改类型
  /// </summary>
  public enum ProfileChangeType {
    Name,
    ReadOnly,
    SetValue,
    RemoveEntry,
    RemoveSection,
    Other
  }
}
