/*
 * Looks up and ends processes by name without the .exe extension, as Process.GetProcessesByName
 * expects. KillProcess kills each match in turn and waits up to one second for it to exit, so
 * three instances can take about three seconds. A failure on one process, such as access denied or
 * one that already exited, is skipped.
 */
using System;
using System.Diagnostics;

namespace CdrCloudPlugin
{
    /// <summary>
    /// Windows进程工具类
    /// </summary>
    public class WindowsProcessUtil
    {

        /// <summary>
        /// 获取指定进程个数
        /// </summary>
        /// <param name="processName"></param>
        /// <returns></returns>
        public static int GetProcessCount(string processName)
        {
            return Process.GetProcessesByName(processName).Length;
        }

        /// <summary>
        /// 指定进程是否存在
        /// </summary>
        /// <param name="processName"></param>
        /// <returns></returns>
        public static bool IsProcessExists(string processName)
        {
            return GetProcessCount(processName) > 0;
        }

        /// <summary>
        /// 通过进程名终止进程（不含扩展名）
        /// </summary>
        /// <param name="processName"></param>
        public static void KillProcess(string processName)
        {
            if (string.IsNullOrEmpty(processName))
            {
                return;
            }

            Process[] processArr = Process.GetProcessesByName(processName);
            foreach (Process item in processArr)
            {
                try
                {
                    item.Kill();
                    item.WaitForExit(1000);
                }
                catch (Exception ex)
                {
                }
            }
        }

    }
}
