/*
 * Keeps static view state for member groups: a loaded flag, a refresh timer, the selected group,
 * an editor form, and tables from each group or member to the WPF controls that show it. Because
 * it is static, one set is shared by all callers.
 */
using System.Collections.Generic;
using System.Windows;

internal class MemberGroupViewState
{
    private static readonly NLog.Logger logger;
    public static bool isLoaded;
    /// <summary>
    /// A DispatcherTimer raises Tick on its own dispatcher thread, so tick handlers can touch these
    /// WPF controls directly.
    /// </summary>
    public static System.Windows.Threading.DispatcherTimer refreshTimer;
    public static CdrCloudPlugin.MemberCdrCloudPluginGroupDto selectedGroup;
    private static string firstText;
    private static string secondText;
    public static string sharedText;
    private static string thirdText;
    public static CdrCloudPlugin.FrmEditGroup groupEditor;
    private static System.Collections.Generic.List<System.Windows.Controls.StackPanel> groupPanels;
    /// <summary>
    /// One member list per int key; Dictionary.Add throws on a duplicate key, while the indexer
    /// replaces the list.
    /// </summary>
    public static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<CdrCloudPlugin.MemberCdrCloudPlugin>> membersByGroup;
    private static System.Collections.Generic.Dictionary<CdrCloudPlugin.MemberCdrCloudPlugin, System.Windows.Controls.StackPanel> memberPanels;
    private static System.Collections.Generic.Dictionary<CdrCloudPlugin.MemberCdrCloudPlugin, System.Windows.Controls.ListBoxItem> memberItems;
    private static System.Collections.Generic.Dictionary<CdrCloudPlugin.MemberCdrCloudPlugin, System.Windows.Controls.StackPanel> memberRows;
    private static System.Collections.Generic.Dictionary<CdrCloudPlugin.MemberCdrCloudPluginGroupDto, System.Windows.Controls.Image> groupImages;
    private static System.Collections.Generic.Dictionary<CdrCloudPlugin.MemberCdrCloudPluginGroupDto, System.Windows.Controls.Label> groupLabels;
    private static System.Collections.Generic.Dictionary<CdrCloudPlugin.MemberCdrCloudPluginGroupDto, System.Windows.Controls.Button> groupButtons;
    private static System.Collections.Generic.Dictionary<CdrCloudPlugin.MemberCdrCloudPluginGroupDto, System.Windows.Controls.Button> groupSecondaryButtons;
}
