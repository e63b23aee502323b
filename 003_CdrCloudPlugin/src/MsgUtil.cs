using System.Windows;

namespace CdrCloudPlugin
{
    /// <summary>
    /// 消息提示框
    /// </summary>
    public class MsgUtil
    {
        public static void Info(string message)
        {
            MessageBox.Show(message, "提示", MessageBoxButton.OK, MessageBoxImage.Information);
        }

        public static void Error(string message)
        {
            MessageBox.Show(message, "错误", MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
