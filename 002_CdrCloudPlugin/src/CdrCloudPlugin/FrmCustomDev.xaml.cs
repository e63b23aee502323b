using System.Windows;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmCustomDev.xaml 的交互逻辑
    /// </summary>
    public partial class FrmCustomDev : Window
    {
    }
}
