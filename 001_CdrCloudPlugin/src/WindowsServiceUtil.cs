/*
 * Wraps service queries and control by name through ServiceController, and registers and removes
 * services with the sc command-line tool. IsServiceRunning, StartService and StopService turn every
 * exception, including a missing service or a change that outlasts its timeout, into false.
 * InstallService and UninstallService wait at most their timeout for sc and do not read its exit
 * code.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.ServiceProcess;

namespace CdrCloudPlugin
{
    public class WindowsServiceUtil
    {

        /// <summary>
        /// 打开系统服务窗口
        /// </summary>
        public static void OpenServiceWindows()
        {
            WindowsCmdUtil.RunCmd("services.msc");
        }

        /// <summary>
        /// 判断服务是否已安装
        /// </summary>
        public static bool IsServiceInstalled(string serviceName)
        {
            ServiceController[] services = ServiceController.GetServices();  //从计算机获取所有服务
            // Equals here is ordinal and case-sensitive, so the name must match the registered
            // service name exactly.
            return services.Any(service => service.ServiceName.Equals(serviceName));
        }

        /// <summary>
        /// 检查服务是否正在运行
        /// </summary>
        public static bool IsServiceRunning(string serviceName)
        {
            try
            {
                using (ServiceController sc = new ServiceController(serviceName))
                {
                    return sc.Status == ServiceControllerStatus.Running;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 安全停止服务（带超时）
        /// </summary>
        public static bool StopService(string serviceName, int timeout = 30000)
        {
            try
            {
                using (ServiceController sc = new ServiceController(serviceName))
                {
                    if (sc.Status == ServiceControllerStatus.Running)
                    {
                        sc.Stop();
                        // WaitForStatus throws when the timeout runs out, and the catch turns that
                        // into false. With 30000, a service still stopping after 30 s yields
                        // false.
                        sc.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromMilliseconds(timeout));
                        return sc.Status == ServiceControllerStatus.Stopped;
                    }
                    return true; // 已经停止
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 安装服务（开机自动启动）
        /// </summary>
        public static void InstallService(string serviceName, string binPath, int timeout = 5000)
        {
            using (Process proc = Process.Start("sc", "create \"" + serviceName.Replace("\"", "") + "\" binPath= \"" + binPath.Replace("\"", "") + "\" start= auto"))
            {
                proc.WaitForExit(timeout);
            }
        }

        /// <summary>
        /// 启动服务并等待其运行（带超时）
        /// </summary>
        public static bool StartService(string serviceName, int timeout = 30000)
        {
            try
            {
                using (ServiceController sc = new ServiceController(serviceName))
                {
                    if (sc.Status != ServiceControllerStatus.Running)
                    {
                        sc.Start();
                        sc.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromMilliseconds(timeout));
                    }
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 卸载服务
        /// </summary>
        public static void UninstallService(string serviceName, int timeout = 5000)
        {
            using (Process proc = Process.Start("sc", "delete \"" + serviceName.Replace("\"", "") + "\""))
            {
                proc.WaitForExit(timeout);
            }
        }
    }
}
