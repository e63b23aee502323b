/*
 * Payment window that shows an order's amount, payment methods, QR code, status and expiry. It
 * keeps the owning window, the order response and two dispatcher timers: one for status and one
 * counting down expiry seconds.
 */
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using AllaVel.CdrCloudPlugin.Sdk;
using Newtonsoft.Json;
using NLog;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmPay.xaml 的交互逻辑
    /// </summary>
    public class FrmPay : Window
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// The window this payment dialog belongs to; null by default.
        /// </summary>
        private Window parentWindow = null;
        private MemberCdrCloudPluginOrderResponse orderResponse = null;
        /// <summary>
        /// Static, unlike timerExpire, so one status timer field is shared by every FrmPay
        /// instance.
        /// </summary>
        private static DispatcherTimer timerStatus;
        /// <summary>
        /// DispatcherTimer raises Tick on the dispatcher's thread, so tick handlers can update
        /// labels such as TimerLabel directly.
        /// </summary>
        private DispatcherTimer timerExpire;
        /// <summary>
        /// Remaining seconds for the expiry countdown; starts at zero.
        /// </summary>
        private int expireSeconds = 0;

        internal StackPanel PayPanel;
        internal Button CloseButton;
        internal Label AmountLabel;
        internal Button PaymentButton;
        internal ListBox PayMethodListBox;
        internal Label PriceLabel;
        internal Label TimerLabel;
        internal Button RefreshButton;
        internal Label StatusLabel;
        internal BeginStoryboard BlinkStoryboard;
        internal Image QrCodeImage;
        internal Grid ContentGrid;
        internal TextBlock OrderNoText;
        internal Label TipLabel;
        internal TextBlock ProductText;
        internal Label ExpireLabel;
        internal Label HintLabel;
    }
}
