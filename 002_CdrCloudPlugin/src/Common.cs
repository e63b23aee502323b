/*
 * Holds shared WPF state for the member list. PluginState keeps static flags, a refresh timer, the
 * selected group and profile, an edit form, and dictionaries that link members and groups to the
 * controls showing them. The other classes declare per-view, per-record and configuration fields.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Threading;
using CdrCloudPlugin;
using NLog;

internal class PluginState
{
    private static readonly Logger _logger;
    public static bool Enabled;
    /// <summary>
    /// A DispatcherTimer raises Tick on the dispatcher thread it was created on, so Tick handlers
    /// can update WPF controls without marshalling.
    /// </summary>
    public static DispatcherTimer RefreshTimer;
    public static MemberCdrCloudPluginGroupDto SelectedGroup;
    private static string _firstText;
    private static string _secondText;
    public static string SelectedProfile;
    private static string _thirdText;
    public static FrmEditGroup EditGroupForm;
    private static List<StackPanel> _panels;

    /// <summary>
    /// Created at declaration, so it can be read before any other setup. Each int key maps to the
    /// list of members stored under it.
    /// </summary>
    public static Dictionary<int, List<MemberCdrCloudPlugin>> MembersByGroup = new Dictionary<int, List<MemberCdrCloudPlugin>>();

    /// <summary>
    /// Members are matched with their type's Equals and GetHashCode, which compare by reference
    /// unless MemberCdrCloudPlugin overrides them, so finding a member's control needs the same
    /// member object.
    /// </summary>
    private static Dictionary<MemberCdrCloudPlugin, StackPanel> DictionaryPluginMapByStackPanel = new Dictionary<MemberCdrCloudPlugin, StackPanel>();
    private static Dictionary<MemberCdrCloudPlugin, ListBoxItem> DictionaryPluginMapByListBoxItem = new Dictionary<MemberCdrCloudPlugin, ListBoxItem>();
    private static Dictionary<MemberCdrCloudPlugin, StackPanel> DictionaryMemberCdrCloudPluginStackPanel = new Dictionary<MemberCdrCloudPlugin, StackPanel>();

    /// <summary>
    /// Each group map is a separate dictionary, so a group removed from one stays in the others
    /// until it is removed there too.
    /// </summary>
    private static Dictionary<MemberCdrCloudPluginGroupDto, Image> DictionaryMemberCdrCloudPluginGroupImage =
        new Dictionary<MemberCdrCloudPluginGroupDto, Image>();

    private static Dictionary<MemberCdrCloudPluginGroupDto, Label> DictionaryMemberCdrCloudPluginGroupLabel =
        new Dictionary<MemberCdrCloudPluginGroupDto, Label>();

    private static Dictionary<MemberCdrCloudPluginGroupDto, Button>
        DictionaryMemberCdrCloudPluginGroupStartButton = new Dictionary<MemberCdrCloudPluginGroupDto, Button>();

    private static Dictionary<MemberCdrCloudPluginGroupDto, Button>
        DictionaryMemberCdrCloudPluginGroupStopButton = new Dictionary<MemberCdrCloudPluginGroupDto, Button>();
}


internal class GroupView
{
    /// <summary>
    /// Holds a ListBoxItem, not a StackPanel.
    /// </summary>
    private ListBoxItem _stackPanel;
    private StackPanel FullStackPanel;
    private WrapPanel _wrapPanel;
    private StackPanel stackPanelMainImageAndInfo;
}

internal class MemberRecord
{
    private string _filePath;
    private string _imgPath;
    private string _name;
    private double _rotate;
}

internal class ConfigHolder
{
    private static readonly Logger _logger;
    private static string _firstSetting;
    private static string _secondSetting;
    private static string _thirdSetting;
}

internal class DiagnosticsHost
{
    private static readonly Logger _logger;
}

internal class AppConstants
{
    public static string ProductName;
}

internal class DragDropSupport
{
    /// <summary>
    /// A const, so its text is copied into every place that uses it. It names the
    /// GongSolutions.Wpf.DragDrop assembly.
    /// </summary>
    private const string DragDropAssemblyName = "GongSolutions.Wpf.DragDrop";
    private static readonly Logger _logger;
}

internal class HelperService
{
    private static readonly Logger _logger;
}
