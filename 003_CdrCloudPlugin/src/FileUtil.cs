using System;
using System.IO;

namespace CdrCloudPlugin
{
    /// <summary>
    /// 文件工具
    /// </summary>
    public class FileUtil
    {
        /// <summary>
        /// 尝试删除文件，失败时记录日志并返回 false
        /// </summary>
        public static bool TryDeleteFile(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                return true;
            }
            catch (Exception ex)
            {
                LogUtil.LogMessage("删除文件失败：" + path + " | " + ex.Message);
                return false;
            }
        }
    }
}
