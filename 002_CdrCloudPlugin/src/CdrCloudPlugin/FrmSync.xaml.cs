/*
 * Sync progress window with status text, progress bar, percent label, cancel button and a button
 * panel. It keeps a static stopwatch, two dispatcher timers and a sync action that returns a bool.
 */
using AllaVel.CdrCloudPlugin.Sdk;
using NLog;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmSync.xaml 的交互逻辑
    /// </summary>
    public class FrmSync : Window
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Static, so one stopwatch is shared by all FrmSync windows; it starts null.
        /// </summary>
        private static Stopwatch stopwatch = null;
        private DispatcherTimer syncItemGridLayoutTimer;
        private DispatcherTimer ccpSyncItemWaitTimer;
        /// <summary>
        /// A Func&lt;bool&gt; that is null until set.
        /// </summary>
        private Func<bool> syncPluginsAction = null;

        internal Button CancelButton;
        internal TextBlock StatusText;
        internal Label ProgressLabel;
        internal StackPanel ProgressPanel;
        internal ProgressBar SyncProgressBar;
        internal Label PercentLabel;
        internal StackPanel ButtonPanel;
    }
}
