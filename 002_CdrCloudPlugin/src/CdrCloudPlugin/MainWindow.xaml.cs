/*
 * The content of the host's dockable panel, and the add-on's start: the host creates it with its
 * application object. It records that object and the UI dispatcher in CcpGlobalObj, binds to the
 * shared CdrCloudPluginAppContext and opens each of the add-on's windows from its own entry.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace CdrCloudPlugin
{
    public partial class MainWindow : UserControl
    {
        public MainWindow(object app)
        {
            InitializeComponent();
            CcpGlobalObj.application = app as Corel.Interop.VGCore.Application;
            CcpGlobalObj.dispatcher = Dispatcher.CurrentDispatcher;
            DataContext = CcpGlobalObj.mainWindowContext;
        }

        private void BtnAcquisitionSource_Click(object sender, RoutedEventArgs e)
        {
            new FrmAcquisitionSource(XApp.SurveyInfo, () => { }).Show();
        }

        private void BtnAddGroup_Click(object sender, RoutedEventArgs e)
        {
            new FrmAddGroup().Show();
        }

        private void BtnGifMaker_Click(object sender, RoutedEventArgs e)
        {
            new FrmGifMakerTool().Show();
        }

        private void BtnImageCompress_Click(object sender, RoutedEventArgs e)
        {
            new FrmImageCompressTool().Show();
        }

        private void BtnImageConvert_Click(object sender, RoutedEventArgs e)
        {
            new FrmImageConvertTool().Show();
        }

        private void BtnImageResize_Click(object sender, RoutedEventArgs e)
        {
            new FrmImageResizeTool().Show();
        }

        private void BtnImageToPdf_Click(object sender, RoutedEventArgs e)
        {
            new FrmImageToPdfTool().Show();
        }

        private void BtnDebug_Click(object sender, RoutedEventArgs e)
        {
            new FrmDebug().Show();
        }
    }
}
