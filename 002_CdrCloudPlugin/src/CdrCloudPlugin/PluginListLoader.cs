using System.Windows.Media;

namespace CdrCloudPlugin
{
    public static class PluginListLoader
    {
        /// <summary>
        /// 暗灰色画刷；clone 为 false 时返回共享的冻结画刷，为 true 时返回可修改的新画刷
        /// </summary>
        public static Brush Brushes_DimGray(bool clone)
        {
            return clone ? new SolidColorBrush(Colors.DimGray) : Brushes.DimGray;
        }
    }
}
