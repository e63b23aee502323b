/*
 * Window that turns images into a PDF. It binds one readonly observable collection of image items
 * to PdfImageList at construction.
 */
using System.Collections.ObjectModel;
using System.Windows;
using AllaVel.CdrCloudPlugin.Sdk;
using NLog;

namespace CdrCloudPlugin
{
    public partial class FrmImageToPdfTool : Window
    {
        private readonly ObservableCollection<FreeToolImageItem> imageItems = new ObservableCollection<FreeToolImageItem>();

        public FrmImageToPdfTool()
        {
            InitializeComponent();
            // This must follow InitializeComponent, because PdfImageList is created by the XAML
            // load.
            this.PdfImageList.SetItems(this.imageItems);
        }
    }
}
