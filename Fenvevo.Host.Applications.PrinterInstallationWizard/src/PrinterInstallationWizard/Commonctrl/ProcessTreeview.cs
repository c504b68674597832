using System.Drawing;
using System.Windows.Forms;

namespace Fenvevo.Host.Applications.Commonctrl
{
    /// <summary>
    /// The result tree of the progress dialogs: image 0 marks a step that succeeded, 1 one that
    /// failed, 2 a host or queue node. The list is given image 2 (a blank one) when it lacks it.
    /// </summary>
    public class ProcessTreeview : TreeView
    {
        public ProcessTreeview(ImageList imageList)
        {
            while (imageList.Images.Count < 3)
            {
                imageList.Images.Add(new Bitmap(imageList.ImageSize.Width, imageList.ImageSize.Height));
            }
            ImageList = imageList;
        }
    }
}
