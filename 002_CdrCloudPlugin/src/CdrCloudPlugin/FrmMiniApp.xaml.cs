using System.Windows;
using System.Windows.Media.Animation;
using AllaVel.CdrCloudPlugin.Sdk;
using NLog;

namespace CdrCloudPlugin
{
    public partial class FrmMiniApp : Window
    {
    }
}
