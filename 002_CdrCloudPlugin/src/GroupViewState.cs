using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Threading;
using CdrCloudPlugin;

internal class GroupViewState
{
    private static readonly NLog.Logger logger;
    public static bool isRefreshing;
    /// <summary>
    /// Ticks run on the timer's dispatcher thread, so tick handlers can update these WPF controls.
    /// </summary>
    public static DispatcherTimer refreshTimer;
    public static MemberCdrCloudPluginGroupDto selectedGroup;
    private static string textOne;
    private static string textTwo;
    public static string searchText;
    private static string textThree;
    public static FrmEditGroup editGroupForm;
    private static List<StackPanel> groupPanels;
    public static Dictionary<int, List<MemberCdrCloudPlugin>> membersByGroup;
    /// <summary>
    /// Lookups use the member type's Equals, so a fresh copy that is not equal misses its entry.
    /// </summary>
    private static Dictionary<MemberCdrCloudPlugin, StackPanel> memberPanels;
    private static Dictionary<MemberCdrCloudPlugin, ListBoxItem> memberItems;
    private static Dictionary<MemberCdrCloudPlugin, StackPanel> memberDetailPanels;
    private static Dictionary<MemberCdrCloudPluginGroupDto, Image> groupImages;
    private static Dictionary<MemberCdrCloudPluginGroupDto, Label> groupLabels;
    private static Dictionary<MemberCdrCloudPluginGroupDto, Button> groupEditButtons;
    private static Dictionary<MemberCdrCloudPluginGroupDto, Button> groupDeleteButtons;
}
