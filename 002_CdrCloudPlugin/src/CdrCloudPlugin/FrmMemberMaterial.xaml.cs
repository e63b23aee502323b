/*
 * Window for material records. It keeps the fetched materials in a list that starts empty.
 */
using AllaVel.CdrCloudPlugin.Sdk;
using NLog;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmMemberMaterial.xaml 的交互逻辑
    /// </summary>
    public partial class FrmMemberMaterial : Window
    {
        private List<MemberMaterialDto> materials = new List<MemberMaterialDto>();
    }
}
