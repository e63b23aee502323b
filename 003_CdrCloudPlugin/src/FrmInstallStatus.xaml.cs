/*
 * Runs the install as a chain of one-shot dispatcher timers. After the window first renders, it
 * creates the data folders, checks and then installs the gateway, then releases the plugin files
 * and shows the success dialog. Each tick stops its own timer and starts the next one only when
 * its step succeeds, so the steps run strictly in order. A failed step either shuts the
 * application down or leaves the window at the step that stopped. All file and UI work runs on the
 * dispatcher thread, and the Task.Run calls only hand that work back through InvokeAsync, or in
 * step 3 through Invoke, which also hands back its exceptions. The version list handed in from
 * the previous window decides which application folders receive the plugin files, and embedded
 * resources are copied out byte for byte, with three binaries re-hashed against their resource.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Management;
using System;
using System.IO;
using System.ComponentModel;
using System.IO.Compression;
using System.Windows.Input;
using System.Reflection;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmInstallStatus.xaml 的交互逻辑
    /// </summary>
    [RunInstaller(true)]
    public partial class FrmInstallStatus : Window
    {
        /// <summary>
        /// Fires once, 200 ms after the first render, to start folder creation; its tick stops it
        /// so it never repeats.
        /// </summary>
        private DispatcherTimer initTimer;

        /// <summary>
        /// Started in InitTimer_Tick. The next two timers are created there too, but only the step
        /// before each one starts it on success, which is what chains the steps.
        /// </summary>
        private DispatcherTimer checkGatewayTimer;
        private DispatcherTimer installGatewayTimer;
        private DispatcherTimer installCcpTimer;

        public static bool DEBUG_MODE = false;

        /// <summary>
        /// The same list object the previous window filled. Each item must be a ListBoxItem whose
        /// Tag is a CdrPathDto and whose Content is a CheckBox, or the casts in ReleaseCcpFiles
        /// throw and the release fails.
        /// </summary>
        private ListBox ListCdrVersion;

        private string currentVersion;

        /// <summary>
        /// Name of the empty marker file that CreateAvatarTipFile writes into three separate
        /// folders.
        /// </summary>
        private readonly string AVATAR_TIP_FILE_NAME = "ccp_avatar_tip.txt";

        /// <summary>
        /// Holds the install event file and the install flag file. Both writers create it on
        /// demand, because it sits below the cache folder rather than in the list CreateAllFolders
        /// makes.
        /// </summary>
        private string installEventDir = CcpPathConstant.CCP_CACHE_PATH + "\\install_event";

        // 挑错信息
        string antiwareSoftMsg = "解决办法 ↓：\n\n1. 检查是否正在运行【360安全卫士】等杀毒软件，请临时退出或永久卸载；\n2. 检查是否正在运行各类【电脑管家】，请临时退出或卸载；\n3. 检查【Windows安全中心】是否开启了实时防护，请关闭。\n\n云插件需要通过本地网关访问网络，为了方便您使用插件，推荐安装火绒安全（www.huorong.cn），内存占用低，不会误报病毒，更省心。";


        /// <summary>
        /// Keeps a reference to the caller's version list; its items and check states are read only
        /// later, in step 3.
        /// </summary>
        public FrmInstallStatus(ListBox ListCdrVersion)
        {
            InitializeComponent();

            this.ListCdrVersion = ListCdrVersion;

            // 记录日志
            LogUtil.LogMessage("进入安装进度显示界面");

            currentVersion = AppManager.currentVersion;
            lblVersion.Content = "版本：" + currentVersion;
        }

        /// <summary>
        /// The window has no system title bar, so this handler gives it a drag area. DragMove is
        /// called only while the left button is down, since it throws otherwise.
        /// </summary>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        /// <summary>
        /// ContentRendered fires after the first layout and render, so the step list is already
        /// visible before the 200 ms timer starts any blocking work on the UI thread.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // 执行初始化
            initTimer = new DispatcherTimer();
            initTimer.Tick += InitTimer_Tick;
            initTimer.Interval = new TimeSpan(0, 0, 0, 0, 200);
            initTimer.Start();
        }


        /// <summary>
        /// Shutdown ends the whole application at whatever step is running, including in the middle
        /// of releasing files.
        /// </summary>
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // 关闭程序
                Application.Current.Shutdown();
            }
            catch (Exception ex)
            {
                MessageBox.Show("关闭发生异常：" + ex.Message);
            }
        }

        /// <summary>
        /// Entry point of the step chain; runs once because the timer is stopped first.
        /// </summary>
        private void InitTimer_Tick(object sender, EventArgs e)
        {
            // 关闭计时器
            initTimer.Stop();

            // 创建文件夹
            if (CreateAllFolders())
            {
                // 开启计时器1
                checkGatewayTimer = new DispatcherTimer();
                // Step 1 is started right away; steps 2 and 3 only get their handlers and
                // intervals here.
                checkGatewayTimer.Tick += CheckGatewayTimer_Tick;
                checkGatewayTimer.Interval = new TimeSpan(0, 0, 0, 0, 200);
                checkGatewayTimer.Start();

                // 开启计时器2
                installGatewayTimer = new DispatcherTimer();
                installGatewayTimer.Tick += InstallGatewayTimer_Tick;
                // Not started here. CheckGatewayTimer_Tick starts it after the gateway check.
                installGatewayTimer.Interval = new TimeSpan(0, 0, 0, 0, 200);

                // 开启计时器3
                installCcpTimer = new DispatcherTimer();
                installCcpTimer.Tick += InstallPluginTimer_Tick;
                installCcpTimer.Interval = new TimeSpan(0, 0, 0, 0, 200);
            }
            else
            {
                // 记录日志
                LogUtil.LogMessage("创建文件夹失败，退出安装程序");
                // CreateAllFolders has already shown its own error by the time this runs, so only
                // a log line is added before exiting.
                Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// 创建所有需要的程序文件夹
        /// </summary>
        /// <returns></returns>
        public static bool CreateAllFolders()
        {
            LogUtil.LogMessage("开始创建所有文件夹...");

            // 处理旧版缓存目录：不存在时创建
            HandleLegacyCacheDir();

            // 如果本地应用根目录不存在，则不继续安装，直接提示用户检查权限
            if (!Directory.Exists(CcpPathConstant.LOCAL_DATA_PATH))
            {
                MsgUtil.Error("本地应用根目录不存在，请检查权限或手动创建：" + CcpPathConstant.LOCAL_DATA_PATH);
                return false;
            }

            // Directory.CreateDirectory also builds any missing parents, so the list order mainly
            // decides which folder is named when creation fails.
            var allFolders = new List<string>
            {
                CcpPathConstant.CCP_PROGRAM_PATH,
                CcpPathConstant.CCP_CACHE_PATH,

                CcpPathConstant.CCP_SYSTEM_PATH,
                CcpPathConstant.CCP_SYSTEM_FIXED_PLUGIN_PATH,
                CcpPathConstant.CCP_SYSTEM_ICON_ROOT_PATH,
                CcpPathConstant.CCP_SYSTEM_PLUGIN_ICON_PATH,

                CcpPathConstant.CCP_USER_PATH,
                CcpPathConstant.CCP_USER_PLUGIN_PATH,
                CcpPathConstant.CCP_USER_PLUGIN_ICON_PATH,
                CcpPathConstant.CCP_USER_PLUGIN_MODULE_PATH,

                CcpPathConstant.CCP_MODULE_PATH,
                CcpPathConstant.CCP_MODULE_COMMON_PATH
            };

            foreach (var folder in allFolders)
            {
                // Existing folders are skipped, so a reinstall leaves them and their contents in
                // place.
                if (!Directory.Exists(folder))
                {
                    try
                    {
                        Directory.CreateDirectory(folder);
                        LogUtil.LogMessage("创建目录：" + folder);
                    }
                    catch (Exception ex)
                    {
                        LogUtil.LogMessage($"目录创建失败：{folder} | {ex}");
                        MsgUtil.Error("无法创建目录：" + folder + "\n" + ex.Message);
                        return false;
                    }
                }
            }

            LogUtil.LogMessage("完成创建所有文件夹");
            return true;
        }

        /// <summary>
        /// 处理旧版缓存目录 C:\ProgramData\AllaVel\CdrCloudPlugin\cache
        /// </summary>
        private static void HandleLegacyCacheDir()
        {
            try
            {
                var legacyCacheDir = @"C:\ProgramData\AllaVel\CdrCloudPlugin\cache";
                if (!Directory.Exists(legacyCacheDir))
                {
                    Directory.CreateDirectory(legacyCacheDir);
                    LogUtil.LogMessage("创建旧版缓存目录：" + legacyCacheDir);
                }
            }
            catch (Exception ex)
            {
                LogUtil.LogMessage("忽略旧版缓存目录错误：" + ex.Message);
            }
        }

        /// <summary>
        /// 步骤1：检查网关服务的运行状况
        /// </summary>
        private void CheckGatewayTimer_Tick(object sender, EventArgs e)
        {
            // 关闭计时器
            checkGatewayTimer.Stop();

            // 异步执行
            Task.Run(() =>
            {
                // 执行操作
                this.Dispatcher.InvokeAsync(() =>
                {
                    // 只执行一次网关状态检查
                    if (!GateWayConstant.IS_GATEWAY_CHECKED)
                    {
                        GatewayHelper.CheckGatewayRunningStatus();
                    }
                    else
                    {
                        // 记录日志
                        LogUtil.LogMessage("⏬跳过检查网关状态，原因：已经执行过检查");
                    }
                    SetOkIcon(imgCheckGateway);

                    itemInstallGateway.Visibility = Visibility.Visible;
                    // Hands control to step 2 on the next 200 ms tick, after the newly shown list
                    // item has had a chance to render.
                    installGatewayTimer.Start();
                });
            });
        }

        /// <summary>
        /// 步骤2：安装网关服务
        /// </summary>
        private void InstallGatewayTimer_Tick(object sender, EventArgs e)
        {
            // 关闭计时器
            installGatewayTimer.Stop();

            try
            {
                // 执行安装
                if (NginxInstallHelper.InstallNginx())
                {
                    SetOkIcon(imgInstallGateway);

                    // 开启下一个动画
                    itemInstallCcp.Visibility = Visibility.Visible;
                    installCcpTimer.Start();
                }
            }
            catch (Exception ex)
            {
                LogUtil.LogMessage("❌安装网关服务发生异常：" + ex.Message);
                MsgUtil.Error("安装网关服务发生异常：" + ex.Message + "\n\n" + antiwareSoftMsg);

                // 记录日志
                LogUtil.LogMessage("退出安装程序");
                Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// 步骤3：释放资源并安装云插件协议
        /// </summary>
        private void InstallPluginTimer_Tick(object sender, EventArgs e)
        {
            // 记录日志
            LogUtil.LogMessage("开始安装云插件程序...");

            // 关闭计时器
            installCcpTimer.Stop();

            // 异步执行
            Task.Run(() =>
            {
                try
                {
                    // 执行操作
                    this.Dispatcher.Invoke(() =>
                    {
                        // 性能统计
                        var stopwatch = Stopwatch.StartNew();

                        // 清理无效缓存
                        DataCleanHelper.CleanProgramData();

                        // 释放项目文件
                        if (!ReleaseCcpFiles())
                        {
                            return;
                        }

                        // 释放SDK
                        ReleaseCcpSdk();

                        // 写入安装日志
                        SuccessInstallEventFile();

                        // 安装标志、设备标志、安装时间
                        SuccessInstallFlagFile();
                        SuccessDeviceIdFile();
                        SuccessInstallTimeFile();

                        try
                        {
                            // 创建开始菜单快捷方式并注册卸载信息
                            var uninstallerExePath = CcpPathConstant.CCP_SYSTEM_PATH + "\\uninstaller.exe";
                            // Relies on ReleaseCcpFiles having already written uninstaller.exe to
                            // this exact path.
                            UninstallRegistryHelper.CreateStartMenuShortcut("超平面云插件", uninstallerExePath, "");
                            UninstallRegistryHelper.AddUninstallEntry(uninstallerExePath, "超平面云插件");
                        }
                        catch (Exception ex)
                        {
                            LogUtil.LogMessage("创建开始菜单快捷方式或注册卸载信息异常：" + ex.Message);
                        }

                        // 保存推荐码到本地
                        ExtractInviteCodeToFile();

                        // 生成头像提示文件
                        CreateAvatarTipFile();

                        // 显示动画
                        SetOkIcon(imgInstallCcp);

                        // 记录日志
                        LogUtil.LogMessage("云插件已全部安装完成。");

                        // 隐藏窗体
                        this.Hide();

                        // 显示 CorelDRAW 云插件安装成功窗口
                        var windowCcpInstallSuccess = new FrmInstallSuccess();
                        windowCcpInstallSuccess.ShowDialog();
                    });
                }
                catch (Exception ex)
                {
                    // 记录日志
                    MsgUtil.Error("安装云插件发生异常：" + ex.Message);
                }
            });
        }

        /// <summary>
        /// 释放程序集内项目文件
        /// </summary>
        private bool ReleaseCcpFiles()
        {
            // 记录日志
            LogUtil.LogMessage("开始安装云插件程序...");

            try
            {
                // 资源前缀
                var prefix = "CdrCloudPlugin.Resources.";

                // 释放图片资源
                ReleaseEmbeddedFile(prefix + "red_dot.png", CcpPathConstant.CCP_SYSTEM_ICON_ROOT_PATH + "\\red_dot.png");
                ReleaseEmbeddedFile(prefix + "red_dot2.png", CcpPathConstant.CCP_SYSTEM_ICON_ROOT_PATH + "\\red_dot2.png");
                ReleaseEmbeddedFile(prefix + "no_pic_100x75.png", CcpPathConstant.CCP_SYSTEM_ICON_ROOT_PATH + "\\no_pic_100x75.png");
                ReleaseEmbeddedFile(prefix + "icon_default_ccp_icon_25x25.png", CcpPathConstant.CCP_SYSTEM_ICON_ROOT_PATH + "\\icon_default_ccp_icon_25x25.png");

                ReleaseEmbeddedFile(prefix + "icon_info.png", CcpPathConstant.CCP_SYSTEM_ICON_ROOT_PATH + "\\icon_info.png");
                ReleaseEmbeddedFile(prefix + "icon_warning.png", CcpPathConstant.CCP_SYSTEM_ICON_ROOT_PATH + "\\icon_warning.png");
                ReleaseEmbeddedFile(prefix + "icon_error.png", CcpPathConstant.CCP_SYSTEM_ICON_ROOT_PATH + "\\icon_error.png");
                ReleaseEmbeddedFile(prefix + "icon_logo.png", CcpPathConstant.CCP_SYSTEM_ICON_ROOT_PATH + "\\icon_logo.png");
                ReleaseEmbeddedFile(prefix + "icon_miniapp_25x25.png", CcpPathConstant.CCP_SYSTEM_ICON_ROOT_PATH + "\\icon_miniapp_25x25.png");
                ReleaseEmbeddedFile(prefix + "icon_zalrovan_25x25.png", CcpPathConstant.CCP_SYSTEM_ICON_ROOT_PATH + "\\icon_zalrovan_25x25.png");

                // 作者头像
                ReleaseEmbeddedFile(prefix + "author_avatar_1.png", CcpPathConstant.CCP_SYSTEM_ICON_ROOT_PATH + "\\author_avatar_1.png");
                ReleaseEmbeddedFile(prefix + "author_avatar_1278976792597786625.png", CcpPathConstant.CCP_SYSTEM_ICON_ROOT_PATH + "\\author_avatar_1278976792597786625.png");
                ReleaseEmbeddedFile(prefix + "author_avatar_1575324338889306112.png", CcpPathConstant.CCP_SYSTEM_ICON_ROOT_PATH + "\\author_avatar_1575324338889306112.png");
                ReleaseEmbeddedFile(prefix + "author_avatar_1305860781900013570.png", CcpPathConstant.CCP_SYSTEM_ICON_ROOT_PATH + "\\author_avatar_1305860781900013570.png");
                ReleaseEmbeddedFile(prefix + "author_avatar_1354495717351309314.png", CcpPathConstant.CCP_SYSTEM_ICON_ROOT_PATH + "\\author_avatar_1354495717351309314.png");
                ReleaseEmbeddedFile(prefix + "author_avatar_1204571601505538050.png", CcpPathConstant.CCP_SYSTEM_ICON_ROOT_PATH + "\\author_avatar_1204571601505538050.png");

                // 作者微信二维码
                ReleaseEmbeddedFile(prefix + "author_wechat_qrcode_1.jpg", CcpPathConstant.CCP_SYSTEM_ICON_ROOT_PATH + "\\author_wechat_qrcode_1.jpg");
                ReleaseEmbeddedFile(prefix + "author_wechat_qrcode_1278976792597786625.jpg", CcpPathConstant.CCP_SYSTEM_ICON_ROOT_PATH + "\\author_wechat_qrcode_1278976792597786625.jpg");
                ReleaseEmbeddedFile(prefix + "author_wechat_qrcode_1575324338889306112.jpg", CcpPathConstant.CCP_SYSTEM_ICON_ROOT_PATH + "\\author_wechat_qrcode_1575324338889306112.jpg");
                ReleaseEmbeddedFile(prefix + "author_wechat_qrcode_1305860781900013570.jpg", CcpPathConstant.CCP_SYSTEM_ICON_ROOT_PATH + "\\author_wechat_qrcode_1305860781900013570.jpg");
                ReleaseEmbeddedFile(prefix + "author_wechat_qrcode_1354495717351309314.jpg", CcpPathConstant.CCP_SYSTEM_ICON_ROOT_PATH + "\\author_wechat_qrcode_1354495717351309314.jpg");
                ReleaseEmbeddedFile(prefix + "author_wechat_qrcode_1204571601505538050.jpg", CcpPathConstant.CCP_SYSTEM_ICON_ROOT_PATH + "\\author_wechat_qrcode_1204571601505538050.jpg");

                // 释放压缩文件
                var cachedFixedPlugin = CcpPathConstant.CCP_SYSTEM_PATH + "\\ccp_fixed_plugin.zip";
                var cachedPluginIcon = CcpPathConstant.CCP_SYSTEM_PATH + "\\ccp_plugin_icon.zip";
                ReleaseEmbeddedFile(prefix + "ccp_fixed_plugin.zip", cachedFixedPlugin);
                ReleaseEmbeddedFile(prefix + "ccp_plugin_icon.zip", cachedPluginIcon);

                // 解压文件
                ZipFile.ExtractToDirectory(cachedFixedPlugin, CcpPathConstant.CCP_SYSTEM_FIXED_PLUGIN_PATH + "\\");
                ZipFile.ExtractToDirectory(cachedPluginIcon, CcpPathConstant.CCP_SYSTEM_PLUGIN_ICON_PATH + "\\");

                // 清理缓存
                FileUtil.TryDeleteFile(cachedFixedPlugin);
                FileUtil.TryDeleteFile(cachedPluginIcon);

                // 释放默认CCP图标文件
                ReleaseEmbeddedFile(prefix + "default_ccp_icon.ccpicon", CcpPathConstant.CCP_SYSTEM_PLUGIN_ICON_PATH + "\\default_ccp_icon.ccpicon");

                // 释放uninstaller.exe
                ReleaseEmbeddedFile(prefix + "uninstaller.exe", CcpPathConstant.CCP_SYSTEM_PATH + "\\uninstaller.exe");

                // 释放update.exe
                ReleaseAndValidateEmbeddedFile(prefix + "update.exe", CcpPathConstant.CCP_SYSTEM_PATH + "\\update.exe");

                // 释放工具.exe
                ReleaseEmbeddedFile(prefix + "超平面CDR诊断工具.exe", CcpPathConstant.CCP_SYSTEM_PATH + "\\超平面CDR诊断工具.exe");

                // 释放7z.exe 和 7z.dll
                ReleaseAndValidateEmbeddedFile(prefix + "7z.exe", CcpPathConstant.CCP_MODULE_COMMON_PATH + "\\7z.exe");
                ReleaseAndValidateEmbeddedFile(prefix + "7z.dll", CcpPathConstant.CCP_MODULE_COMMON_PATH + "\\7z.dll");

                // Collects every plugin folder that exists after its version is processed; the
                // list is later written by WriteCcpInstallDir.
                var cdrAddonsPath = new List<string>();

                // Visits every version, checked or not, because unchecked versions can still
                // contribute an existing folder below.
                for (var i = 0; i < ListCdrVersion.Items.Count; ++i)
                {
                    // cdr版本列表
                    var item = (ListBoxItem)ListCdrVersion.Items[i];
                    var cdrInfo = (CdrPathDto)item.Tag;

                    var cdrVersionName = cdrInfo.name;           // CDR版本名称
                    var cdrProgramPath = cdrInfo.programPath;    // CDR根路径

                    // 兼容老安装路径
                    var ccpFolderName = CcpPathConstant.CCP_FOLDER_NAME;
                    // Paths ending in Addons keep the older folder name. For example,
                    // "D:\App\Addons" yields "D:\App\Addons\CdrCloudPlugin", while any other root
                    // gets CCP_FOLDER_NAME appended instead.
                    if (cdrProgramPath.EndsWith("\\Addons", StringComparison.OrdinalIgnoreCase) ||
                        cdrProgramPath.EndsWith("/Addons", StringComparison.OrdinalIgnoreCase))
                    {
                        ccpFolderName = "CdrCloudPlugin";
                    }

                    var ccpPluginPath = Path.Combine(cdrProgramPath, ccpFolderName); // CCP插件路径

                    // 是否选择安装了CorelDraw?
                    var checkBox = (CheckBox)item.Content;
                    var isChecked = checkBox.IsChecked;
                    // A null IsChecked, the indeterminate third state of the check box, is treated
                    // the same as unchecked.
                    if (isChecked != null)
                    {
                        if (isChecked.Value)
                        {
                            // 记录日志
                            LogUtil.LogMessage("开始安装云插件程序到 " + cdrVersionName + "，CDR根路径：" + cdrProgramPath + "，插件路径：" + ccpPluginPath);

                            // 释放文件
                            try
                            {
                                // 尝试删除并赋权目录
                                FolderUtil.TryDeleteFolder(ccpPluginPath);
                                FolderUtil.EnableDirectoryAccess(ccpPluginPath);

                                // 创建CCP文件夹
                                Directory.CreateDirectory(ccpPluginPath);

                                // 创建目录后再给予权限
                                FolderUtil.EnableDirectoryAccess(ccpPluginPath);

                                // 插件适配AppUI
                                ReleaseEmbeddedFile(prefix + "AppUI.xslt", ccpPluginPath + "\\AppUI.xslt");

                                // 插件适配CorelDRAW应用程序
                                ReleaseEmbeddedFile(prefix + "CorelDrw.addon", ccpPluginPath + "\\CorelDrw.addon");

                                // 云插件依赖文件
                                ReleaseEmbeddedFile(prefix + "D76FEFD27BC84FBD90483B30E9BD7230.dll", ccpPluginPath + "\\D76FEFD27BC84FBD90483B30E9BD7230.dll");
                                ReleaseEmbeddedFile(prefix + "GongSolutions.WPF.DragDrop.dll", ccpPluginPath + "\\GongSolutions.WPF.DragDrop.dll");
                                ReleaseEmbeddedFile(prefix + "AllaVel.CdrCloudPlugin.Sdk.dll", ccpPluginPath + "\\AllaVel.CdrCloudPlugin.Sdk.dll");
                                ReleaseEmbeddedFile(prefix + "Newtonsoft.Json.dll", ccpPluginPath + "\\Newtonsoft.Json.dll");
                                ReleaseEmbeddedFile(prefix + "NLog.dll", ccpPluginPath + "\\NLog.dll");
                                ReleaseEmbeddedFile(prefix + "zxing.dll", ccpPluginPath + "\\zxing.dll");

                                // 插件适配UserUI
                                ReleaseEmbeddedFile(prefix + "UserUI.xslt", ccpPluginPath + "\\UserUI.xslt");
                            }
                            catch (Exception ex)
                            {
                                MsgUtil.Error("无法安装云插件到 " + cdrVersionName + "，请检查当前电脑用户是否有该路径的写入权限：" + cdrProgramPath + "，异常消息：" + ex.Message +
                                    "，解决办法：请尝试右键点击云插件安装程序，选择【以管理员身份运行...】或者直接使用超级管理员用户。");
                            }
                        }
                    }

                    // 保存已安装Addon插件路径
                    if (Directory.Exists(ccpPluginPath))
                    {
                        cdrAddonsPath.Add(ccpPluginPath);
                    }
                }

                // 保存安装路径
                WriteCcpInstallDir(cdrAddonsPath);

                // 释放成功
                return true;
            }
            catch (Exception e)
            {
                LogUtil.LogMessage("安装云插件程序异常：" + e.Message);
                MsgUtil.Error("安装云插件核心资源失败：" + e.Message);
                return false;
            }
        }

        /// <summary>
        /// 释放SDK
        /// </summary>
        private void ReleaseCcpSdk()
        {
            try
            {
                // 写死绝对路径，确保使用最新的SDK
                var cdrSdkPath = "P:\\zalrovan\\assets\\cdr-cloud-plugin-projects\\_sdk\\AllaVel.CdrCloudPlugin.Sdk.dll";

                // 检查文件是否存在
                if (File.Exists(cdrSdkPath))
                {
                    // 记录日志
                    LogUtil.LogMessage("开始安装云插件SDK（仅限Zebe本机）...");

                    // 释放SDK文件
                    var prefix = "CdrCloudPlugin.Resources.";
                    var assemblyFile = prefix + "AllaVel.CdrCloudPlugin.Sdk.dll";
                    ReleaseEmbeddedFile(assemblyFile, cdrSdkPath);
                }
            }
            catch (Exception ex)
            {
                LogUtil.LogMessage("安装云插件SDK异常：" + ex.Message);
            }
        }

        /// <summary>
        /// 写入CCP安装目录数据
        /// </summary>
        /// <param name="cdrAddonsPath"></param>
        private void WriteCcpInstallDir(List<string> cdrAddonsPath)
        {
            try
            {
                // 记录日志
                LogUtil.LogMessage("开始写入云插件安装目录...");

                // With an empty list, nothing is written and any earlier file stays as it was.
                if (cdrAddonsPath.Count > 0)
                {
                    // 将列表（List<string>）转换为换行分隔的字符串
                    var installedPaths = string.Join("\n", cdrAddonsPath);
                    File.WriteAllText(CcpPathConstant.CCP_SYSTEM_PATH + "\\ccp_addon_installed_path.txt", installedPaths);
                }
            }
            catch (Exception ex)
            {
                LogUtil.LogMessage("写入云插件安装目录异常：" + ex.Message);
            }
        }

        /// <summary>
        /// 写入安装成功日志
        /// </summary>
        private void SuccessInstallEventFile()
        {
            // 记录日志
            LogUtil.LogMessage("开始写入安装日志文件...");
            try
            {
                // 设备信息
                var machineCode = AppManager.machineCode;
                var machineName = AppManager.machineName;
                var appVersion = AppManager.currentVersion;
                var osUser = AppManager.osUser;
                var osVersion = AppManager.osVersion;
                var osName = AppManager.osName;
                var osBit = AppManager.osBit;
                var osUserIsAdmin = AppManager.osUserIsAdmin;
                var screenWidth = AppManager.screenWidth;
                var screenHeight = AppManager.screenHeight;

                // 构造Json结构
                var json = "{"
                    + "\"machineCode\":\"" + machineCode + "\","
                    + "\"deviceName\":\"" + machineName + "\","
                    + "\"appVersion\":\"" + appVersion + "\","
                    + "\"osName\":\"" + osName + "\","
                    + "\"osVersion\":\"" + osVersion + "\","
                    + "\"osBit\":\"" + osBit + "\","
                    + "\"osUser\":\"" + osUser + "\","
                    + "\"osUserIsAdmin\":\"" + (osUserIsAdmin ? "Y" : "N") + "\","
                    + "\"screenWidth\":\"" + screenWidth + "\","
                    + "\"screenHeight\":\"" + screenHeight + "\","
                    + "\"installTime\":\"" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\""
                    + "}";

                // 三次Base64编码
                var base64 = Base64Util.Base64Encode(Base64Util.Base64Encode(Base64Util.Base64Encode(json)));

                // 确保目录存在
                FolderUtil.SafeCreateDirectory(installEventDir);

                // 定义目标文件路径
                var destFile = Path.Combine(installEventDir, "ccp_install_event.txt");

                // 直接覆盖写入文件
                File.WriteAllText(destFile, base64);
            }
            catch (Exception ex)
            {
                // 记录日志
                LogUtil.LogMessage("写入安装日志文件异常：" + ex.Message);
            }
        }

        /// <summary>
        /// 保存安装标志文件，记录最后一次安装时间
        /// </summary>
        private void SuccessInstallFlagFile()
        {
            try
            {
                // 记录日志
                LogUtil.LogMessage("开始写入安装标志文件...");
                FolderUtil.SafeCreateDirectory(installEventDir);
                // The millisecond count is written as plain decimal text; adding an empty string
                // is what turns the number into a string.
                File.WriteAllText(installEventDir + "\\ccp_install_flag.txt", DateTimeUtil.CurrentTimeMillis() + "");
            }
            catch (Exception ex)
            {
                // 记录日志
                LogUtil.LogMessage("写入安装标志文件异常：" + ex.Message);
            }
        }

        /// <summary>
        /// 保存设备指纹文件
        /// </summary>
        private void SuccessDeviceIdFile()
        {
            try
            {
                // 记录日志
                LogUtil.LogMessage("开始写入设备标志文件...");

                var machineCode = AppManager.machineCode;
                var machineCodeFileName = "ccp_m_e8c8d3ffa2e44a12809539bf67d33485.txt";

                var machineCodeFilePath = $"{CcpPathConstant.CCP_SYSTEM_PATH}\\{machineCodeFileName}";

                try
                {
                    // 写入新设备标志文件
                    File.WriteAllText(machineCodeFilePath, machineCode);
                }
                catch (Exception ex)
                {
                    // 记录日志
                    LogUtil.LogMessage("写入设备标志文件异常：" + ex.Message);
                }
            }
            catch (Exception ex)
            {
                // 记录日志
                LogUtil.LogMessage("写入设备标志文件异常：" + ex.Message);
            }
        }

        /// <summary>
        /// 保存安装时间文件
        /// 日期格式：yyyy-MM-dd HH:mm:ss
        /// </summary>
        private void SuccessInstallTimeFile()
        {
            try
            {
                // 记录日志
                LogUtil.LogMessage("开始写入安装时间文件...");

                var installTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                var installTimePath = $"{CcpPathConstant.CCP_SYSTEM_PATH}\\A3F8FAA0C1D847DA935A5D43F1885480.t";
                File.WriteAllText(installTimePath, installTime);
            }
            catch (Exception ex)
            {
                // 记录日志
                LogUtil.LogMessage("写入安装时间文件异常：" + ex.Message);
            }
        }

        /// <summary>
        /// 保存安装程序自带的推荐码文件到当前设备
        /// </summary>
        private void ExtractInviteCodeToFile()
        {
            try
            {
                // 记录日志
                LogUtil.LogMessage("开始写入推荐码文件...");

                // 提取安装程序自身所在目录，判断是否包含推荐码文件
                var installerExePath = Process.GetCurrentProcess().MainModule.FileName;
                var dirInfo = new DirectoryInfo(installerExePath.Substring(0, installerExePath.LastIndexOf("\\")));

                if (dirInfo.Exists)
                {
                    // Only the first matching file is used. GetFiles does not promise any order,
                    // so with several .rcode files the one chosen is not fixed.
                    var rcodeFiles = dirInfo.GetFiles("*.rcode");
                    if (rcodeFiles != null && rcodeFiles.Length > 0)
                    {
                        var rcodeFile = rcodeFiles[0];
                        var targetPath = CcpPathConstant.CCP_SYSTEM_PATH + "\\" + rcodeFile.Name;

                        // 复制到ccp文件夹内
                        File.Copy(rcodeFile.FullName, targetPath, true);
                        LogUtil.LogMessage($"已写入推荐码文件：{targetPath}");
                    }
                    else
                    {
                        LogUtil.LogMessage("未找到任何推荐码文件，跳过写入。");
                    }
                }
            }
            catch (Exception ex)
            {
                // 记录日志
                LogUtil.LogMessage("写入推荐码文件异常：" + ex.Message);
            }
        }

        /// <summary>
        /// 生成头像提示文件
        /// </summary>
        private void CreateAvatarTipFile()
        {
            // 在临时目录、公共文档和我的文档中生成空的提示文件
            var tempPath = Path.GetTempPath();
            var docPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
            var myPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            try { File.WriteAllText(Path.Combine(tempPath, AVATAR_TIP_FILE_NAME), string.Empty); } catch { }
            try { File.WriteAllText(Path.Combine(docPath, AVATAR_TIP_FILE_NAME), string.Empty); } catch { }
            try { File.WriteAllText(Path.Combine(myPath, AVATAR_TIP_FILE_NAME), string.Empty); } catch { }
        }

        /// <summary>
        /// The relative URI is resolved against the application, so the icon must be included as a
        /// resource under that path.
        /// </summary>
        private void SetOkIcon(Image img)
        {
            img.Source = new BitmapImage(new Uri("Resources/icon_ok_16x16.png", UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// Copies one manifest resource to a file path, replacing any existing file. A missing
        /// resource throws FileNotFoundException, and the parent folder must already exist.
        /// </summary>
        private static void ReleaseEmbeddedFile(string resource, string path)
        {
            var sourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resource)
                               ?? throw new FileNotFoundException("未找到内嵌资源", resource);

            // Disposing the BufferedStream also closes the underlying resource stream.
            using (var stream = new BufferedStream(sourceStream))
            using (var targetStream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                // Copies in 80 KB chunks until Read returns 0. For example, a 200 000 byte
                // resource takes three reads of data (81920, 81920 and 36160 bytes) and a fourth
                // read that returns 0.
                var buffer = new byte[81920];
                int bytesRead;
                while ((bytesRead = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    targetStream.Write(buffer, 0, bytesRead);
                }
                targetStream.Flush();
            }
        }

        /// <summary>
        /// 提取关键程序资源并进行写后校验，确保运行时二进制与安装包内资源一致。
        /// </summary>
        private static void ReleaseAndValidateEmbeddedFile(string resource, string path)
        {
            ReleaseEmbeddedFile(resource, path);
            using (var sourceStream = Assembly.GetExecutingAssembly()
                                      .GetManifestResourceStream(resource))
            using (var targetStream = File.OpenRead(path))
            using (var hash = System.Security.Cryptography.SHA256.Create())
            {
                if (sourceStream == null)
                {
                    throw new FileNotFoundException("未找到内嵌资源", resource);
                }
                var sourceHash = Convert.ToBase64String(hash.ComputeHash(sourceStream));
                // Resets the hash object between the two computations, so the second hash covers
                // only the written file.
                hash.Initialize();
                var targetHash = Convert.ToBase64String(hash.ComputeHash(targetStream));
                // Compares the two Base64 digests exactly, using an ordinal comparison; the
                // success log line is reached only when they match.
                if (!string.Equals(sourceHash, targetHash, StringComparison.Ordinal))
                {
                    throw new InvalidDataException("资源释放后校验不一致：" + Path.GetFileName(path));
                }
            }
            LogUtil.LogMessage("核心资源释放并校验成功：" + path);
        }
    }
}
