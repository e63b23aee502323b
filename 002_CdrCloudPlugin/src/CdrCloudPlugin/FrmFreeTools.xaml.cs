using AllaVel.CdrCloudPlugin.Sdk;
using NLog;
using System.Windows;
using System.Windows.Controls;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmFreeTools.xaml 的交互逻辑
    /// </summary>
    public partial class FrmFreeTools : Window
    {
    }
}
