/*
 * Group editing dialog state: a static NLog logger named after the class, and a DispatcherTimer.
 */
using AllaVel.CdrCloudPlugin.Sdk;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using NLog;
using Newtonsoft.Json;
using System.Windows.Controls.Primitives;
using ZXing;

namespace CdrCloudPlugin
{
    /// <summary>
    /// 编辑组弹窗
    /// </summary>
    public partial class FrmEditGroup : Window
    {
        static readonly Logger LOG = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Public and not readonly, so other code can start, stop or replace this timer, and its
        /// Tick handlers run on the UI thread.
        /// </summary>
        public DispatcherTimer recycleRefreshTimer;
    }
}
