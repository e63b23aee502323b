/*
 * Account retrieval window with phone, code and email inputs, a result panel and text box for the
 * outcome, and three string buffers for what the user entered.
 */
using AllaVel.CdrCloudPlugin.Sdk;
using NLog;
using System.Windows;
using System.Windows.Controls;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmRetrieveAccount.xaml 的交互逻辑
    /// </summary>
    public class FrmRetrieveAccount : Window
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The buffers start as empty strings, not null, and belong to one window instance.
        /// </summary>
        private string accountBuffer = "";
        private string emailBuffer = "";
        private string captchaBuffer = "";

        internal Button BackButton;
        internal StackPanel MainPanel;
        internal TextBox PhoneBox;
        internal Button GetCodeButton;
        internal TextBox CodeBox;
        internal TextBox EmailBox;
        internal StackPanel ResultPanel;
        internal TextBox ResultBox;
        internal Button SubmitButton;
        internal ScrollViewer ContentScrollViewer;
        internal TextBlock DescriptionText;
        internal Label HintLabel;
    }
}
