/*
 * Holds the state of a group view in static fields shared process-wide: a refresh flag and timer,
 * the selected group and its edit form, several text slots, members grouped by an int key, and
 * maps from members and groups to the WPF controls that show them.
 */
using CdrCloudPlugin;
using AllaVel.CdrCloudPlugin.Sdk;
using System.Collections.Generic;
using NLog;
using System.Windows;
using Corel.Interop.VGCore;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using Clipboard = System.Windows.Clipboard;
using TextDataFormat = System.Windows.TextDataFormat;
using System.Windows.Threading;

class GroupViewState
{
    static private Logger logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Starts true, so refreshing counts as active until some code sets it false.
    /// </summary>
    public static bool IsRefreshing = true;

    /// <summary>
    /// A DispatcherTimer raises Tick on its dispatcher's thread, so its handlers may touch the
    /// controls held here.
    /// </summary>
    public static DispatcherTimer RefreshTimer;

    public static MemberCdrCloudPluginGroupDto SelectedGroup;

    private static string stateText;

    private static string lastText;

    public static string CurrentText;

    private static string pendingText;

    public static FrmEditGroup EditGroupForm;

    private static List<StackPanel> groupPanels;

    public static Dictionary<int, List<MemberCdrCloudPlugin>> MembersByGroup;

    /// <summary>
    /// These maps tie each member or group to its WPF element, and WPF elements may only be used on
    /// the thread that created them.
    /// </summary>
    private static Dictionary<MemberCdrCloudPlugin, StackPanel> memberCdrCloudPluginStackPanelDictionary;

    private static Dictionary<MemberCdrCloudPlugin, ListBoxItem> memberCdrCloudPluginListBoxItemDictionary;

    private static Dictionary<MemberCdrCloudPlugin, StackPanel> memberCdrCloudPluginImageDictionary;

    private static Dictionary<MemberCdrCloudPluginGroupDto, Image> groupImages;

    private static Dictionary<MemberCdrCloudPluginGroupDto, System.Windows.Controls.Label> memberCdrCloudPluginLabelDictionary;

    private static Dictionary<MemberCdrCloudPluginGroupDto, System.Windows.Controls.Button> groupButtons;

    private static Dictionary<MemberCdrCloudPluginGroupDto, System.Windows.Controls.Button> groupExtraButtons;
}
