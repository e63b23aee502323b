using AllaVel.CdrCloudPlugin.Sdk;
using NLog;
using System.Windows;
using System.Windows.Media.Animation;

namespace CdrCloudPlugin
{
    public partial class FrmDouyin : Window
    {
    }
}
