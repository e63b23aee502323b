/*
 * Window for resizing images. It gives ResizeImageList one observable collection; because the
 * field is readonly, that collection is never swapped out under the control.
 */
using System.Collections.ObjectModel;
using System.Windows;
using AllaVel.CdrCloudPlugin.Sdk;
using NLog;

namespace CdrCloudPlugin
{
    public partial class FrmImageResizeTool : Window
    {
        private readonly ObservableCollection<FreeToolImageItem> imageItems = new ObservableCollection<FreeToolImageItem>();

        public FrmImageResizeTool()
        {
            InitializeComponent();
            // This comes after InitializeComponent, since ResizeImageList is null until the XAML
            // has loaded.
            this.ResizeImageList.SetItems(this.imageItems);
        }
    }
}
