/*
 * History window for a single workspace. The workspace and the onRestored callback are readonly,
 * so they are fixed once constructed. History rows go into one ObservableCollection created with
 * the window, alongside a loading flag.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmCloudWorkspaceHistory.xaml 的交互逻辑
    /// </summary>
    public partial class FrmCloudWorkspaceHistory : Window
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        private readonly MemberCdrCloudWorkspaceDto workspace;
        private readonly Action onRestored;
        private readonly ObservableCollection<MemberCdrCloudWorkspaceHistoryDto> historyList = new ObservableCollection<MemberCdrCloudWorkspaceHistoryDto>();
        private bool isLoading;
    }
}
