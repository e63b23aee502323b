using System.Windows.Media;

namespace CdrCloudPlugin
{
    /// <summary>
    /// 颜色常量
    /// </summary>
    public class CcpColorConstant
    {
        public static readonly Brush WHITE = Brushes.White;
    }
}
