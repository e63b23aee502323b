/*
 * Static slots for the client's file locations: the user documents folder, the version info XML,
 * the plugin root, separate application, action and crack log files, the machine code file, and
 * the data, backup, smart group, source, file, cache and icon directories.
 */
namespace CdrCloudPlugin;

public class CcpPath
{
    private static string currentUserDocumentPath;
    private static string cdrVersionInfoXmlPath;
    private static string pluginRootPath;
    private static string dataDirectoryName;
    private static string logDirectoryName;
    private static string applicationLogFilePath;
    private static string actionLogFilePath;
    private static string crackLogFilePath;
    private static string machineCodeFilePath;
    private static string recentBackupDirectoryName;
    private static string smartGroupDirectoryName;
    private static string sourceDirectoryName;
    private static string fileDirectoryName;
    private static string applicationCacheDirectoryName;
    private static string applicationCachePath;
    private static string pluginCacheDirectoryName;
    private static string iconCacheDirectoryName;
    private static string lightIconCacheDirectoryName;
    private static string moduleCacheDirectoryName;
    private static string customIconCacheDirectoryName;
}
