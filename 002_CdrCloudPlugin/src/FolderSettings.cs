/*
 * Static paths for the app's data, config, log, cache, temp, download, upload, plugin, backup,
 * export, import and user folders, with a private NLog logger.
 */
using NLog;

internal class FolderSettings
{
    private static readonly Logger Logger;
    private static string appDataFolder;
    private static string configFolder;
    private static string logFolder;
    private static string cacheFolder;
    private static string tempFolder;
    private static string downloadFolder;
    private static string uploadFolder;
    private static string pluginFolder;
    private static string backupFolder;
    private static string exportFolder;
    private static string importFolder;
    /// <summary>
    /// These two fields name files rather than folders, unlike those above.
    /// </summary>
    private static string settingsFile;
    private static string stateFile;
    private static string userFolder;
}
