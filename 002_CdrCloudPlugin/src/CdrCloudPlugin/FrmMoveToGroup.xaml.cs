/*
 * Window state for moving plugin items into a group. It keeps the items being moved and the full
 * list of groups, which the group list box and the confirm and cancel buttons work with.
 */
using AllaVel.CdrCloudPlugin.Sdk;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmMoveToGroup.xaml 的交互逻辑
    /// </summary>
    public class FrmMoveToGroup : Window
    {
        private List<MemberCdrCloudPlugin> pluginItems;
        private List<MemberCdrCloudPluginGroupDto> allGroups;

        internal StackPanel MainPanel;
        internal Button ConfirmButton;
        internal Label TitleLabel;
        internal ListBox GroupListBox;
        internal Button CancelButton;
    }
}
