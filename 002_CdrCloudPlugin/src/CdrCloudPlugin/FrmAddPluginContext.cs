/*
 * Context for one plugin browser window that raises PropertyChanged and holds its state. This
 * covers the group list with a string-keyed map, paging values, and keyword, group, sort and
 * status filters. It also holds references to the group scroller, the wrap panel and the selected
 * buttons. Finally it keeps the lists of all, installed and favourite plugins, their row models,
 * drafts, selected codes, and lookup maps for plugins and icon paths.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Threading;

namespace CdrCloudPlugin
{
    public class FrmAddPluginContext : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private List<MemberCdrCloudPluginGroupDto> groupList;
        private ItemsControl pluginItemsControl;
        private int pageIndex;
        private int pageSize;
        private int totalCount;
        private string currentKeyword;
        private string currentGroupCode;
        private string sortField;
        private string sortOrder;
        private string statusFilter;
        private ScrollViewer groupScroll;
        private WrapPanel groupWrap;
        private Button selectedGroupButton;
        private MemberCdrCloudPluginGroupDto selectedGroup;
        private Button selectedPluginButton;
        private List<MemberCdrCloudPlugin> allPlugins;
        private List<CdrCloudPluginListVo> pluginVoList;
        private List<MemberCdrCloudPlugin> installedPlugins;
        private List<MemberCdrCloudPlugin> favoritePlugins;
        private List<MemberCcpPluginSaveDto> draftList;
        private List<string> selectedPluginCodes;
        /// <summary>
        /// Instance timers, separate from the static timers declared on FrmAddPlugin.
        /// </summary>
        private DispatcherTimer saveTipTimer;
        private DispatcherTimer avatarTimer;
        private bool isLoading;
        private bool isSearching;
        private bool isDisposed;
        private Dictionary<string, MemberCdrCloudPlugin> pluginMap;
        private Dictionary<string, MemberCdrCloudPluginGroupDto> groupMap;
        private Dictionary<string, string> iconPathMap;
    }
}
