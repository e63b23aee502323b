using System.Windows.Controls;

namespace CdrCloudPlugin
{
    /// <summary>
    /// 按钮工具
    /// </summary>
    public class WpfButtonUtil
    {
        /// <summary>
        /// 启用主按钮（白色文字）
        /// </summary>
        public static void EnablePrimaryButton(Button button)
        {
            button.IsEnabled = true;
            button.Foreground = CcpColorConstant.WHITE;
        }
    }
}
