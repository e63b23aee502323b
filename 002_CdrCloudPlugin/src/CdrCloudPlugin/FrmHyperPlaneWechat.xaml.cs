using System.Windows;
using System.Windows.Media.Animation;

namespace CdrCloudPlugin
{
    public partial class FrmHyperPlaneWechat : Window
    {
    }
}
