/*
 * Window for converting image formats. At construction it passes its readonly item collection to
 * ConvertImageList, so the control and the window always share that one list.
 */
using System.Collections.ObjectModel;
using System.Windows;
using AllaVel.CdrCloudPlugin.Sdk;
using NLog;

namespace CdrCloudPlugin
{
    public partial class FrmImageConvertTool : Window
    {
        private readonly ObservableCollection<FreeToolImageItem> imageItems = new ObservableCollection<FreeToolImageItem>();

        public FrmImageConvertTool()
        {
            InitializeComponent();
            // ConvertImageList exists only once InitializeComponent has run, which is why this
            // call comes second.
            this.ConvertImageList.SetItems(this.imageItems);
        }
    }
}
