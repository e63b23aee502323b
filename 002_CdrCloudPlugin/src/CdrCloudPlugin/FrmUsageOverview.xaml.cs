/*
 * Usage overview window showing used, total, remaining and reset values in labels, with chart and
 * detail panels and a close button.
 */
using System.Windows;
using System.Windows.Controls;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmUsageOverview.xaml 的交互逻辑
    /// </summary>
    public class FrmUsageOverview : Window
    {
        internal Button CloseButton;
        internal Label UsedLabel;
        internal Label TotalLabel;
        internal Label RemainLabel;
        internal Label ResetLabel;
        internal StackPanel ChartPanel;
        internal StackPanel DetailPanel;
    }
}
