/*
 * Creates and renames plugin groups and refreshes the group list shown in GroupList. Both query
 * methods clear the group-list cache and build a DataLoadExecutor around
 * PluginCacheUtil.GetPluginGroupList, whose callback binds a new ObservableCollection of the
 * result. Each then runs it and shows GroupListPanel once the wait is done. BakGroup and
 * modifyGroup each send one synchronous MemberClient call under the loading indicator. On any code
 * other than "200" they show the translated server message; on success they reload the list
 * through queryDataWithoutLoading.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using CdrCloudPlugin.Sdk.Member.Plugin.Dto.Input;
using CdrCloudPlugin.Sdk.Member.Plugin.Dto.Output;
using CdrCloudPlugin.Sdk.Member.PluginGroup.Dto.Input;
using Application = System.Windows.Application;
using Button = System.Windows.Controls.Button;
using Color = System.Windows.Media.Color;
using ComboBox = System.Windows.Controls.ComboBox;
using Control = System.Windows.Controls.Control;
using ListViewItem = System.Windows.Controls.ListViewItem;
using MessageBox = System.Windows.MessageBox;
using Point = System.Windows.Point;
using TextBox = System.Windows.Controls.TextBox;
using UserControl = System.Windows.Controls.UserControl;
using Window = System.Windows.Window;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmAddGroup.xaml 的交互逻辑
    /// </summary>
    public partial class FrmAddGroup : Window
    {
        /// <summary>
        /// Receives the renamed group from modifyGroup. When null, renames are not reported.
        /// </summary>
        private Func<MemberCdrCloudPluginGroupDto, bool> propertyHasChanged = null;

        /// <summary>
        /// The group being renamed; null when the window adds a new group.
        /// </summary>
        private MemberCdrCloudPluginGroupDto group;

        public FrmAddGroup()
        {
            InitializeComponent();
            queryData();
        }

        public FrmAddGroup(MemberCdrCloudPluginGroupDto group, Func<MemberCdrCloudPluginGroupDto, bool> propertyHasChanged) : this()
        {
            this.group = group;
            this.propertyHasChanged = propertyHasChanged;
            this.GroupNameBox.Text = group.groupName;
        }

        private void ConfirmButton_Click(object sender, RoutedEventArgs e)
        {
            if (group == null)
            {
                BakGroup();
            }
            else
            {
                modifyGroup(group);
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void GroupList_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (this.GroupList.SelectedItem is MemberPluginGroupListApiOutListDto item)
            {
                var selected = new MemberCdrCloudPluginGroupDto { groupId = item.groupId, groupName = item.groupName };
                new FrmAddGroup(selected, (renamed) =>
                {
                    queryDataWithoutLoading();
                    return true;
                }).Show();
            }
        }

        public void queryDataWithoutLoading()
        {
            PluginCacheUtil.ClearPluginGroupListCache();
            DataLoadExecutor<MemberPluginGroupListApiInputDto, MemberPluginGroupListApiOutDto> executor = new DataLoadExecutor<MemberPluginGroupListApiInputDto, MemberPluginGroupListApiOutDto>(
                PluginCacheUtil.GetPluginGroupList,
                null,
                this.GroupListPanel,
                (listApiOut) =>
                {
                    // Rejects a null or empty list, so an empty reply leaves the previous
                    // GroupList items in place.
                    if (listApiOut.list != null && listApiOut.list.Count > 0)
                    {
                        this.GroupList.ItemsSource =
                            new ObservableCollection<MemberPluginGroupListApiOutListDto>(listApiOut.list);
                        return true;
                    }

                    return false;
                });

            executor.Execute();
            executor.OnWaitDone(() =>
            {
                // Only switches a collapsed panel to visible. A hidden or already visible panel is
                // left as it is.
                if (this.GroupListPanel.Visibility == Visibility.Collapsed)
                {
                    this.GroupListPanel.Visibility = Visibility.Visible;
                }
            });
        }

        public void queryData()
        {
            PluginCacheUtil.ClearPluginGroupListCache();
            DataLoadExecutor<MemberPluginGroupListApiInputDto, MemberPluginGroupListApiOutDto> executor = new DataLoadExecutor<MemberPluginGroupListApiInputDto, MemberPluginGroupListApiOutDto>(
                PluginCacheUtil.GetPluginGroupList,
                this.BakGroup,
                this.GroupListPanel,
                (listApiOut) =>
                {
                    // Unlike queryDataWithoutLoading, only null is rejected here: zero groups bind
                    // an empty collection and clear the list.
                    if (listApiOut.list != null)
                    {
                        this.GroupList.ItemsSource =
                            new ObservableCollection<MemberPluginGroupListApiOutListDto>(listApiOut.list);
                        return true;
                    }

                    return false;
                });

            executor.Execute();
            executor.OnWaitDone(() =>
            {
                if (this.GroupListPanel.Visibility == Visibility.Collapsed)
                {
                    this.GroupListPanel.Visibility = Visibility.Visible;
                }
            });
        }

        /// <summary>
        /// 保存插件分组
        /// </summary>
        private void BakGroup()
        {
            var apiInput = new MemberCdrCloudPluginGroupAddApiInputDto();
            // Trims the box text, so "  Tools " is sent as "Tools". A blank or null box sends an
            // empty name rather than stopping.
            apiInput.addGroupName = this.GroupNameBox.Text != null && this.GroupNameBox.Text.Trim().Length > 0
                ? this.GroupNameBox.Text.Trim()
                : "";

            FrmLoading.Loading(true);
            // Synchronous call; the loading indicator is switched on before it and off after it
            // returns.
            var resultStr = MemberClient.AddCdrCloudPluginGroup(apiInput);
            FrmLoading.Loading(false);

            var resultCode = resultStr.GetString("braderenResCode");
            if (resultCode != "200")
            {
                var reason = resultStr.GetString("braderenResMsg");
                // The server message goes through T with a format template before it is shown.
                reason = reason
                    .T("鍔犺浇鎻掍欢鍒嗙粍澶辫触,鍘熷洜: {0}|,C8,C7-|DX9poD0=,jkJvFyw=|XaCTXyw=");
                MessageBoxX.Show(reason);
                return;
            }

            // Reloads only after a successful add; on failure the list is left untouched.
            queryDataWithoutLoading();
        }

        /// <summary>
        /// 修改插件分组
        /// </summary>
        /// <param name="group"></param>
        private void modifyGroup(MemberCdrCloudPluginGroupDto group)
        {
            var apiInput = new MemberCdrCloudPluginGroupModifyApiInputDto();
            apiInput.modGroupName = this.GroupNameBox.Text != null && this.GroupNameBox.Text.Trim().Length > 0 ? this.GroupNameBox.Text.Trim() : "";
            apiInput.groupId = group.groupId;

            FrmLoading.Loading(true);
            var resultStr = MemberClient.UpdateCdrCloudPluginGroup(apiInput);
            FrmLoading.Loading(false);

            var resultCode = resultStr.GetString("braderenResCode");
            if (resultCode != "200")
            {
                var reason = resultStr.GetString("braderenResMsg");
                reason = reason
                    .T("鍔犺浇鎻掍欢鍒嗙粍澶辫触,鍘熷洜: {0}|,C8,C7-|DX9poD0=,jkJvFyw=|XaCTXyw=");
                MessageBoxX.Show(reason);
                return;
            }

            // Keeps the old name so the method can later decide whether the rename changed
            // anything.
            var groupNameBak = group.groupName;
            var groupName = this.GroupNameBox.Text != null && this.GroupNameBox.Text.Trim().Length > 0 ? this.GroupNameBox.Text.Trim() : "";

            // Updates the caller's group object in place, so any holder of that reference sees the
            // new name.
            group.groupName = groupName;

            queryDataWithoutLoading();

            // Trimmed names are compared, so saving "Tools" as " Tools " changes nothing and
            // raises no callback.
            if (groupNameBak != groupName)
            {
                if (this.propertyHasChanged != null)
                {
                    this.propertyHasChanged(group);
                }
            }
        }
    }
}
