using System.Windows;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmBilibili.xaml 的交互逻辑
    /// </summary>
    public partial class FrmBilibili : Window
    {
    }
}
