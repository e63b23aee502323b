/*
 * Dialog for moving a plugin into a group. It holds the plugin and a callback, null until
 * assigned, that takes a list of plugins and returns an object.
 */
using AllaVel.CdrCloudPlugin.Sdk;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace CdrCloudPlugin
{
    public partial class FrmMoveTo : Window
    {
        MemberCdrCloudPlugin pluginCom;
        /// <summary>
        /// 移动到组 的回调
        /// </summary>
        Func<List<MemberCdrCloudPlugin>, object> moveToCallback = null;
    }
}
