/*
 * Team user registration window with username, email, code, password and confirm, nickname, terms
 * and privacy controls. It has per-field string buffers and static eye icons for the password
 * toggle.
 */
using AllaVel.CdrCloudPlugin.Sdk;
using NLog;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmTeamUserRegister.xaml 的交互逻辑
    /// </summary>
    public class FrmTeamUserRegister : Window
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Static, unlike the other buffers, so the inviting code is shared by every instance and
        /// kept between windows for the process lifetime.
        /// </summary>
        private static string invitingCodeBuffer = "";

        /// <summary>
        /// Instance buffers start as empty strings, not null, and belong to one window.
        /// </summary>
        private string accountBuffer = "";
        private string emailBuffer = "";
        private string captchaBuffer = "";
        private string passwordBuffer = "";
        private string nicknameBuffer = "";

        /// <summary>
        /// Static images shared across instances; both start null.
        /// </summary>
        private static BitmapImage eyeOpenImage = null;
        private static BitmapImage eyeCloseImage = null;

        internal Button BackButton;
        internal StackPanel FormPanel;
        internal TextBox UserNameBox;
        internal TextBox EmailBox;
        internal Button SendCodeButton;
        internal TextBox CodeBox;
        internal Border CodeBorder;
        internal TextBox PasswordTextBox;
        internal Border PasswordBorder;
        internal PasswordBox PasswordInput;
        internal Button TogglePasswordButton;
        internal Image TogglePasswordIcon;
        internal TextBox ConfirmBox;
        internal Button ToggleConfirmButton;
        internal Button TermsButton;
        internal TextBox NickNameBox;
        internal Button PrivacyButton;
        internal Button RegisterButton;
        internal CheckBox AgreeCheckBox;
        internal Button CloseButton;
        internal ScrollViewer TermsScrollViewer;
        internal TextBlock TermsText;
        internal Label ErrorLabel;
    }
}
