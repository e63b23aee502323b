/*
 * Renewal window for one plugin item, showing its icon, plans, periods and price, with pay,
 * detail, cancel and close buttons.
 */
using AllaVel.CdrCloudPlugin.Sdk;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmRenew.xaml 的交互逻辑
    /// </summary>
    public class FrmRenew : Window
    {
        /// <summary>
        /// The single plugin item being renewed; null until assigned.
        /// </summary>
        private MemberCdrCloudPlugin item;

        internal Button CloseButton;
        internal Label TitleLabel;
        internal Label PriceLabel;
        internal StackPanel OrderPanel;
        internal Image PluginIcon;
        internal WrapPanel PlanPanel;
        internal WrapPanel PeriodPanel;
        internal Button PayButton;
        internal GroupBox PlanGroupBox;
        internal Button CancelButton;
        internal Button DetailButton;
    }
}
