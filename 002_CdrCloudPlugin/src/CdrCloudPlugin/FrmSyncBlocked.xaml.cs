/*
 * Window listing opened plugin windows in an items control, with retry, reload and close buttons.
 * It keeps a Func<bool> that checks and marks whether cancellation was requested.
 */
using AllaVel.CdrCloudPlugin.Sdk;
using NLog;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmSyncBlocked.xaml 的交互逻辑
    /// </summary>
    public class FrmSyncBlocked : Window
    {
        private Func<bool> checkAndMarkIfCancelRequested;

        internal Button CloseButton;
        internal ItemsControl PluginItemsControl;
        internal Button RetryButton;
        internal Button ReloadButton;

        /// <summary>
        /// Public nested item type holding a display text and an icon image source for each opened
        /// plugin window.
        /// </summary>
        public class OpenedPluginWindowItem
        {
            private string displayText;
            private ImageSource iconImageSource;
        }
    }
}
