/*
 * Text organizer window with replace, split, join, trim and case modes and input and output boxes.
 * Options cover space trimming, blank-line removal, upper and lower case, numbering, prefix and
 * suffix, and find-and-replace with a regex option. It also shows counters and a status line.
 */
using System.Windows;
using System.Windows.Controls;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmTextOrganizerTool.xaml 的交互逻辑
    /// </summary>
    public class FrmTextOrganizerTool : Window
    {
        /// <summary>
        /// WPF RadioButtons in the same container or group name are mutually exclusive, so one mode
        /// is checked at a time.
        /// </summary>
        internal RadioButton ModeReplaceRadio;
        internal RadioButton ModeSplitRadio;
        internal RadioButton ModeJoinRadio;
        internal RadioButton ModeTrimRadio;
        internal RadioButton ModeCaseRadio;
        internal Grid OptionsGrid;
        internal TextBox InputBox;
        internal TextBox OutputBox;
        internal CheckBox TrimSpaceCheckBox;
        internal CheckBox RemoveBlankCheckBox;
        internal WrapPanel OptionsPanel;
        /// <summary>
        /// Upper and lower case are separate CheckBoxes, so both can be checked at once.
        /// </summary>
        internal CheckBox UpperCaseCheckBox;
        internal CheckBox LowerCaseCheckBox;
        internal WrapPanel CaseOptionsPanel;
        internal CheckBox NumberingCheckBox;
        internal Grid ReplaceGrid;
        internal TextBox FindBox;
        internal TextBox ReplaceBox;
        internal CheckBox RegexCheckBox;
        internal WrapPanel ReplaceOptionsPanel;
        internal TextBlock InputLabelText;
        internal TextBlock OutputLabelText;
        internal TextBlock CountText;
        internal TextBlock LineCountText;
        internal TextBlock CharCountText;
        internal TextBox PrefixBox;
        internal TextBox SuffixBox;
        internal TextBlock StatusText;
        internal Button ProcessButton;
    }
}
