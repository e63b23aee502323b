/*
 * Window for compressing images. Its list control is bound once to one observable collection, and
 * adding or removing items raises the change events the control follows.
 */
using System.Collections.ObjectModel;
using System.Windows;
using AllaVel.CdrCloudPlugin.Sdk;
using NLog;

namespace CdrCloudPlugin
{
    public partial class FrmImageCompressTool : Window
    {
        private readonly ObservableCollection<FreeToolImageItem> imageItems = new ObservableCollection<FreeToolImageItem>();

        public FrmImageCompressTool()
        {
            InitializeComponent();
            // This must come after InitializeComponent, since imageListControl is created by the
            // XAML load.
            imageListControl.SetItems(imageItems);
        }
    }
}
