/*
 * View state for editing plugin groups, exposed to WPF bindings through property change
 * notifications. It keeps the user's groups, the plugins of the selected group, and two
 * dictionaries that index plugin relations and group data by string key. groupMapCloud combines a
 * group id and a plugin id in its key, so one plugin that belongs to two groups has two entries.
 * It also holds the state of an advertisement carousel: its items panel, a shown index that starts
 * at 1, a count that starts at 0, and two timers. The top, previous and current group sit beside
 * the last clicked button and a text-drag flag.
 */
using AllaVel.CdrCloudPlugin.Sdk;
using Newtonsoft.Json;
using NLog;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Threading;
using static System.Net.Mime.MediaTypeNames;

namespace CdrCloudPlugin
{
    /// <summary>
    /// A WPF binding to this object refreshes only when PropertyChanged is raised with the
    /// property's name. A field changed without raising it leaves bound controls showing the old
    /// value.
    /// </summary>
    public class FrmEditGroupContext : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// This stays null until something subscribes, so it must be raised with a null check, as
        /// in PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name)).
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// 拥有的组数据
        /// </summary>
        List<MemberCdrCloudPluginGroupDto> serverListGroup = new List<MemberCdrCloudPluginGroupDto> { };
        /// <summary>
        /// 组内的插件
        /// </summary>
        List<MemberCdrCloudPlugin> listGroupCloudPlugin = new List<MemberCdrCloudPlugin> { };
        /// <summary>
        /// 轮播图
        /// </summary>
        ItemsControl advContextPanel;
        /// <summary>
        /// 轮播图展示
        /// </summary>
        int advIndex = 1;
        /// <summary>
        /// 轮播图计数
        /// </summary>
        int adMaxIndex = 0;
        /// <summary>
        /// 轮播图定时器
        /// </summary>
        DispatcherTimer advTimer;
        /// <summary>
        /// 置顶的组id
        /// </summary>
        string topGroupId = "";
        /// <summary>
        /// 上一个组id
        /// </summary>
        string lastGroupId = "";
        /// <summary>
        /// 最后拖选的插件
        /// </summary>
        Button lastPluginClick = null;
        /// <summary>
        /// 当前选中的组Dto
        /// </summary>
        MemberCdrCloudPluginGroupDto currentGroupDto = null;
        /// <summary>
        /// 绑定轮播图DOM的点击事件
        /// </summary>
        Button cEvent = null;
        /// <summary>
        /// 广告信息
        /// </summary>
        List<CdrCloudPluginListVo> listAdv = new List<CdrCloudPluginListVo> { };
        /// <summary>
        /// 防止广告轮播定时器重复执行
        /// </summary>
        DispatcherTimer timeoutBusiness;
        /// <summary>
        /// 用户是否有拖选文本的动作
        /// </summary>
        bool hasDrawText = false;
        /// <summary>
        /// 插件关系映射 组id&插件id -> 插件关系
        /// </summary>
        Dictionary<string, MemberCdrCloudPlugin> groupMapCloud = new Dictionary<string, MemberCdrCloudPlugin> { };
        /// <summary>
        /// 组内插件数据
        /// </summary>
        Dictionary<string, MemberCdrCloudPluginGroupDto> groupCloudPluginDto = new Dictionary<string, MemberCdrCloudPluginGroupDto> { };
    }
}
