/*
 * Dialog for changing one plugin group. It holds the group record and a callback that receives the
 * group and returns a bool.
 */
using AllaVel.CdrCloudPlugin.Sdk;
using System;
using System.Windows;
using System.Windows.Controls;

namespace CdrCloudPlugin
{
    public partial class FrmModifyGroup : Window
    {
        MemberCdrCloudPluginGroupDto groupDto;
        Func<MemberCdrCloudPluginGroupDto, bool> modifyCallback;
    }
}
