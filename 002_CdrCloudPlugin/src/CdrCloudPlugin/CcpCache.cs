/*
 * Process-wide caches and host environment values shared through static fields. Icon images are
 * keyed by plugin object, and icon or module bytes by string, in concurrent dictionaries that
 * several threads can add to. The two icon refresh counters are plain ints and have no such
 * protection.
 */
using System.Collections.Concurrent;
using System.Windows.Media;

namespace CdrCloudPlugin;

public class CcpCache
{
    public static readonly ConcurrentDictionary<MemberCdrCloudPlugin, ImageSource> pluginIconSourceCache = new();
    public static readonly ConcurrentDictionary<string, byte[]> pluginIconCache = new();
    public static readonly ConcurrentDictionary<string, byte[]> pluginLightIconCache = new();
    
    public static int totalIconRefreshCurrentCount = 0;
    public static int totalIconRefreshMaxCount = 0;
    
    public static readonly ConcurrentDictionary<string, byte[]> pluginModuleCache = new();
    
    #region CDR环境

    private static string uiLanguage = string.Empty;
    private static string cdrLanguage = string.Empty;
    private static string cdrFlavor = string.Empty;
    private static string localeName = string.Empty;
    private static bool isCdrSupportModernUi = false;
    
    public static string cdrVersion = string.Empty;
    public static string cdrPath = string.Empty;
    public static bool cdrInSystemDisk = false;

    #endregion
}
