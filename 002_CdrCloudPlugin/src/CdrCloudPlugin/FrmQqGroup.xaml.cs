/*
 * Window with a join button and a named ScaleTransform for hover scaling, with no other state.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmQqGroup.xaml 的交互逻辑
    /// </summary>
    public class FrmQqGroup : Window
    {
        internal Button JoinButton;
        internal ScaleTransform HoverScale;
    }
}
