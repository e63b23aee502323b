using AllaVel.CdrCloudPlugin.Sdk;
using Microsoft.Win32;
using NLog;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmMemberProfile.xaml 的交互逻辑
    /// </summary>
    public partial class FrmMemberProfile : Window
    {
        /// <summary>
        /// 用于 init 省赋值
        /// </summary>
        private string pidInit = "";
        /// <summary>
        /// 用于 init 市赋值
        /// </summary>
        private string cidInit = "";
        /// <summary>
        /// 省市区数据
        /// </summary>
        List<MemberCcpRegionDto> dataSource = new List<MemberCcpRegionDto> { };
        /// <summary>
        /// 防抖
        /// </summary>
        bool isClose = false;
        /// <summary>
        /// 更新成功之后的调用方法
        /// </summary>
        Action<MemberCcpProfileDto> actionProfileEvent = null;
    }
}
