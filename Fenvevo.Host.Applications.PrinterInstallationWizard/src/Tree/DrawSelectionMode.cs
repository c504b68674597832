namespace Fenvevo.Host.Applications.Tree
{
  /// <summary>
  /// Different modes to draw node selection
  /// </summary>
  public enum DrawSelectionMode
  {
    /// <summary>
    /// Do not highlight selected nodes
    /// </summary>
    None,
    /// <summary>
    /// Highlight selected node if the control has focus
    /// </summary>
    Active,
    /// <summary>
    /// Highlight selected node if the control doesn't have focus
    /// </summary>
    Inactive,
    /// <summary>
    /// Always highlight full row for the selected node, regardless of control having focus or not.
    /// Similar to how Windows Explorer highlights selection when details pane is enabled.
    /// </summary>
    FullRowSelect
  }
}
