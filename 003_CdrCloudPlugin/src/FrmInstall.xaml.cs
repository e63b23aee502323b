/*
 * Builds the list of installable CDR versions and starts the install from the checked ones.
 * LoadCdrList merges executable paths from the registry and from a disk finder, drops duplicates,
 * missing files and versions below minVersion, and fills ListCdrVersion with one checkbox item per
 * version, sorted by major version. Each item keeps its CdrPathDto in the ListBoxItem Tag and its
 * program folder in the CheckBox Tag. CheckInstall and FrmInstallStatus read those tags later.
 * Items can also be added by hand or rescanned, and GotoNextStep checks the choice before hiding
 * this window and opening the status dialog modally.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmInstall.xaml 的交互逻辑
    /// </summary>
    public partial class FrmInstall : Window
    {
        /// <summary>
        /// Minimum product version accepted. Loading, manual adding and CheckInstall all compare
        /// against it, and only a result of -1 from CompareVersions counts as too old.
        /// </summary>
        private static string minVersion = "17.4.0.887";
        /// <summary>
        /// When true, the window runs GotoNextStep by itself once the list has loaded, without
        /// waiting for a click.
        /// </summary>
        private bool autoRun;
        public FrmInstall(bool autoRun)
        {
            // The path hint stays hidden until LoadCdrList finds at least one version to show.
            InitializeComponent();
            this.autoRun = autoRun;
            lblTip.Visibility = Visibility.Collapsed;
            lblVersion.Content = "版本：" + AppManager.currentVersion;
        }

        /// <summary>
        /// 窗体渲染完成时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // The select-all handlers are attached only after the window is rendered, so nothing
            // that runs before this point can fire them.
            chkAll.Checked += ChkAll_Checked;
            chkAll.Unchecked += ChkAll_Unchecked;
            // 等待50毫秒，让界面显示稳定，再加载CDR列表
            DispatcherUtil.Delay(50);
            // Reads the cached finder results (forceScan false). Only the rescan button forces a
            // fresh disk scan.
            LoadCdrList(false);
            // On auto-run the same checks as the install button apply. If CheckInstall fails, an
            // error is shown and the window stays open.
            if (autoRun)
            {
                DispatcherUtil.Delay(500);
                GotoNextStep();
            }
        }

        /// <summary>
        /// Queues the real work on the window's dispatcher, so the method returns before the list is
        /// filled; the list, with any loading row, is cleared only when the results are in. Paths
        /// come first from the registry, then from the finder. When forceScan is true, the cached
        /// finder set is replaced by a new parallel scan, which can block the UI while it runs.
        /// </summary>
        private void LoadCdrList(bool forceScan)
        {
            LogUtil.LogMessage("开始加载本机安装的 CorelDRAW 软件列表");
            this.Dispatcher.InvokeAsync(() =>
            {
                // HashSet uses case-sensitive string equality by default, so the loops below
                // compare lowercased text before adding. For example, "C:\A\x.exe" and
                // "c:\a\X.EXE" count as one path.
                HashSet<string> cdrExePathSet = new HashSet<string>();
                // 使用注册表查询大多数CDR，但是有一部分cdr通过注册表无法获取到，又使用指定的那几个目录进行查询。
                HashSet<string> exeList = CdrUtil.GetCdrExeList();
                // 先整理搜索结果
                LogUtil.LogMessage("搜索注册表找到的CDR程序路径：" + String.Join(",", exeList));
                // Registry paths go in first. A case-only duplicate keeps the spelling that was
                // seen first.
                foreach (var path in exeList)
                {
                    bool exist = false;
                    foreach (var exePath in cdrExePathSet)
                    {
                        if (exePath.ToLower().Equals(path.ToLower()))
                        {
                            exist = true;
                            break;
                        }
                    }
                    if (!exist)
                    {
                        cdrExePathSet.Add(path);
                    }
                }
                // 通过快速磁盘扫描的方式获取到额外的CDR的安装路径
                var findPaths = AppManager.cdrFinder.GetCdrPathList();
                if (forceScan)
                {
                    findPaths = new HashSet<string>(CorelDRAWFinder.FindCorelDRAWPathsParallel().FoundPaths);
                }
                // Finder paths are merged with the same case-insensitive test, so a path already
                // found in the registry is not added twice.
                if (findPaths.Count > 0)
                {
                    // 将结果进行合并过滤
                    foreach (var path in findPaths)
                    {
                        // 先判断是否已经存在相同的路径，如果不存在，进行添加
                        bool exist = false;
                        foreach (var exePath in cdrExePathSet)
                        {
                            if (exePath.ToLower().Equals(path.ToLower()))
                            {
                                exist = true;
                                break;
                            }
                        }
                        if (!exist)
                        {
                            cdrExePathSet.Add(path);
                        }
                    }
                }
                // 添加到UI列表
                Dictionary<ListBoxItem, int> cdrListItemDic = new Dictionary<ListBoxItem, int>();
                // Each path must exist, carry a non-empty product version and not be below
                // minVersion, or it is skipped. Skipped paths write log lines only.
                foreach (var exePath in cdrExePathSet)
                {
                    LogUtil.LogMessage("已读取到 CorelDRAW 软件路径：" + exePath);
                    FileInfo file = new FileInfo(exePath);
                    if (file.Exists)
                    {
                        FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(exePath);
                        if (versionInfo != null)
                        {
                            // 版本信息
                            int version = versionInfo.ProductMajorPart;

                            // ProductVersion can be null, and the ?? turns that into an empty
                            // string so the empty check skips the entry instead of comparing null.
                            string productVersion = versionInfo.ProductVersion ?? "";
                            if (!string.IsNullOrEmpty(productVersion))
                            {
                                int compareResult = VersionCompareUtil.CompareVersions(productVersion, minVersion);
                                if (compareResult == -1)
                                {
                                    LogUtil.LogMessage("版本 " + productVersion + "，小于最低版本：" + minVersion + "，该版本不能安装云插件，跳过。");
                                    continue;
                                }
                                // The label comes from the major version part plus the 32- or
                                // 64-bit suffix. The program folder is everything before the last
                                // backslash of the exe path.
                                string displayName = GetCdrShowName(exePath, version, productVersion);
                                // For "D:\S\Programs64\x.exe", programPath is "D:\S\Programs64". A
                                // path without a backslash would make LastIndexOf return -1, and
                                // Substring would throw.
                                string programPath = exePath.Substring(0, exePath.LastIndexOf("\\"));
                                CdrPathDto cdrPath = new CdrPathDto();
                                cdrPath.name = displayName;
                                cdrPath.exePath = exePath;
                                cdrPath.programPath = programPath;
                                ListBoxItem listBoxItem = CreateCdrListBoxItem(cdrPath);
                                // Keyed by the new ListBoxItem, so two paths with the same major
                                // version both stay. The value is only used to sort.
                                cdrListItemDic.Add(listBoxItem, version);
                            }
                        }
                    }
                }
                // 每次加载，先清空列表
                ListCdrVersion.Items.Clear();
                if (cdrListItemDic.Count > 0)
                {
                    // 按照版本升序排序
                    var dicSortAsc = cdrListItemDic.OrderBy(kvp => kvp.Value).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
                    // OrderBy is stable, so versions with the same major number keep their merge
                    // order. Only the first item keeps the 5-pixel top margin from
                    // CreateCdrListBoxItem; later items get a zero top margin.
                    int itemNumber = 1;
                    foreach (var kvp in dicSortAsc)
                    {
                        ListBoxItem item = kvp.Key;
                        if (itemNumber > 1)
                        {
                            item.Margin = new Thickness(5, 0, 5, 0);
                        }
                        this.ListCdrVersion.Items.Add(item);
                        itemNumber++;
                    }
                    lblTip.Visibility = Visibility.Visible;
                }
                DispatcherUtil.Delay(100);

                // Items only come from the loop above. This branch enables install exactly when at
                // least one acceptable version was found.
                if (ListCdrVersion.Items != null && ListCdrVersion.Items.Count > 0)
                {
                    btnInstall.IsEnabled = true;
                    btnInstall.Foreground = CcpColorConstant.WHITE;
                    // 判断 CDR列表长度 和 默认选中的个数，如果相同，将 chkAll 设置为 true。这里是因为如果循环 Add 会触发 chk_all 的事件，导致闪屏。
                    var chkUiList = WpfWindowUtil.GetChildObjects<CheckBox>(ListCdrVersion, typeof(CheckBox));
                    // Every new item starts checked. When all boxes are checked, chkAll is set,
                    // and its Checked handler then sets every box to true again through
                    // CheckByOption.
                    if (chkUiList != null && chkUiList.Count > 0)
                    {
                        int total = chkUiList.Count;
                        int checkNum = 0;
                        foreach (var chkUi in chkUiList)
                        {
                            if (chkUi.IsChecked.Value)
                            {
                                checkNum++;
                            }
                        }
                        if (total == checkNum)
                        {
                            chkAll.IsChecked = true;
                        }
                    }
                }
                else
                {
                    // With nothing found, the user gets an info box and then a help page on adding
                    // a version by hand. The install button keeps its current state.
                    LogUtil.LogMessage("检测到本机未安装 CorelDRAW X7及以上的版本（或无法通过注册表读取），无法安装云插件。");
                    // 没有CDR弹框
                    MsgUtil.Info("检测到您电脑上可能没有安装 CorelDRAW 软件（X7及以上版本），请先安装软件后才可以安装云插件。如果已经安装，但是没有识别出来，您可以参考文档手动添加。");
                    // 打开帮助页面
                    HttpUrlUtil.OpenUrl("https://www.plugin-docs.example/forward/ccp-manual-select-cdr/index.html");
                }
                // Runs whether or not anything was found: the heading changes and its help button
                // is hidden after the first load.
                lblCdrVersionTip.Content = "选择CDR版本（X7以上）";
                btnCdrVersionHelp.Visibility = Visibility.Collapsed;
            });
        }


        /// <summary>
        /// 打开所在位置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenFileLocation_Click(object sender, RoutedEventArgs e)
        {
            // Walks from the clicked menu entry to its context menu, then to the item it opened
            // on. Any other sender is ignored without a message.
            if (!(sender is MenuItem menuItem)) return;
            if (!(menuItem.Parent is ContextMenu contextMenu)) return;
            if (!(contextMenu.PlacementTarget is ListBoxItem listBoxItem)) return;
            string filePath = string.Empty;
            // Accepts either a plain path string or a CdrPathDto in the Tag. Items built here
            // always carry a CdrPathDto, so exePath is what is used.
            if (listBoxItem.Tag is string)
            {
                filePath = (listBoxItem.Tag as string);
            }
            else if (listBoxItem.Tag is CdrPathDto)
            {
                filePath = (listBoxItem.Tag as CdrPathDto).exePath;
            }
            if (string.IsNullOrEmpty(filePath))
            {
                MsgUtil.Error("没有设置文件路径");
                return;
            }
            try
            {
                if (!File.Exists(filePath) && !Directory.Exists(filePath))
                {
                    MsgUtil.Error($"文件或目录不存在：{filePath}");
                    return;
                }
                // "/select," makes Explorer open the parent folder with the file highlighted. The
                // quotes keep paths with spaces in one argument.
                Process.Start("explorer.exe", "/select," + "\"" + filePath + "\"");
            }
            catch (Exception ex)
            {
                MsgUtil.Error("打开所在位置失败: " + ex.Message);
            }
        }

        /// <summary>
        /// Maps the major version part to a display label and appends a bit-width suffix. A major
        /// part outside 14–27 gets no label, only the suffix.
        /// </summary>
        private static string GetCdrShowName(string exePath, int version, string productVersion)
        {
            string displayName = "CorelDRAW ";
            if (version == 27)
            {
                displayName += "2026";
            }
            if (version == 26)
            {
                displayName += "2025";
            }
            if (version == 25)
            {
                displayName += "2024";
            }

            // 有些 CDR 2024 在 25-2023 的目录中。通过软件版本号区分
            if (productVersion.Contains("24.3"))
            {
                // This label is chosen from the product version text, not from the major part, and
                // takes the place of the 2022 label.
                displayName += "2023";
            }
            else if (version == 24)
            {
                displayName += "2022";
            }
            if (version == 23)
            {
                displayName += "2021";
            }
            if (version == 22)
            {
                displayName += "2020";
            }
            if (version == 21)
            {
                displayName += "2019";
            }
            if (version == 20)
            {
                displayName += "2018";
            }
            if (version == 19)
            {
                displayName += "2017";
            }
            if (version == 18)
            {
                displayName += "X8";
            }
            if (version == 17)
            {
                displayName += "X7";
            }
            if (version == 16)
            {
                displayName += "X6";
            }
            if (version == 15)
            {
                displayName += "X5";
            }
            if (version == 14)
            {
                displayName += "X4";
            }
            // The bit width comes only from the path text. An exe path containing "Programs64" is
            // shown as 64-bit, and every other path as 32-bit.
            if (exePath.Contains("Programs64"))
            {
                displayName = displayName + "（64位）";
            }
            else
            {
                displayName = displayName + "（32位）";
            }
            return displayName;
        }

        /// <summary>
        /// 开始安装
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnInstall_Click(object sender, RoutedEventArgs e)
        {
            GotoNextStep();
        }

        /// <summary>
        /// Runs three checks in order and stops at the first failure with an error box: at least
        /// one box checked, no running instance, and each checked folder still holding a new-enough
        /// exe. Only checked items are tested, so an unchecked stale entry does not block install.
        /// </summary>
        private bool CheckInstall()
        {
            // 前置校验
            // 1. 先判断用户至少选择了一个版本
            int checkNum = 0;
            // Every item is cast to ListBoxItem with a CheckBox as content, so a list that still
            // holds the loading item would throw here; the error surfaces in GotoNextStep's catch.
            foreach (var item in ListCdrVersion.Items)
            {
                var chkUi = (CheckBox)((ListBoxItem)item).Content;
                if (chkUi.IsChecked.HasValue && chkUi.IsChecked.Value)
                {
                    checkNum++;
                }
            }
            if (checkNum == 0)
            {
                MsgUtil.Error("请至少选择一个CDR版本");
                return false;
            }

            // 2. 验证是否有CorelDRW正在运行（如果有的话，后续无法操作CorelDraw的文件）
            if (CdrUtil.IsCdrX7OrLaterRunning())
            {
                MsgUtil.Error("检测到 CorelDRAW 正在运行，请先关闭软件（或结束 CorelDRW.exe 进程）");
                return false;
            }

            // 3. 验证 CDR 主程序文件存在性
            foreach (var item in ListCdrVersion.Items)
            {
                var chkUi = (CheckBox)((ListBoxItem)item).Content;
                if (chkUi.IsChecked.HasValue && chkUi.IsChecked.Value)
                {
                    // The label prefers the DTO name and falls back to the checkbox content text.
                    string cdrLabel = (((ListBoxItem)item).Tag as CdrPathDto)?.name ?? chkUi.Content.ToString();
                    // The exe path is rebuilt from the program folder in the CheckBox Tag, not
                    // taken from the DTO. Removing or moving the exe after the list loaded is
                    // caught here.
                    string fileFullPath = chkUi.Tag.ToString() + "\\CorelDRW.exe";
                    if (!File.Exists(fileFullPath))
                    {
                        MsgUtil.Error("版本 " + cdrLabel + " 无效，未找到 CorelDRW.exe 主程序：" + fileFullPath);
                        return false;
                    }
                    // Re-reads the version from disk so a downgrade since loading is still caught
                    // before install.
                    FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(fileFullPath);
                    string productVersion = versionInfo.ProductVersion;
                    int compareResult = VersionCompareUtil.CompareVersions(productVersion, minVersion);
                    if (compareResult == -1)
                    {
                        MsgUtil.Error("版本 " + cdrLabel + " 对应的CDR版本是" + productVersion + "，小于最低版本：" + minVersion + "，该版本不能安装云插件，请升级你的CDR版本。");
                        return false;
                    }
                }
            }

            // Reached only when every checked item passed.
            return true;
        }

        /// <summary>
        /// 手动添加CDR版本
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LinkAddCdr_Click(object sender, RoutedEventArgs e)
        {
            // Lets the user pick the exe file directly, checks its version, rejects folders
            // already listed and appends a new checked item. All errors end in one error box.
            try
            {
                LogUtil.LogMessage("用户点击了手动添加CDR版本按钮");
                // 打开文件选择对话框
                OpenFileDialog openFile = new OpenFileDialog();
                // The filter accepts only files with that exact name, which is what makes the
                // Replace on the program path below work.
                openFile.Filter = "CorelDRW主程序|CorelDRW.exe";
                bool? openResult = openFile.ShowDialog();
                // GetValueOrDefault treats a cancelled or closed dialog (false or null) as no
                // choice.
                if (openResult.GetValueOrDefault())
                {
                    string filePath = openFile.FileName;
                    if (filePath != null && filePath.Trim().Length > 0)
                    {
                        FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(filePath);
                        if (versionInfo != null)
                        {
                            string productVersion = versionInfo.ProductVersion;
                            int compareResult = VersionCompareUtil.CompareVersions(productVersion, minVersion);
                            if (compareResult == -1)
                            {
                                MsgUtil.Info("您手动选择的版本是：" + productVersion + "，小于最低版本：" + minVersion + "，该版本不能安装云插件，请升级你的CDR版本。");
                                return;
                            }
                            if (productVersion.Contains(".") && int.Parse(productVersion.Substring(0, productVersion.IndexOf("."))) < 17)
                            {
                                MsgUtil.Info("你选择的CDR软件版本（版本号：" + productVersion + "）低于X7，无法使用云插件！");
                                return;
                            }
                        }

                        // Strips the exe name to get the folder used for duplicate checks and for
                        // the CheckBox Tag.
                        string programPath = openFile.FileName.Replace("\\CorelDRW.exe", "");
                        // 新增的时候需要判断是否已经存在该记录
                        for (int i = 0; i < ListCdrVersion.Items.Count; i++)
                        {
                            // Duplicates are matched by program folder ignoring case. The same
                            // folder picked again is refused with an info box naming the existing
                            // entry.
                            CdrPathDto cdrDto = ((ListBoxItem)ListCdrVersion.Items[i]).Tag as CdrPathDto;
                            if (cdrDto != null)
                            {
                                string programPathThis = cdrDto.programPath;
                                if (programPath.Equals(programPathThis, StringComparison.OrdinalIgnoreCase))
                                {
                                    MsgUtil.Info("相同的CDR版本已存在，无需添加：" + cdrDto.name);
                                    return;
                                }
                            }
                        }
                        // DirectoryInfo on the exe path makes Parent the exe's own folder and
                        // Parent.Parent the folder above it. For "D:\Suite X\Programs64\a.exe" the
                        // name becomes "Suite X".
                        DirectoryInfo info = new DirectoryInfo(filePath);
                        DirectoryInfo pInfo = info.Parent.Parent;
                        CdrPathDto cdrPath = new CdrPathDto();
                        cdrPath.name = pInfo.Name;
                        cdrPath.exePath = filePath;
                        cdrPath.programPath = programPath;
                        // Hand-added items are appended at the end, outside the version sort, and
                        // the install button is enabled through the helper.
                        ListBoxItem listBoxItem = CreateCdrListBoxItem(cdrPath);
                        ListCdrVersion.Items.Add(listBoxItem);
                        WpfButtonUtil.EnablePrimaryButton(btnInstall);
                        MsgUtil.Info("已手动添加了CDR版本：" + cdrPath.name + "，所在路径：" + cdrPath.programPath);
                    }
                }
            }
            catch (Exception ex)
            {
                MsgUtil.Error("手动添加CDR版本发生异常：" + ex.Message);
            }
        }

        /// <summary>
        /// Builds one list row: a checkbox whose content is a two-column grid with the name and the
        /// exe path. Both tags that the rest of the window depends on are set here.
        /// </summary>
        private ListBoxItem CreateCdrListBoxItem(CdrPathDto path)
        {
            // The Tag carries the whole DTO; OpenFileLocation_Click and CheckInstall both read it
            // back.
            ListBoxItem listBoxItem = new ListBoxItem
            {
                Tag = path,
                Margin = new Thickness(5, 5, 5, 0),
                VerticalAlignment = VerticalAlignment.Center,
                VerticalContentAlignment = VerticalAlignment.Center
            };
            CheckBox chk = new CheckBox();
            Label nameLabel = new Label();
            nameLabel.Content = path.name;
            nameLabel.VerticalContentAlignment = VerticalAlignment.Center;
            nameLabel.VerticalAlignment = VerticalAlignment.Center;
            nameLabel.SetValue(Grid.RowProperty, 0);
            nameLabel.SetValue(Grid.ColumnProperty, 0);

            Label exePathLabel = new Label();
            exePathLabel.FontSize = 10;
            // 字体颜色：银灰色
            exePathLabel.Foreground = Brushes.Silver;
            exePathLabel.Content = path.exePath;
            exePathLabel.VerticalContentAlignment = VerticalAlignment.Center;
            exePathLabel.VerticalAlignment = VerticalAlignment.Center;
            // 悬浮气泡框
            exePathLabel.ToolTip = path.exePath;
            exePathLabel.SetValue(Grid.RowProperty, 0);
            exePathLabel.SetValue(Grid.ColumnProperty, 1);


            Grid grid = new Grid();
            RowDefinition rowDefinition = new RowDefinition();
            grid.RowDefinitions.Add(rowDefinition);
            ColumnDefinition columnDefinition1 = new ColumnDefinition();
            // The name column is fixed at 155 pixels so the paths line up. The path column takes
            // the remaining width.
            columnDefinition1.Width = new GridLength(155);
            ColumnDefinition columnDefinition2 = new ColumnDefinition();
            grid.ColumnDefinitions.Add(columnDefinition1);
            grid.ColumnDefinitions.Add(columnDefinition2);
            grid.Children.Add(nameLabel);
            grid.Children.Add(exePathLabel);

            chk.Content = grid;
            chk.VerticalAlignment = VerticalAlignment.Center;
            chk.VerticalContentAlignment = VerticalAlignment.Center;
            chk.HorizontalContentAlignment = HorizontalAlignment.Left;
            // CheckInstall joins this folder with the exe name, so it must stay a folder without a
            // trailing separator.
            chk.Tag = path.programPath;
            listBoxItem.Content = chk;
            // Under a program folder ending in "Addons" a fixed folder name is used; otherwise the
            // constant folder name is used. The result only feeds the existence check below, and
            // the box ends up checked on either branch.
            string addonFolderName = CcpPathConstant.CCP_FOLDER_NAME;
            if (path.programPath.EndsWith("\\Addons", StringComparison.OrdinalIgnoreCase) || path.programPath.EndsWith("/Addons", StringComparison.OrdinalIgnoreCase))
            {
                addonFolderName = "CdrCloudPlugin";
            }
            string ccpPath = Path.Combine(path.programPath, addonFolderName);
            if (Directory.Exists(ccpPath))
            {
                chk.IsChecked = true;
            }
            else
            {
                chk.IsChecked = true;
            }
            // Right-click menu with a single entry. OpenFileLocation_Click finds this row again
            // through the menu's PlacementTarget.
            MenuItem menuItem = new MenuItem { Header = "打开所在位置" };
            menuItem.Click += OpenFileLocation_Click;
            ContextMenu contextMenu = new ContextMenu();
            contextMenu.Items.Add(menuItem);
            listBoxItem.ContextMenu = contextMenu;

            return listBoxItem;
        }

        /// <summary>
        /// Swaps the loading panel and the list panel so only one of them is visible.
        /// </summary>
        private void ShowLoading(bool show)
        {
            panelLoading.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
            panelList.Visibility = show ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// The window has no system title bar, so a left-button press anywhere drags it.
        /// </summary>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
                this.DragMove();
        }

        /// <summary>
        /// Ends the whole process at once with Kill, not only this window, so no normal shutdown
        /// code or Closing handlers run.
        /// </summary>
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process currentProcess = Process.GetCurrentProcess();
                currentProcess.Kill();
            }
            catch (Exception ex)
            {
                MsgUtil.Error("关闭发生异常：" + ex.Message);
            }
        }

        #region 全选、全不选
        private void ChkAll_Checked(object sender, RoutedEventArgs e)
        {
            CheckByOption(true);
        }
        private void ChkAll_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckByOption(false);
        }

        /// <summary>
        /// Sets every row's checkbox to the given state. Virtualization is turned off first so that
        /// rows scrolled out of view have generated containers for the visual-tree search to find.
        /// </summary>
        private void CheckByOption(bool check)
        {
            // Declared outside the queued lambda so the restore step inside it can reach the saved
            // setting.
            bool wasVirtualizing;
            try
            {
                // ❗️关键：临时禁用虚拟化
                wasVirtualizing = VirtualizingPanel.GetIsVirtualizing(ListCdrVersion);
                VirtualizingPanel.SetIsVirtualizing(ListCdrVersion, false);
                DispatcherUtil.Delay(50);
                // Background priority lets layout regenerate the containers before the loop runs.
                // Exceptions thrown inside this callback are not caught by the surrounding try.
                this.Dispatcher.BeginInvoke((Action)(() =>
                {
                    var items = ListCdrVersion.Items;
                    if (items != null)
                    {
                        foreach (ListBoxItem listBoxItem in items)
                        {
                            var chkUiList = WpfWindowUtil.GetChildObjects<CheckBox>(listBoxItem, typeof(CheckBox));
                            if (chkUiList != null && chkUiList.Count > 0)
                            {
                                foreach (var chkUi in chkUiList)
                                {
                                    chkUi.IsChecked = check;
                                }
                            }
                        }
                    }
                    // Restores the saved virtualization setting only after all boxes are set.
                    VirtualizingPanel.SetIsVirtualizing(ListCdrVersion, wasVirtualizing);
                }), System.Windows.Threading.DispatcherPriority.Background);
            }
            catch (Exception ex)
            {
                MsgUtil.Error("全选/全不选发生异常：" + ex.Message);
                return;
            }
        }
        #endregion


        private void btnAddCdrHelp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // 打开帮助页面
                HttpUrlUtil.OpenUrl("https://www.plugin-docs.example/forward/ccp-install-help-cdr-version/index.html");
            }
            catch (Exception ex)
            {
                MsgUtil.Error("点击帮助发生异常：" + ex.Message);
                return;
            }
        }

        /// <summary>
        /// Asks for confirmation first, because a forced scan can block the UI for up to about a
        /// minute. Cancel leaves the current list untouched.
        /// </summary>
        private void btnScanCdr_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // 先弹框提示，用户如果确认直接扫描，否则返回
                var result = MessageBox.Show("是否需要智能扫描本地磁盘，获取已安装的 CorelDRAW 软件？\n\n注意：可能会耗时到 0~60 秒，扫描期间界面卡住是正常现象。", "操作确认", MessageBoxButton.OKCancel, MessageBoxImage.Question);
                if (result == MessageBoxResult.Cancel)
                    return;

                // 清空现有项目
                if (ListCdrVersion.Items != null)
                    ListCdrVersion.Items.Clear();

                // 展示loading提示，扫描完成再隐藏掉loading提示
                ListCdrVersion.Items.Add(CreateLoadingItem());
                // The short delay lets the loading row appear. It stays through the scan, until
                // LoadCdrList clears the list to show the results.
                DispatcherUtil.Delay(50);
                LoadCdrList(true);
            }
            catch (Exception ex)
            {
                MsgUtil.Error("刷新列表异常：" + ex.Message);
                return;
            }
        }
        /// <summary>
        /// A row with an icon and a waiting text. Its content is a panel, not a CheckBox, so
        /// CheckInstall cannot handle it.
        /// </summary>
        private ListBoxItem CreateLoadingItem()
        {
            ListBoxItem listBoxItem = new ListBoxItem { Margin = new Thickness(5, 5, 5, 0) };
            WrapPanel panel = new WrapPanel();
            // The icon is loaded by a relative URI from the application's resources and drawn at
            // 16×16 with high-quality scaling.
            Image loadingIcon = new Image
            {
                Source = new BitmapImage(new Uri("Resources/icon_arrow_right_16x16.png", UriKind.Relative)),
                Visibility = Visibility.Visible,
                Width = 16,
                Height = 16,
                Margin = new Thickness(0, 0, 0, 0)
            };
            // 图片缩小显示
            RenderOptions.SetBitmapScalingMode(loadingIcon, BitmapScalingMode.HighQuality);

            Label titleLabel = new Label { Content = "正在加载CDR软件列表，请稍后...", HorizontalContentAlignment = HorizontalAlignment.Center, Foreground = Brushes.Gray };
            panel.Children.Add(loadingIcon);
            panel.Children.Add(titleLabel);
            listBoxItem.Content = panel;
            return listBoxItem;
        }

        /// <summary>
        /// Shared by the install button and auto-run. If CheckInstall fails, it returns early
        /// without hiding the window. Otherwise this window hides and FrmInstallStatus gets the
        /// ListBox itself, reading the checked rows from it.
        /// </summary>
        private void GotoNextStep()
        {
            try
            {
                LogUtil.LogMessage("用户点击了安装按钮");

                // 先做检查：CDR版本是否符合要求
                if (!CheckInstall())
                {
                    return;
                }
                // 隐藏当前窗体，打开下一个状态显示的窗体
                this.Hide();
                FrmInstallStatus statusWindow = new FrmInstallStatus(ListCdrVersion);
                // ShowDialog blocks until the status window closes, so the finally block runs only
                // after that.
                statusWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                MsgUtil.Error("安装发生异常：" + ex.Message);
                return;
            }
            finally
            {
                // Runs on every path, including a failed check: the loading panel is hidden and
                // the install button is enabled again.
                ShowLoading(false);
                WpfButtonUtil.EnablePrimaryButton(btnInstall);
            }
        }

        /// <summary>
        /// Opens the same help page as btnAddCdrHelp_Click. A failure to open it shows an error
        /// box.
        /// </summary>
        private void btnCdrVersionHelp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // 打开帮助页面
                HttpUrlUtil.OpenUrl("https://www.plugin-docs.example/forward/ccp-install-help-cdr-version/index.html");
            }
            catch (Exception ex)
            {
                MsgUtil.Error("点击帮助发生异常：" + ex.Message);
                return;
            }
        }
    }
}
