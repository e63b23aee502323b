/*
 * A small notice window with one tip label and an OK button, and no other state.
 */
using AllaVel.CdrCloudPlugin.Sdk;
using System.Windows;
using System.Windows.Controls;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmNoSpaceTip.xaml 的交互逻辑
    /// </summary>
    public class FrmNoSpaceTip : Window
    {
        internal Label TipLabel;
        internal Button OkButton;
    }
}
