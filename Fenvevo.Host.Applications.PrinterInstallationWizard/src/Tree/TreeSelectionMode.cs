namespace Fenvevo.Host.Applications.Tree
{
  /// <summary>
  /// Determines whether multiple selection is allowed.
  /// </summary>
  public enum TreeSelectionMode
  {
    /// <summary>
    /// Single select only
    /// </summary>
    Single,
    /// <summary>
    /// Multi select enabled
    /// </summary>
    Multi,
    /// <summary>
    /// Multi selection allowed, but only nodes with same parent
    /// </summary>
    MultiSameParent,
  }
}
