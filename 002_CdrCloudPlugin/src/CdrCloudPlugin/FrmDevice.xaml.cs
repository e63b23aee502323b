/*
 * Window state for device records: a list of device value objects that starts empty, and a
 * delegate that takes a list of strings and returns a bool.
 */
using AllaVel.CdrCloudPlugin.Sdk;
using Microsoft.Win32;
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using ZXing;

namespace CdrCloudPlugin
{
    public partial class FrmDevice : Window
    {
        private List<MemberCcpDeviceVo> data = new List<MemberCcpDeviceVo> { };
        private Func<List<string>, bool> dlg;
    }
}
