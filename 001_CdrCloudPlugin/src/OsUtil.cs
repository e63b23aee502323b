/*
 * Reports the operating system details sent with the uninstall feedback and kept by the
 * installer: the product name from the registry, the version number, the bitness as "32" or "64"
 * and the signed-in user's name.
 */
using System;
using Microsoft.Win32;

namespace CdrCloudPlugin
{
    /// <summary>
    /// 操作系统信息工具
    /// </summary>
    public class OsUtil
    {
        /// <summary>
        /// 操作系统名称，如 Windows 10 Pro
        /// </summary>
        public static string GetOSFriendlyName()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion"))
            {
                object productName = key?.GetValue("ProductName");
                return productName != null ? productName.ToString() : Environment.OSVersion.VersionString;
            }
        }

        public static string GetOsVersion()
        {
            return Environment.OSVersion.Version.ToString();
        }

        public static string GetOsBit()
        {
            return Environment.Is64BitOperatingSystem ? "64" : "32";
        }

        public static string GetOsCurrentUsername()
        {
            return Environment.UserName;
        }
    }
}
