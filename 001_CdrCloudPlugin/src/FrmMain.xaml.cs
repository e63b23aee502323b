/*
 * Runs the whole uninstall from one borderless form. The user types or picks reasons and optional
 * contact details, and the uninstall button drives a fixed sequence on the UI thread: it closes
 * the design application, posts the feedback while the account and machine-code files still
 * exist, closes the gateway, deletes the add-on and program folders, writes a help page to the
 * desktop, schedules the uninstaller's own deletion and shuts down. Waits between steps go through DispatcherUtil.Delay, which keeps pumping window messages.
 * RemoveCcpPluginDirInCdr fills uninstalledAddonPathList, and CreateAndOpenHtmlFileInDesktop reads
 * it to choose which result the help page reports.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CdrCloudPlugin
{
    public partial class FrmMain : Window
    {

        private string appVersion;

        public FrmMain()
        {
            InitializeComponent();

            // 获取应用版本
            var version = Assembly.GetExecutingAssembly().GetName().Version;
            appVersion = string.Format("{0}.{1}.{2}", version.Major, version.Minor, version.Build);

            // 设置版本显示
            lblVersion.Content = "版本：" + appVersion;
        }

        /// <summary>
        /// The window has WindowStyle None and so no title bar to drag. DragMove only works while
        /// the left button is down, which is why that button is checked first.
        /// </summary>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        /// <summary>
        /// Waits 200 ms with messages pumped so the window is fully shown before focus moves to the
        /// reason box. The counter handler is attached only here, so text present before rendering
        /// is neither counted nor trimmed. If anything throws first, the empty catch leaves the
        /// form usable but without the 200-character cap.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            try
            {

                // 延迟200毫秒
                DispatcherUtil.Delay(200);

                txtReason.Focus();
                txtReason.TextChanged += TxtReason_TextChanged;

            }
            catch (Exception ex)
            {
            }

        }

        /// <summary>
        /// Assigning the trimmed Text raises this handler again. Pasting 250 characters first shows
        /// 250/200, then the text is cut and the label settles at 200/200.
        /// </summary>
        private void TxtReason_TextChanged(object sender, TextChangedEventArgs e)
        {
            int totalChar = txtReason.Text.Length;
            lblTotalChar.Content = totalChar.ToString() + "/200";

            if (totalChar >= 200)
            {
                txtReason.Text = txtReason.Text.Substring(0, 200);
            }
        }

        #region --首页按钮的点击事件--

        // ------ 关闭 ------
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Application.Current.Shutdown();
            }
            catch (Exception ex)
            {
                MessageBox.Show("关闭发生异常：" + ex.Message);
            }
        }

        // ------ 下一步 ------
        private void BtnNext_Click(object sender, RoutedEventArgs e)
        {
            // One try covers the whole run. An exception from a step that does not catch its own
            // errors, such as the version probe in CdrUtil, skips every later step and goes to the
            // catch below.
            try
            {
                // 是否存在 CdrX7及以上进程
                if (CdrUtil.IsCdrX7OrLaterRunning())
                {
                    // The prompt appears only when a qualifying process is running. Cancel returns
                    // before anything is touched, and OK lets KillCdr end every process with that
                    // name.
                    if (MessageBox.Show("确定要卸载【超平面云插件】吗，如果有未保存的CDR文档，将会丢失，强烈建议先保存文档。\n\n要继续卸载，请点击【确定】。", "卸载确认", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.Cancel)
                    {
                        return;
                    }
                    // The button is disabled before the first Delay, here the one in KillCdr,
                    // because Delay pumps input messages, and a second click could otherwise start
                    // another run nested inside this one.
                    btnUninstall.IsEnabled = false;
                    // 尝试关闭所有Cdr进程
                    KillCdr();
                }

                btnUninstall.Content = "卸载中...";
                btnUninstall.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(123, 123, 123));
                btnUninstall.IsEnabled = false;
                DispatcherUtil.Delay(100);

                // 日志上报（删除目录之前，账号与机器码文件仍在）
                SendUninstallReason();

                // 清空输出列表
                uninstalledAddonPathList.Clear();

                // Processes and the gateway service are stopped before any folder is deleted,
                // because Windows will not delete files that a running process holds open. Each of
                // these four steps swallows its own exceptions, so one failing does not stop the
                // next.
                KillNginx();
                RemoveGateway();
                RemoveCcpPluginDirInCdr();
                RemoveCcpDir();

                MessageBox.Show("卸载完成，感谢您的支持！欢迎再次使用新版本。\n\n如果 CorelDRAW 软件中有残留工具栏，请按住F8重启该 CorelDRAW 软件，在弹出的对话中选择重置工作区，即可解决！");

                CreateAndOpenHtmlFileInDesktop();

                // Scheduled just before Shutdown. The two-second wait inside that command gives
                // this process time to exit, so its file is no longer locked when del runs.
                AutoDeleteUnInstallExe();
                Application.Current.Shutdown();
            }
            catch (Exception ex)
            {
                // The help page still lists any add-on folders deleted before the exception, or
                // the failure notice if none were.
                CreateAndOpenHtmlFileInDesktop();

                MessageBox.Show("卸载发生异常：" + ex.Message + "\n\n已为您提供手动卸载方式，您可以尝试手动卸载。");
                Application.Current.Shutdown();
            }
        }

        #endregion

        #region --杀进程--

        /// <summary>
        /// Runs up to five rounds, each killing every process with that name and then waiting 500
        /// ms with messages pumped, and stops early once none remain. KillProcess skips failures on
        /// single processes, so if processes survive all five rounds this returns without notice.
        /// </summary>
        private void KillCdr()
        {
            if (!WindowsProcessUtil.IsProcessExists("CorelDRW"))
            {
                return;
            }
            try
            {
                for (int i = 1; i <= 5; i++)
                {
                    WindowsProcessUtil.KillProcess("CorelDRW");
                    DispatcherUtil.Delay(500);
                    if (!WindowsProcessUtil.IsProcessExists("CorelDRW"))
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("无法自动关闭CorelDRAW软件，请尝试手动卸载插件：" + ex.Message);
            }
        }

        /// <summary>
        /// Returns at once when neither name is running. Otherwise each name gets five rounds, and
        /// a round only kills and waits 1 s while a process with that name still exists, so waiting
        /// tops out at about ten seconds. All exceptions are swallowed.
        /// </summary>
        private void KillNginx()
        {
            try
            {
                string[] nginxAliasArr = new string[] { "nginx-service", "nginx" };
                bool exists = false;
                foreach (string nginxAlias in nginxAliasArr)
                {
                    if (WindowsProcessUtil.IsProcessExists(nginxAlias))
                    {
                        exists = true;
                        break;
                    }
                }
                if (!exists)
                {
                    return;
                }
                foreach (string nginxAlias in nginxAliasArr)
                {
                    for (int i = 1; i <= 5; i++)
                    {
                        if (WindowsProcessUtil.IsProcessExists(nginxAlias))
                        {
                            WindowsProcessUtil.KillProcess(nginxAlias);
                            DispatcherUtil.Delay(1000);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        #endregion

        #region --删除网关（nginx 服务）--

        /// <summary>
        /// Does nothing if the service is not registered. Otherwise up to five rounds try to stop
        /// it while it reports Running, each allowing 30 s for Stopped plus a 1 s pumped delay.
        /// Then up to three rounds run sc delete while the service is still listed, each waiting up
        /// to 5 s for sc.
        /// </summary>
        private void RemoveGateway()
        {
            try
            {
                string serviceName = "allavel-ccp-nginx";

                if (!WindowsServiceUtil.IsServiceInstalled(serviceName))
                {
                    return;
                }

                // 停止网关服务
                if (WindowsServiceUtil.IsServiceRunning(serviceName))
                {
                    for (int i = 1; i <= 5; i++)
                    {
                        if (WindowsServiceUtil.IsServiceRunning(serviceName))
                        {
                            WindowsServiceUtil.StopService(serviceName, 30000);
                            DispatcherUtil.Delay(1000);
                        }
                    }
                }

                for (int i = 1; i <= 3; i++)
                {
                    if (WindowsServiceUtil.IsServiceInstalled(serviceName))
                    {
                        WindowsServiceUtil.UninstallService(serviceName, 5000);
                        DispatcherUtil.Delay(1000);
                    }
                }
            }
            catch (Exception ex)
            {
            }

        }

        #endregion

        #region --删除插件目录--

        /// <summary>
        ///  在CDR中删除插件目录[系统已安装CDR]
        /// </summary>
        private void RemoveCcpPluginDirInCdr()
        {
            // Deletes add-on folders in two passes and records each one's full path in
            // uninstalledAddonPathList. The first pass reads the stored folder list, one path per
            // line, skipping blank lines and folders that no longer exist. The second pass derives
            // folders from the installed versions found in the registry and records only paths the
            // first pass did not. A folder that cannot be deleted is skipped and not recorded, and
            // the rest are still deleted.
            try
            {
                // 优先获取侦测到的目录（一般为已安装的目录）
                string installedPathListFile = CcpPathConstant.CCP_SYSTEM_PATH + @"\ccp_addon_installed_path.txt";
                if (File.Exists(installedPathListFile))
                {
                    string[] pathArr = File.ReadAllLines(installedPathListFile);
                    HashSet<string> pathList = new HashSet<string>();
                    if (pathArr != null && pathArr.Length > 0)
                    {
                        foreach (string path in pathArr)
                        {
                            if (path.Trim().Length > 0 && Directory.Exists(path))
                            {
                                // 去重
                                if (!pathList.Contains(path))
                                {
                                    pathList.Add(path);
                                }
                            }
                        }
                    }

                    if (pathList.Count > 0)
                    {
                        foreach (string path in pathList)
                        {
                            DirectoryInfo dirInfo = new DirectoryInfo(path);
                            string fullDirPath = dirInfo.FullName;
                            // Both passes record DirectoryInfo.FullName, so the Contains check in
                            // the second pass compares paths written the same way.
                            try
                            {
                                dirInfo.Delete(true);
                            }
                            catch (Exception ex)
                            {
                                continue;
                            }

                            uninstalledAddonPathList.Add(fullDirPath);
                        }
                    }
                }


                // 再强制扫描 CDR7+ 版本的目录再删除
                Dictionary<string, string> cdrAppDict = CdrUtil.GetCdrAppListSinceX7();
                if (cdrAppDict != null && cdrAppDict.Count > 0)
                {
                    foreach (var keyValuePair in cdrAppDict)
                    {
                        // Each dictionary value is the folder holding the application's
                        // executable. C:\App\Programs64 gives
                        // C:\App\Programs64\Addons\CdrCloudPlugin.
                        DirectoryInfo dirInfo = new DirectoryInfo(keyValuePair.Value + @"\" + CcpPathConstant.CCP_FOLDER_NAME);
                        if (!dirInfo.Exists)
                        {
                            continue;
                        }
                        string fullDirPath = dirInfo.FullName;
                        try
                        {
                            dirInfo.Delete(true);
                        }
                        catch (Exception ex)
                        {
                            continue;
                        }
                        if (!uninstalledAddonPathList.Contains(fullDirPath))
                        {
                            uninstalledAddonPathList.Add(fullDirPath);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// 删除应用目录
        /// </summary>
        private void RemoveCcpDir()
        {
            // Removes the shared folder under C:\ProgramData and then the per-user program root,
            // both recursively. If the first deletion throws, the catch skips the second.
            try
            {
                DirectoryInfo allaVelDirInfo = new DirectoryInfo(@"C:\ProgramData\AllaVel");
                DirectoryInfo ccpDirInfo = new DirectoryInfo(CcpPathConstant.CCP_PROGRAM_PATH);

                if (allaVelDirInfo.Exists)
                {
                    allaVelDirInfo.Delete(true);
                }
                if (ccpDirInfo.Exists)
                {
                    ccpDirInfo.Delete(true);
                }

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// 自动删除卸载器
        /// </summary>
        private void AutoDeleteUnInstallExe()
        {
            try
            {
                string uninstallerFilePath = CcpPathConstant.CCP_SYSTEM_PATH + @"\uninstaller.exe";

                // cmd runs the chained commands in order: timeout /t 2 waits two seconds, then del
                // removes the file. The process is started without waiting for it, so the caller
                // can shut down while cmd counts down.
                string timeoutCmd = "timeout /t 2 & del \"" + uninstallerFilePath + "\"";

                ProcessStartInfo processStartInfo = new ProcessStartInfo("cmd.exe", "/c " + timeoutCmd)
                {
                    CreateNoWindow = true,
                    UseShellExecute = false
                };
                Process.Start(processStartInfo);
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region --卸载原因--

        public static string API_URL = "https://www.vendor-api.example/public/api/v1/cdr/cloud/plugin/uninstall";

        /// <summary>
        /// Posts the form fields and the machine and OS details as one flat JSON object and ignores
        /// the reply. It runs on the UI thread, so the window does not respond while the request is
        /// in flight. Any failure, such as a timeout, is swallowed, and the uninstall goes on.
        /// </summary>
        private void SendUninstallReason()
        {
            try
            {
                string username = "";
                string reason = txtReason.Text.Trim();
                string phone = txtPhone.Text.Trim();
                string email = txtEmail.Text.Trim();
                string machineCode = GetMachineCode();
                string osName = OsUtil.GetOSFriendlyName();
                string osVersion = OsUtil.GetOsVersion();
                string osBit = OsUtil.GetOsBit();
                string osUser = OsUtil.GetOsCurrentUsername();

                // 获取插件账号
                string acctPublicDataFilePath = CcpPathConstant.CCP_USER_PATH + @"\ccp_account_public.txt";
                // If this file is absent, username stays empty in the payload.
                if (File.Exists(acctPublicDataFilePath))
                {
                    username = File.ReadAllText(acctPublicDataFilePath);
                }


                String json = "{";
                json += "\"username\":\"" + HttpUtility.JavaScriptStringEncode(username) + "\",";
                json += "\"appVersion\":\"" + appVersion + "\",";
                json += "\"machineCode\":\"" + HttpUtility.JavaScriptStringEncode(machineCode) + "\",";
                json += "\"osName\":\"" + HttpUtility.JavaScriptStringEncode(osName) + "\",";
                json += "\"osVersion\":\"" + HttpUtility.JavaScriptStringEncode(osVersion) + "\",";
                json += "\"osBit\":\"" + HttpUtility.JavaScriptStringEncode(osBit) + "\",";
                json += "\"osUser\":\"" + HttpUtility.JavaScriptStringEncode(osUser) + "\",";
                json += "\"reason\":\"" + HttpUtility.JavaScriptStringEncode(reason) + "\",";
                json += "\"phone\":\"" + HttpUtility.JavaScriptStringEncode(phone) + "\",";
                json += "\"email\":\"" + HttpUtility.JavaScriptStringEncode(email) + "\",";
                json += "\"uninstallTime\":\"" + string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now) + "\"";
                json += "}";

                HttpRequestUtil.PostJson(API_URL, json);
            }
            catch (Exception ex)
            {
            }
        }

        // 获取机器码
        private string GetMachineCode()
        {
            // Returns the file's whole text unchanged, or an empty string when the file is missing
            // or cannot be read.
            string machineCode = "";
            string machineCodeFileName = "ccp_m_e8c8d3ffa2e44a12809539bf67d33485.txt";
            string machineCodeFilePath = CcpPathConstant.CCP_SYSTEM_PATH + @"\" + machineCodeFileName;
            try
            {
                if (File.Exists(machineCodeFilePath))
                {
                    machineCode = File.ReadAllText(machineCodeFilePath);
                }
                return machineCode;
            }
            catch (Exception ex)
            {
                return "";
            }
        }
        #endregion

        #region --卸载后创建并打开HTML文件--

        /// <summary>
        /// BtnNext_Click clears this before a run, and the HashSet keeps each recorded path only
        /// once.
        /// </summary>
        private HashSet<string> uninstalledAddonPathList = new HashSet<string>();

        private void CreateAndOpenHtmlFileInDesktop()
        {
            // Builds the page as one string. It starts with the page's own desktop path, then
            // lists the deleted add-on folders, or shows a failure notice when
            // uninstalledAddonPathList is empty, then adds the fixed manual steps and contacts.
            // WriteAllText overwrites any earlier copy in UTF-8, which matches the meta charset.
            // OpenUrl reports its own errors in a message box.
            try
            {

                string filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "超平面云插件_卸载帮助.html");

                string html = "";
                html += "<html lang=\"zh-Hans\">";
                html += "<head>";
                html += "<title>超平面云插件 - 卸载帮助</title>";
                html += "<meta charset=\"utf-8\">";
                html += "</head>";
                html += "<body style=\"margin:30px\">";
                html += "<p>此页面仅用于展示云插件卸载结果说明，帮助您解决卸载过程中遇到的问题。</p>";
                html += "<p>您可以从电脑桌面上找到并删除此文件：<strong>" + filePath + "</strong></p>";
                html += "<hr>";
                html += "<h2>卸载结果</h1>";

                if (uninstalledAddonPathList.Count > 0)
                {
                    html += "<p>已为您从以下位置删除了【超平面云插件】程序：</p>";
                    foreach (string addonPath in uninstalledAddonPathList)
                    {
                        html += "<p style=\"color:gray\">" + addonPath + "</p>";
                    }
                }
                else
                {
                    html += "<p style=\"color:red; font-weight:bold\">抱歉：未能顺利卸载超平面云插件程序，可能原因：已完成卸载、权限受限制或其他系统原因导致无法卸载。请尝试手动卸载的方式。</p>";
                }

                html += "<br>";
                html += "<h2>手动卸载方式</h1>";

                html += "<p>如果未能顺利卸载云插件，请您按照以下步骤手动删除相关文件即可：</p>";

                html += "<p>1、首先，关闭所有 CorelDRAW 软件，可以打开任务管理器（快捷键：Ctrl + Alt + Delete），结束所有的 <strong>CorelDRW.exe</strong> 进程。<br><img style=\"margin-top:10px\" src=\"https://resources.example/site/plugin/ccp/img/ccp_uninstall_kill_cdr.png\"></p>";

                html += "<p>2、其次，在任务管理器中继续结束所有的 <strong>nginx-service.exe</strong> 进程、<strong>nginx.exe</strong> 进程，如果找不到则忽略此步骤。<br><img style=\"margin-top:10px\" src=\"https://resources.example/site/plugin/ccp/img/ccp_uninstall_kill_nginx.png\"></p>";

                html += "<p>3、然后，删除 <strong>" + CcpPathConstant.CCP_PROGRAM_PATH + "</strong> 整个文件夹。<br><img style=\"margin-top:10px\" src=\"https://resources.example/site/plugin/ccp/img/ccp_uninstall_delete_ccp_dir.png\"></p>";

                html += "<p>4、然后，找到所有安装了云插件的 CorelDRAW 软件安装文件夹，找到安装目录中的 <strong>Programs64\\Addons</strong> 或 <strong>Programs\\Addons</strong> 文件夹，再找到 <strong>Addons</strong> 目录下的 <strong>CdrCloudPlugin</strong> 文件夹，将其直接删除。<br><img style=\"margin-top:10px\" src=\"https://resources.example/site/plugin/ccp/img/ccp_uninstall_delete_addons.png\"></p>";

                html += "<p>5、最后，<strong>按住键盘上的 F8</strong>，重启 CorelDRAW 软件，弹出对话框，询问是否重置工作区，选择【是】。此操作可解决 <strong>插件残留工具栏</strong> 的问题。<br><img style=\"margin-top:10px\" src=\"https://resources.example/site/plugin/ccp/img/ccp_uninstall_f8_start_cdr.png\"></p>";

                html += "<br>";
                html += "<h2>联系方式</h2>";
                html += "<p>微信：plugin_support</p>";
                html += "<p>邮箱：support@cloud-plugin.example</p>";
                html += "<p>官网：<a href=\"https://www.cloud-plugin.example\">www.cloud-plugin.example</a></p>";

                html += "</body>";
                html += "</html>";

                File.WriteAllText(filePath, html);

                HttpUrlUtil.OpenUrl(filePath);
            }
            catch (Exception ex)
            {

            }
        }
        #endregion

        private void btnUninstallHelp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                HttpUrlUtil.OpenUrl("https://www.cloud-plugin.example/forward/ccp-uninstall/index.html");
            }
            catch (Exception ex)
            {
                MessageBox.Show("打开卸载帮助页发生异常，请访问 www.cloud-plugin.example 使用指南 → 卸载云插件：" + ex.Message);
            }
        }

        /// <summary>
        /// Appends the clicked caption to the reason, comma-separated, unless the reason already
        /// contains it. With 不好用 typed, clicking 其他 gives 不好用,其他, and clicking 不好用 again changes
        /// nothing. Spaces around the existing text are dropped when appending.
        /// </summary>
        private void BtnReason_Click(object sender, RoutedEventArgs e)
        {
            string reason = txtReason.Text.Trim();
            string nextReason = (sender as Button).Content.ToString();

            if (!reason.Contains(nextReason))
            {
                if (string.IsNullOrEmpty(reason))
                {
                    txtReason.Text = nextReason;
                }
                else
                {
                    txtReason.Text = reason + "," + nextReason;
                }
            }
        }
    }
}
