using System.Windows;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmContact.xaml 的交互逻辑
    /// </summary>
    public partial class FrmContact : Window
    {
    }
}
