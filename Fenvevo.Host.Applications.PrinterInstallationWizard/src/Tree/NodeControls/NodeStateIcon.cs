/*
 * Chooses a tree node's icon by its state: an icon from the base NodeIcon wins, otherwise a leaf,
 * open-folder or closed-folder bitmap is used, each prepared once per instance from the resources.
 */
using System.Drawing;

using Fenvevo.Host.Applications.PrinterInstallationWizard.Resources;

namespace Fenvevo.Host.Applications.Tree.NodeControls
{
    /// <summary>
    /// Draw different icons for expanded, collapsed and leaf nodes
    /// </summary>
    public class NodeStateIcon : NodeIcon
    {
        private Image _leaf;
        private Image _opened;
        private Image _closed;

        public NodeStateIcon()
        {
            _leaf = MakeTransparent(StringResources.Leaf);
            _opened = MakeTransparent(StringResources.Folder);
            _closed = MakeTransparent(StringResources.FolderClosed);
        }

        /// <summary>
        /// Treats the colour of the top-left pixel as the background and makes it transparent in
        /// place, then returns the same bitmap.
        /// </summary>
        private static Image MakeTransparent(Bitmap bitmap)
        {
            bitmap.MakeTransparent(bitmap.GetPixel(0, 0));
            return bitmap;
        }

        protected override Image GetIcon(TreeNodeAdv node)
        {
            Image img = base.GetIcon(node);
            if (img != null)
                return img;

            if (node.IsLeaf)
                return _leaf;
            else if (node.CanExpand && node.IsExpanded)
                return _opened;
            else
                return _closed;
        }
    }
}
