/*
 * Clears what a previous install left before the files are released again. The fixed-plugin and
 * plugin-icon folders are emptied, because extracting a zip over files that already exist throws,
 * and the two zip files a stopped install may have left in system\ are removed.
 */
namespace CdrCloudPlugin
{
    public class DataCleanHelper
    {
        public static void CleanProgramData()
        {
            LogUtil.LogMessage("开始清理上次安装留下的数据...");
            foreach (string folder in new[] { CcpPathConstant.CCP_SYSTEM_FIXED_PLUGIN_PATH, CcpPathConstant.CCP_SYSTEM_PLUGIN_ICON_PATH })
            {
                FolderUtil.TryDeleteFolder(folder);
                FolderUtil.SafeCreateDirectory(folder);
            }
            FileUtil.TryDeleteFile(CcpPathConstant.CCP_SYSTEM_PATH + "\\ccp_fixed_plugin.zip");
            FileUtil.TryDeleteFile(CcpPathConstant.CCP_SYSTEM_PATH + "\\ccp_plugin_icon.zip");
        }
    }
}
