/*
 * Contract that returns tooltip text for a given tree node.
 */
namespace Fenvevo.Host.Applications.Tree
{
    public interface IToolTipProvider
    {
        string GetToolTip(TreeNodeAdv node);
    }
}
