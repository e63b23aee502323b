/*
 * Shopping cart window with a cart list, total label and remove, clear, checkout and close
 * buttons. It tracks an all-items check flag, a reference to an add-plugin window and a bool
 * callback.
 */
using NLog;
using System;
using System.Windows;
using System.Windows.Controls;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmShopcart.xaml 的交互逻辑
    /// </summary>
    public class FrmShopcart : Window
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The check flag starts false; the add-plugin window and the callback start null.
        /// </summary>
        private bool allItemsCheckStatus = false;
        private FrmAddPlugin frmAddPlugin = null;
        /// <summary>
        /// A Func&lt;bool, bool&gt; that is null unless set, so it needs a value before it is
        /// invoked.
        /// </summary>
        private Func<bool, bool> callback = null;

        internal StackPanel MainPanel;
        internal Button CheckoutButton;
        internal Label TotalLabel;
        internal Button RemoveButton;
        internal ListBox CartListBox;
        internal Button ClearButton;
        internal Button CloseButton;
    }
}
