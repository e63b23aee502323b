/*
 * Workspace list window state: one ObservableCollection of workspaces created with the window and
 * then reused, plus the current keyword, a loading flag, a page index and a hasMore flag.
 */
using System.Collections.ObjectModel;
using System.Windows;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmCloudSpace.xaml 的交互逻辑
    /// </summary>
    public partial class FrmCloudSpace : Window
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        private readonly ObservableCollection<MemberCdrCloudWorkspaceDto> workspaces = new ObservableCollection<MemberCdrCloudWorkspaceDto>();
        private string currentKeyword;
        private bool isLoading;
        private int pageIndex;
        private bool hasMore;
    }
}
