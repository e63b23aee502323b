/*
 * Window listing updated plugin names in a list box under a title and icon, with OK and close
 * buttons.
 */
using AllaVel.CdrCloudPlugin.Sdk;
using NLog;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmUpdatedPlugin.xaml 的交互逻辑
    /// </summary>
    public class FrmUpdatedPlugin : Window
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Names only, as strings; null until assigned.
        /// </summary>
        private List<string> pluginNames;

        internal Button CloseButton;
        internal Label TitleLabel;
        internal ListBox PluginListBox;
        internal Image IconImage;
        internal Button OkButton;
    }
}
