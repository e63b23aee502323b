/*
 * Static state shared across the client: the latest check-update response and login result, the
 * dispatcher and host application object, window contexts, a buffer of action records and plugin
 * bookkeeping. Every caller sees the same values. None of these collections is a concurrent type,
 * unlike those in CcpCache.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;
using Corel.Interop.VGCore;
using NLog;

namespace CdrCloudPlugin;

public class CcpGlobalObj
{
    #region 活跃对象

    private static CcpCheckUpdateV3Response checkUpdateV3Response;
    private static AppTimeService appTimeService;
    public static Dispatcher dispatcher;
    public static Corel.Interop.VGCore.Application application;
    private static string uiInitAction;
    private static MemberCcpLoginResponse memberCcpLoginResponse;
    public static FrmLogin frmLogin;
    private static bool isDeveloper = false;
    private static bool hasBuriedData = false;
    private static bool needSilentAutoLogin = false;
    private static bool isDownloadingPlugin = false;

    #endregion

    #region 操作记录

    public static List<MemberCcpActionLogDto> actionLogContainer;

    #endregion

    #region 窗口(省略MainWindow,它是DockableContent的Content所以不需要记录)

    public static CdrCloudPluginAppContext mainWindowContext = new CdrCloudPluginAppContext();
    private static FrmAddPluginContext frmAddPluginContext;
    private static FrmEditGroupContext frmEditGroupContext;
    public static List<Window> windowList;

    #endregion

    #region 与插件相关的原始数据(供其他数据使用,可更新)

    private static int machineMainStatusTimes = 0;
    /// <summary>
    /// With this Dictionary, adding the same key twice through Add throws, while assigning through
    /// the indexer overwrites the existing entry.
    /// </summary>
    public static Dictionary<string, string> pluginMd5Mapping = new Dictionary<string, string>();
    
    /// <summary>
    /// 需要fetch的插件列表，通常与pluginList相同
    /// </summary>
    public static List<MemberCdrCloudPlugin> fetchList = new List<MemberCdrCloudPlugin>();
    
    /// <summary>
    /// 跳过的插件列表，一旦在downloadIfNeed时插件下载失败时将记录该插件ID并跳过fetch，该插件将不会出现在群插件列表
    /// </summary>
    public static HashSet<string> skipFetchPluginList = new HashSet<string>();

    /// <summary>
    /// 不能删除的插件文件，已增加到云端集合中，但是CDR或其他程序正在使用中
    /// </summary>
    public static List<string> notDeletePluginFileList = new List<string>();

    #endregion
}
