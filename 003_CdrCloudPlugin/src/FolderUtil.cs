/*
 * Folder helpers for the install. TryDeleteFolder and SafeCreateDirectory log a failure and
 * return false. EnableDirectoryAccess grants the local Users group full control of an existing
 * folder and its contents, and throws when that is refused, so the caller reports the folder as
 * not writable.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace CdrCloudPlugin
{
    public class FolderUtil
    {
        public static bool TryDeleteFolder(string path)
        {
            try
            {
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }
                return true;
            }
            catch (Exception ex)
            {
                LogUtil.LogMessage("删除目录失败：" + path + " | " + ex.Message);
                return false;
            }
        }

        public static void EnableDirectoryAccess(string path)
        {
            if (!Directory.Exists(path))
            {
                return;
            }
            DirectoryInfo directory = new DirectoryInfo(path);
            DirectorySecurity security = directory.GetAccessControl();
            security.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null),
                FileSystemRights.FullControl, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                PropagationFlags.None, AccessControlType.Allow));
            directory.SetAccessControl(security);
        }

        public static bool SafeCreateDirectory(string path)
        {
            try
            {
                Directory.CreateDirectory(path);
                return true;
            }
            catch (Exception ex)
            {
                LogUtil.LogMessage("创建目录失败：" + path + " | " + ex.Message);
                return false;
            }
        }
    }
}
