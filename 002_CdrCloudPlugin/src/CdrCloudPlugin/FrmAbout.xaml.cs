/*
 * About window code-behind. It holds a static class logger, a field for the host application's
 * interop Application object and a debugText string. Both instance fields start null.
 */
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using Corel.Interop.VGCore;
using System.Windows.Media;
using System.Net.NetworkInformation;
using System.Windows.Media.Effects;
using Newtonsoft.Json.Linq;
using FontFamily = System.Windows.Media.FontFamily;
using Size = System.Windows.Size;
using System.Windows.Threading;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmAbout.xaml 的交互逻辑
    /// </summary>
    public partial class FrmAbout : Window
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        private Corel.Interop.VGCore.Application corelApp;
        private string debugText;
    }
}
