/*
 * Finds the design application in two ways. One scans running processes by name and reads the
 * major number of each executable's product version. The other reads the shell open command
 * registered under HKEY_CLASSES_ROOT for each known version to find its install folder. The
 * version table is a static dictionary that every lookup clears and refills, so it only holds the
 * last call's set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace CdrCloudPlugin
{
    /// <summary>
    /// CDR软件工具
    /// </summary>
    public class CdrUtil
    {

        private static Dictionary<string, string> cdrRegKeyMapping = new Dictionary<string, string>();

        /// <summary>
        /// 是否存在在运行的 CdrX7 及其以上
        /// </summary>
        public static bool IsCdrX7OrLaterRunning()
        {
            Process[] processes = Process.GetProcesses();
            foreach (Process process in processes)
            {
                if (process.ProcessName.Contains("CorelDRW"))
                {
                    FileVersionInfo fileVersion = FileVersionInfo.GetVersionInfo(process.MainModule.FileName);
                    if (fileVersion != null)
                    {
                        string versionNumber = fileVersion.ProductVersion;
                        if (versionNumber.Contains("."))
                        {
                            int firstDotIndex = versionNumber.IndexOf(".");
                            int cdrVersion = int.Parse(versionNumber.Substring(0, firstDotIndex));
                            // >= 17 代表 X7 及其以上版本
                            if (cdrVersion >= 17)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 获取当前系统上已安装的 CdrX7及其以上 版本的主程序路径
        /// </summary>
        public static HashSet<string> GetCdrExeList()
        {
            HashSet<string> exeList = new HashSet<string>();
            foreach (FileInfo fileInfo in GetCdrExeFiles(true).Values)
            {
                exeList.Add(fileInfo.FullName);
            }
            return exeList;
        }

        /// <summary>
        /// 获取当前系统上已安装的 CdrX7及其以上 版本列表, key = 版本号，value=安装目录
        /// </summary>
        public static Dictionary<string, string> GetCdrAppListSinceX7()
        {
            return GetCdrAppList(true);
        }

        /// <summary>
        /// 获取当前系统上已安装的 Cdr 版本列表, key = 版本号，value=安装目录
        /// </summary>
        private static Dictionary<string, string> GetCdrAppList(bool afterOrEqualX7)
        {
            Dictionary<string, string> cdrAppDictionary = new Dictionary<string, string>();
            foreach (var keyValuePair in GetCdrExeFiles(afterOrEqualX7))
            {
                cdrAppDictionary.Add(keyValuePair.Key, keyValuePair.Value.Directory.FullName);
            }
            return cdrAppDictionary;
        }

        /// <summary>
        /// 注册表中登记的 Cdr 主程序, key = 版本号，value=主程序文件
        /// </summary>
        private static Dictionary<string, FileInfo> GetCdrExeFiles(bool afterOrEqualX7)
        {
            // Passing false would add the three older versions ahead of the rest; the public entry
            // point always passes true.
            cdrRegKeyMapping.Clear();

            if (!afterOrEqualX7)
            {
                cdrRegKeyMapping.Add("CorelDRAW X4", @"CorelDRAW.Graphic.14\shell\Open\command");
                cdrRegKeyMapping.Add("CorelDRAW X5", @"CorelDRAW.Graphic.15\shell\Open\command");
                cdrRegKeyMapping.Add("CorelDRAW X6", @"CorelDRAW.Graphic.16\shell\Open\command");
            }
            cdrRegKeyMapping.Add("CorelDRAW X7", @"CorelDRAW.Graphic.17\shell\Open\command");
            cdrRegKeyMapping.Add("CorelDRAW X8", @"CorelDRAW.Graphic.18\shell\Open\command");
            cdrRegKeyMapping.Add("CorelDRAW 2017", @"CorelDRAW.Graphic.19\shell\Open\command");
            cdrRegKeyMapping.Add("CorelDRAW 2018", @"CorelDRAW.Graphic.20\shell\Open\command");
            cdrRegKeyMapping.Add("CorelDRAW 2019", @"CorelDRAW.Graphic.21\shell\Open\command");
            cdrRegKeyMapping.Add("CorelDRAW 2020", @"CorelDRAW.Graphic.22\shell\Open\command");
            cdrRegKeyMapping.Add("CorelDRAW 2021", @"CorelDRAW.Graphic.23\shell\Open\command");
            cdrRegKeyMapping.Add("CorelDRAW 2022", @"CorelDRAW.Graphic.24\shell\Open\command");
            cdrRegKeyMapping.Add("CorelDRAW 2023", @"CorelDRAW.Graphic.25\shell\Open\command");

            Dictionary<string, FileInfo> cdrExeDictionary = new Dictionary<string, FileInfo>();

            RegistryKey registryKey = Registry.ClassesRoot;
            foreach (string cdrVersionKey in cdrRegKeyMapping.Keys)
            {
                string cdrVal = cdrRegKeyMapping[cdrVersionKey];
                using RegistryKey cdrRegKey = registryKey.OpenSubKey(cdrVal);
                if (cdrRegKey != null)
                {
                    object cdrRegObj = cdrRegKey.GetValue(null);
                    if (cdrRegObj != null)
                    {
                        // An open command such as "C:\App\Programs64\app.exe" "%1" yields its
                        // first quoted part; GetCdrAppList keeps its folder C:\App\Programs64 and
                        // GetCdrExeList the exe path. A command with no quoted part is skipped.
                        Match exeMatch = Regex.Match(cdrRegObj.ToString(), "\"([^\"]+)\"");
                        FileInfo fileInfo = exeMatch.Success ? new FileInfo(exeMatch.Groups[1].Value) : null;
                        if (fileInfo != null && fileInfo.Exists)
                        {
                            cdrExeDictionary.Add(cdrVersionKey, fileInfo);
                        }
                    }
                }
            }
            return cdrExeDictionary;
        }

    }
}
