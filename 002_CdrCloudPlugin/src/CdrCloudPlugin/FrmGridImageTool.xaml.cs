/*
 * Window for a grid image tool that keeps one BitmapSource as its preview, null until assigned.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using AllaVel.CdrCloudPlugin.Sdk;
using NLog;

namespace CdrCloudPlugin
{
    public partial class FrmGridImageTool : Window
    {
        private BitmapSource previewSource;
    }
}
