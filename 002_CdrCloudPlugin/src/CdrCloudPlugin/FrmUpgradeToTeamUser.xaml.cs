/*
 * Upgrade-to-team window with a team name box, invite and submit buttons, a tip, and an agreement
 * check box with scrollable terms text. It also has an error label and keeps no state beyond its
 * controls and logger.
 */
using System.Windows;
using System.Windows.Controls;
using AllaVel.CdrCloudPlugin.Sdk;
using NLog;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmUpgradeToTeamUser.xaml 的交互逻辑
    /// </summary>
    public class FrmUpgradeToTeamUser : Window
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        internal Button BackButton;
        internal StackPanel FormPanel;
        internal Button SubmitButton;
        internal TextBox TeamNameBox;
        internal Button InviteButton;
        internal Label TipLabel;
        internal CheckBox AgreeCheckBox;
        internal Button TermsButton;
        internal ScrollViewer TermsScrollViewer;
        internal TextBlock TermsText;
        internal Label ErrorLabel;
    }
}
