/*
 * Promotion window with a share button and a named ScaleTransform for hover scaling.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmPromoter.xaml 的交互逻辑
    /// </summary>
    public class FrmPromoter : Window
    {
        internal Button ShareButton;
        internal ScaleTransform HoverScale;
    }
}
