/*
 * Makes the uninstaller reachable the Windows way: a Start menu shortcut for the current user,
 * created through the shell's WScript.Shell object, and an entry under the current user's
 * Uninstall key, which lists the add-on in Apps and Features with the uninstaller as its command.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace CdrCloudPlugin
{
    public class UninstallRegistryHelper
    {
        private const string UNINSTALL_KEY = @"Software\Microsoft\Windows\CurrentVersion\Uninstall\";

        public static void CreateStartMenuShortcut(string name, string targetPath, string arguments)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Programs), name);
            Directory.CreateDirectory(folder);
            dynamic shell = Activator.CreateInstance(Type.GetTypeFromProgID("WScript.Shell", true));
            dynamic shortcut = shell.CreateShortcut(Path.Combine(folder, "卸载" + name + ".lnk"));
            shortcut.TargetPath = targetPath;
            shortcut.Arguments = arguments;
            shortcut.WorkingDirectory = Path.GetDirectoryName(targetPath);
            shortcut.Save();
        }

        public static void AddUninstallEntry(string uninstallerPath, string displayName)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(UNINSTALL_KEY + displayName))
            {
                key.SetValue("DisplayName", displayName);
                key.SetValue("DisplayVersion", AppManager.currentVersion ?? "");
                key.SetValue("DisplayIcon", uninstallerPath);
                key.SetValue("UninstallString", "\"" + uninstallerPath + "\"");
                key.SetValue("InstallLocation", CcpPathConstant.CCP_PROGRAM_PATH);
                key.SetValue("NoModify", 1, RegistryValueKind.DWord);
                key.SetValue("NoRepair", 1, RegistryValueKind.DWord);
            }
        }
    }
}
