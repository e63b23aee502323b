using System.Windows;

namespace CdrCloudPlugin
{
    /// <summary>
    /// 消息提示框
    /// </summary>
    public static class MessageBoxX
    {
        public static MessageBoxResult Show(string message)
        {
            return MessageBox.Show(message, XApp.PluginChz);
        }
    }
}
