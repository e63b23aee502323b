/*
 * Static UI state shared by the member-group views: a refresh flag and dispatcher timer, the
 * selected group, active filter and edit window, and dictionaries linking each member and group to
 * its WPF panels, list items, images, labels and buttons.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Threading;
using CdrCloudPlugin;
using NLog;

internal class MemberGroupUiState
{
    private static readonly Logger Logger;
    /// <summary>
    /// These are public statics, so any code in the assembly can change them, and the timer's ticks
    /// run on the WPF dispatcher thread.
    /// </summary>
    public static bool IsRefreshing;
    public static DispatcherTimer RefreshTimer;
    public static MemberCdrCloudPluginGroupDto SelectedGroup;
    private static string primaryText;
    private static string secondaryText;
    public static string ActiveFilter;
    private static string extraText;
    public static FrmEditGroup EditGroupWindow;
    private static List<StackPanel> groupPanels;
    /// <summary>
    /// Lists of members filed under an int key per group.
    /// </summary>
    public static Dictionary<int, List<MemberCdrCloudPlugin>> MembersByGroupId;
    private static Dictionary<MemberCdrCloudPlugin, StackPanel> memberPanels;
    private static Dictionary<MemberCdrCloudPlugin, ListBoxItem> memberListItems;
    private static Dictionary<MemberCdrCloudPlugin, StackPanel> memberDetailPanels;
    private static Dictionary<MemberCdrCloudPluginGroupDto, Image> groupImages;
    private static Dictionary<MemberCdrCloudPluginGroupDto, Label> groupLabels;
    private static Dictionary<MemberCdrCloudPluginGroupDto, Button> groupActionButtons;
    private static Dictionary<MemberCdrCloudPluginGroupDto, Button> groupMenuButtons;
}
