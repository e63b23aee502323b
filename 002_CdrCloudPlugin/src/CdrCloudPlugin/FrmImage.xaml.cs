/*
 * Part of a WPF window class that holds two string fields, shared with any other parts of the same
 * partial class. The using aliases pick the WPF Application, CheckBox and Clipboard over the
 * Windows Forms types of the same name, and Forms gives a short prefix for the rest.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using AllaVel.CdrCloudPlugin.Sdk;
using Application = System.Windows.Application;
using CheckBox = System.Windows.Controls.CheckBox;
using Clipboard = System.Windows.Clipboard;
using Forms = System.Windows.Forms;
using MediaPlayer = System.Windows.Media.MediaPlayer;
using Newtonsoft.Json;
using NLog;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmImage.xaml 的交互逻辑
    /// </summary>
    public partial class FrmImage : Window
    {
        private string originalString;
        private string value2;
    }
}
