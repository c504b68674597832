namespace Fenvevo.Host.Applications.Tree
{
  /// <summary>
  /// Position of the drop line
  /// </summary>
  public enum NodePosition
  {
    /// <summary>
    /// Insert into
    /// </summary>
    Inside,
    /// <summary>
    /// Insert before
    /// </summary>
    Before,
    /// <summary>
    /// Insert after
    /// </summary>
    After 
  }
}
