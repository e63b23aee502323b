/*
 * State for the notice shown when a local install fails: a bool callback that opens the setup
 * link, null until assigned, and a close flag.
 */
using System;
using System.Windows;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmGatewayError.xaml 本地安装失败弹出框
    /// </summary>
    public partial class FrmGatewayError : Window
    {
        /// <summary>
        /// 安装打开链接
        /// </summary>
        Func<bool, bool> OpenSetupUrlEvent = null;
        bool isClose = false;
    }
}
