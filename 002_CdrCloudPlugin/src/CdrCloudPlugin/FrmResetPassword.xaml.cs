/*
 * Password reset window with a phone box and code button. The new and confirm password fields each
 * have a PasswordBox, a plain TextBox and a toggle button with an eye icon. String buffers hold
 * the account, both passwords and a reset key.
 */
using AllaVel.CdrCloudPlugin.Sdk;
using NLog;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmResetPassword.xaml 的交互逻辑
    /// </summary>
    public class FrmResetPassword : Window
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// All buffers, including resetKey, start as empty strings rather than null.
        /// </summary>
        private string accountBuffer = "";
        private string newPasswordBuffer = "";
        private string confirmPasswordBuffer = "";
        private string resetKey = "";

        /// <summary>
        /// Static, so both eye images are shared by every instance and start null.
        /// </summary>
        private static BitmapImage eyeOpenImage = null;
        private static BitmapImage eyeCloseImage = null;

        internal Button BackButton;
        internal StackPanel FormPanel;
        internal TextBox PhoneBox;
        internal TextBox CodeBox;
        internal Button GetCodeButton;
        internal Border CodeBorder;
        internal TextBox NewPasswordBox;
        internal Border NewPasswordBorder;
        internal PasswordBox NewPasswordInput;
        internal Button ToggleNewButton;
        internal Image ToggleNewIcon;
        internal Border ConfirmBorder;
        internal TextBox ConfirmBox;
        internal Border ConfirmInputBorder;
        internal PasswordBox ConfirmPasswordInput;
        internal Button ToggleConfirmButton;
        internal Image ToggleConfirmIcon;
        internal Button SubmitButton;
        internal ScrollViewer ContentScrollViewer;
        internal TextBlock StatusText;
        internal Label HintLabel;
    }
}
