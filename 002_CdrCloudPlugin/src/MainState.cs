/*
 * Holds the plugin window's state in static fields shared across the process. Group and member
 * objects are the keys of dictionaries that map them to the WPF controls drawn for them, so a
 * row's image, label, buttons or panels can be found again from its data object. The timer is a
 * DispatcherTimer, so its ticks run on the dispatcher thread it belongs to.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Threading;
using CdrCloudPlugin;
using NLog;

internal class MainState
{
    private static readonly Logger logger;
    public static bool IsRunning;
    public static DispatcherTimer Timer;
    public static MemberCdrCloudPluginGroupDto SelectedGroup;
    private static string primaryText;
    private static string secondaryText;
    public static string ApiUrl;
    private static string extraText;
    public static FrmEditGroup GroupEditor;
    private static List<StackPanel> groupPanels;
    /// <summary>
    /// Members are grouped under an int key; the other dictionaries are keyed by the member or
    /// group objects themselves.
    /// </summary>
    public static Dictionary<int, List<MemberCdrCloudPlugin>> MembersByGroup;
    private static Dictionary<MemberCdrCloudPlugin, StackPanel> memberPanels;
    private static Dictionary<MemberCdrCloudPlugin, ListBoxItem> memberItems;
    private static Dictionary<MemberCdrCloudPlugin, StackPanel> memberDetailPanels;
    private static Dictionary<MemberCdrCloudPluginGroupDto, Image> groupImages;
    private static Dictionary<MemberCdrCloudPluginGroupDto, Label> groupLabels;
    /// <summary>
    /// Each group has two buttons held in separate maps, so both must be updated when a group is
    /// added or removed.
    /// </summary>
    private static Dictionary<MemberCdrCloudPluginGroupDto, Button> groupFirstButtons;
    private static Dictionary<MemberCdrCloudPluginGroupDto, Button> groupSecondButtons;
}
