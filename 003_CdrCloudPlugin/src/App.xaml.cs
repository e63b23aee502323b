/*
 * The installer's start. It fills AppManager with this installer's version and the machine's
 * details, starts the CorelDRAW disk scan in the background so the version list can use it, and
 * shows the install window. One argument on the command line (installer.exe /auto) runs the
 * install unattended. The application ends when the success window closes, or when a window
 * shuts it down.
 */
using System;
using System.Management;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Threading.Tasks;
using System.Windows;

namespace CdrCloudPlugin
{
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            AppManager.currentVersion = string.Format("{0}.{1}.{2}", version.Major, version.Minor, version.Build);
            AppManager.machineName = Environment.MachineName;
            AppManager.machineCode = GetMachineCode();
            AppManager.osUser = OsUtil.GetOsCurrentUsername();
            AppManager.osVersion = OsUtil.GetOsVersion();
            AppManager.osName = OsUtil.GetOSFriendlyName();
            AppManager.osBit = OsUtil.GetOsBit();
            AppManager.osUserIsAdmin = new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
            AppManager.screenWidth = (int)SystemParameters.PrimaryScreenWidth;
            AppManager.screenHeight = (int)SystemParameters.PrimaryScreenHeight;
            AppManager.cdrFinder = new CorelDRAWFinder();
            Task.Run(() => AppManager.cdrFinder.GetCdrPathList());

            new FrmInstall(e.Args.Length == 1).Show();
        }

        /// <summary>
        /// 机器码：计算机名与处理器标识的 MD5
        /// </summary>
        private static string GetMachineCode()
        {
            string processorId = "";
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT ProcessorId FROM Win32_Processor"))
                {
                    foreach (ManagementBaseObject processor in searcher.Get())
                    {
                        processorId += processor["ProcessorId"];
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtil.LogMessage("读取处理器标识失败：" + ex.Message);
            }
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "|" + processorId));
                return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
            }
        }
    }
}
