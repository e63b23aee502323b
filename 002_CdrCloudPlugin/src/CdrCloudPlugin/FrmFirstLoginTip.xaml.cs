using System.Windows;
using System.Windows.Forms;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmFirstLoginTip.xaml 的交互逻辑
    /// </summary>
    public partial class FrmFirstLoginTip : Window
    {
    }
}
