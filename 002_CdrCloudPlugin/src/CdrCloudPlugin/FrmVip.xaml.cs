/*
 * Membership purchase window with a plan panel, price text, benefits, expiry label, auto-renew
 * check box, buy and close buttons, and a class logger.
 */
using AllaVel.CdrCloudPlugin.Sdk;
using NLog;
using System.Windows;
using System.Windows.Controls;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmVip.xaml 的交互逻辑
    /// </summary>
    public class FrmVip : Window
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        internal Button BuyButton;
        internal Label TitleLabel;
        internal StackPanel PlanPanel;
        internal TextBlock PriceText;
        internal WrapPanel BenefitPanel;
        internal Label ExpireLabel;
        internal CheckBox AutoRenewCheckBox;
        internal Button CloseButton;
    }
}
