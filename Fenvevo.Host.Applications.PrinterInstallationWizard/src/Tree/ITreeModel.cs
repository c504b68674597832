using System.Collections;

namespace Fenvevo.Host.Applications.Tree
{
  /// <summary>
  /// These methods return data for the tree control. 
  /// Default implementation for the ordinary collections is TreeModel class.
  /// </summary>
  public interface ITreeModel
  {
    /// <summary>
    /// Returns the collection which contains the children of the <paramref name="treePath"/>
    /// </summary>
    IEnumerable GetChildren(TreePath treePath);

    /// <summary>
    /// True if this node is leaf, otherwise false.
    /// </summary>
    /// <param name="treePath">TreePath to check</param>
    bool IsLeaf(TreePath treePath);

    /// <summary>
    /// Occurs when item value is changed, or subitems are sorted.
    /// </summary>
    event System.EventHandler<TreeModelEventArgs> NodesChanged;

    /// <summary>
    /// Occurs when a new item is added.
    /// </summary>
    event System.EventHandler<TreeModelEventArgs> NodesInserted;

    /// <summary>
    /// Occurs when one or more items are removed.
    /// </summary>
    event System.EventHandler<TreeModelEventArgs> NodesRemoved;

    /// <summary>
    /// Occurse when the Root node is replaced or cleared.
    /// </summary>
    event System.EventHandler<TreePathEventArgs> StructureChanged;
  }
}
