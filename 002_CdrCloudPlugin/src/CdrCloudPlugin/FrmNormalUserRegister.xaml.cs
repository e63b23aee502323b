/*
 * Registration window for a normal user account. It keeps what the user typed in separate string
 * buffers beside the form controls. The password field has a PasswordBox, a plain TextBox and a
 * toggle button whose icon switches between two shared eye images.
 */
using AllaVel.CdrCloudPlugin.Sdk;
using NLog;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmNormalUserRegister.xaml 的交互逻辑
    /// </summary>
    public class FrmNormalUserRegister : Window
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Every buffer starts as an empty string rather than null, and each belongs to one window
        /// instance.
        /// </summary>
        private string accountBuffer = "";
        private string emailBuffer = "";
        private string captchaBuffer = "";
        private string passwordBuffer = "";
        private string invitingCodeBuffer = "";
        private string inviterBuffer = "";

        /// <summary>
        /// Static, so both eye images are shared by every instance of this window and stay null
        /// until something assigns them.
        /// </summary>
        private static BitmapImage eyeOpenImage = null;
        private static BitmapImage eyeCloseImage = null;

        internal Button RegisterButton;
        internal StackPanel FormPanel;
        internal TextBox UserNameBox;
        internal TextBox EmailBox;
        internal Button SendCodeButton;
        internal TextBox CodeBox;
        internal Border CodeBorder;
        internal TextBox NickNameBox;
        internal Border NickNameBorder;
        internal PasswordBox PasswordInput;
        internal Button ShowPasswordButton;
        internal Image ShowPasswordIcon;
        internal TextBox ReferrerBox;
        internal Button TermsButton;
        internal CheckBox AgreeCheckBox;
        internal Button TermsLinkButton;
        internal ScrollViewer TermsScrollViewer;
        internal TextBlock TermsText;
        internal Label ErrorLabel;
    }
}
