using System.Windows;

namespace CdrCloudPlugin
{
    /// <summary>
    /// 通用工具
    /// </summary>
    public static class CommonUtil
    {
        /// <summary>
        /// 列表项的标识值：控件取其 Tag，获知来源取其 sourceCode
        /// </summary>
        public static string GetTagValue(object item)
        {
            if (item is FrameworkElement element)
            {
                return element.Tag?.ToString();
            }
            return (item as AcquisitionSource)?.sourceCode;
        }

        /// <summary>
        /// 当前时间戳（毫秒）
        /// </summary>
        public static long GetTimestamp()
        {
            return DateTimeUtil.CurrentTimeMillis();
        }
    }
}
