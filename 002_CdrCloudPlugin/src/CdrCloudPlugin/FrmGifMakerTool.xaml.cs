/*
 * Window for building a GIF from images. It gives its image list control a single observable
 * collection of items.
 */
using System.Collections.ObjectModel;
using System.Windows;
using AllaVel.CdrCloudPlugin.Sdk;
using NLog;

namespace CdrCloudPlugin
{
    public partial class FrmGifMakerTool : Window
    {
        private readonly ObservableCollection<FreeToolImageItem> imageItems = new ObservableCollection<FreeToolImageItem>();

        public FrmGifMakerTool()
        {
            InitializeComponent();
            // This runs after InitializeComponent because GifImageList is null until the XAML has
            // loaded.
            this.GifImageList.SetItems(this.imageItems);
        }
    }
}
