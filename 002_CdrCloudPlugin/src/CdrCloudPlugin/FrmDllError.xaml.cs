/*
 * Window state for a plugin error notice. It holds the plugin record, log text, a status text that
 * starts with a fixed in-progress message, a DispatcherTimer and a closing flag that starts false.
 */
using AllaVel.CdrCloudPlugin.Sdk;
using Newtonsoft.Json;
using NLog;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmDllError.xaml 的交互逻辑
    /// </summary>
    public partial class FrmDllError : Window
    {
        MemberCdrCloudPlugin pluginComInfo;

        string logText = "";
        string fixText = "修复中";

        DispatcherTimer timer;
        bool isClose = false;
    }
}
