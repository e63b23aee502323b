/*
 * Daily tip window state: the tip list, the index of the tip shown, and two static readonly
 * strings, tipSection and tipDateKey, shared by all instances.
 */
using System.Collections.Generic;
using System.Windows;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmDailyTip.xaml 的交互逻辑
    /// </summary>
    public partial class FrmDailyTip : Window
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        private List<CcpDailyTipDto> tips;
        private int currentIndex;
        private static readonly string tipSection;
        private static readonly string tipDateKey;
    }
}
