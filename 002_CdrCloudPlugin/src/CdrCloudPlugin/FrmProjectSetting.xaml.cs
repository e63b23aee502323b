/*
 * Project settings window with path and name boxes and browse, save, OK and cancel buttons. Saving
 * goes through a callback that takes two strings and returns a bool.
 */
using NLog;
using System;
using System.Windows;
using System.Windows.Controls;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmProjectSetting.xaml 的交互逻辑
    /// </summary>
    public class FrmProjectSetting : Window
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Null unless assigned, and invoking a null delegate throws NullReferenceException, so it
        /// needs a value before use.
        /// </summary>
        private Func<string, string, bool> onSaveCallback;

        internal StackPanel MainPanel;
        internal Button BrowseButton;
        internal StackPanel PathPanel;
        internal TextBox ProjectPathBox;
        internal Button SaveButton;
        internal TextBox ProjectNameBox;
        internal Button CancelButton;
        internal Button OkButton;
    }
}
