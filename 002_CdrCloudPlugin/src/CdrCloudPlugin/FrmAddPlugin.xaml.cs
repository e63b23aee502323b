/*
 * Plugin browser window state: the selected group code and sort field, the last and current search
 * keywords, first-load and closing flags, and the page index.
 */
using System.Windows;
using System.Windows.Threading;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmAddPlugin.xaml 的交互逻辑
    /// </summary>
    public partial class FrmAddPlugin : Window
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        public static readonly int DEFUALT_PAGE_SIZE;
        private string selectedGroupCode;
        private string selectedSortField;
        private string lastSearchKeyword;
        public string currentSearchKeyword;
        private bool isFirstLoad;
        private bool isClosing;
        private int currentPageIndex;
        /// <summary>
        /// Both timers are public static, so every window instance shares them.
        /// </summary>
        public static DispatcherTimer saveTipRefreshTimer;
        public static DispatcherTimer avatarRefreshTimer;
    }
}
