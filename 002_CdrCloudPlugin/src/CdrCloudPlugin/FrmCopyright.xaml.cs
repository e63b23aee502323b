using System.Windows;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmCopyright.xaml 的交互逻辑
    /// </summary>
    public partial class FrmCopyright : Window
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
    }
}
