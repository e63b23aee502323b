/*
 * Settings window organised into general, editor, shortcut, advanced, update and about sections.
 * Each section has a navigation button paired with a Rectangle indicator. It carries theme,
 * colour, language, path, unit, cache, proxy, log, hotkey and update controls. It keeps toolbar
 * stage settings, two prefab toolbar flags, the current splash target and a tooltip timer. A
 * dictionary maps strings to shortcut entries, and each entry bundles a shortcut icon DTO with the
 * image, hint text and show-icon button that display it.
 */
using AllaVel.CdrCloudPlugin.Sdk;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmSetting.xaml 的交互逻辑
    /// </summary>
    public class FrmSetting : Window
    {
        /// <summary>
        /// DispatcherTimer ticks on the UI dispatcher thread, so its handlers can touch controls
        /// directly.
        /// </summary>
        private DispatcherTimer tooltipTimer;
        private ToolbarStageSettings toolbarSettings;
        /// <summary>
        /// Both prefab toolbar flags default to true; isInitializing defaults to false.
        /// </summary>
        private bool isPrefabToolbarVisible = true;
        private bool isPrefabToolbarActive = true;
        private CdrSplashTarget currentSplashTarget;
        /// <summary>
        /// Readonly fixes only the dictionary reference; entries can still be added or removed.
        /// With the default string comparer, key lookups are ordinal and case-sensitive, so keys
        /// differing only in case are separate entries.
        /// </summary>
        private readonly Dictionary<string, ShortcutEntry> showIconButtonAndIconDefinitionMapping;
        private bool isInitializing;

        internal Button CloseButton;
        internal StackPanel GeneralPanel;
        internal StackPanel GeneralNavPanel;
        /// <summary>
        /// Each section pairs a Rectangle indicator with its nav button; the general pair sits
        /// inside GeneralNavPanel and the editor pair inside EditorNavPanel.
        /// </summary>
        internal Rectangle GeneralNavIndicator;
        internal Button GeneralNavButton;
        internal StackPanel EditorNavPanel;
        internal Rectangle EditorNavIndicator;
        internal Button EditorNavButton;
        internal StackPanel EditorPanel;
        internal Rectangle ShortcutNavIndicator;
        internal Button ShortcutNavButton;
        internal StackPanel ShortcutPanel;
        internal Rectangle AdvancedNavIndicator;
        internal Button AdvancedNavButton;
        internal StackPanel AdvancedPanel;
        internal Rectangle UpdateNavIndicator;
        internal Button UpdateNavButton;
        internal StackPanel UpdatePanel;
        internal Rectangle AboutNavIndicator;
        internal Button AboutNavButton;
        internal Border ContentBorder;
        internal Button SaveButton;
        internal Grid SettingsGrid;
        internal Button ResetButton;
        internal Button BrowseButton;
        internal Button OpenFolderButton;
        internal Button ClearCacheButton;
        internal ComboBox LanguageCombo;
        internal CheckBox AutoStartCheckBox;
        internal Button CheckUpdateButton;
        internal Button ChangeLogButton;
        internal ComboBox ThemeCombo;
        internal WrapPanel ThemeWrapPanel;
        internal WrapPanel ColorWrapPanel;
        /// <summary>
        /// Light, Dark and System are the theme options, and Blue through Teal are the colour
        /// options next to them.
        /// </summary>
        internal RadioButton LightRadio;
        internal RadioButton DarkRadio;
        internal RadioButton SystemRadio;
        internal Image PreviewImage;
        internal Label PreviewLabel;
        internal RadioButton BlueRadio;
        internal RadioButton RedRadio;
        internal RadioButton GreenRadio;
        internal RadioButton OrangeRadio;
        internal RadioButton PurpleRadio;
        internal RadioButton GrayRadio;
        internal RadioButton TealRadio;
        internal Border ColorBorder;
        internal Button ApplyButton;
        internal Button CancelButton;
        internal ScrollViewer SettingsScrollViewer;
        internal CheckBox MinimizeToTrayCheckBox;
        internal ComboBox PrecisionCombo;
        internal TextBox PathBox;
        internal ComboBox UnitCombo;
        internal Grid AdvancedGrid;
        internal TextBox WidthBox;
        internal Grid ShortcutGrid;
        internal TextBox HeightBox;
        internal Grid CacheGrid;
        internal TextBox CacheSizeBox;
        internal Button ClearAllButton;
        internal Button ExportButton;
        internal Button ImportButton;
        internal Button ResetShortcutButton;
        internal ScrollViewer ShortcutScrollViewer;
        internal TextBlock ShortcutHintText;
        internal TextBox ShortcutBox;
        internal TextBlock ShortcutErrorText;
        internal CheckBox EnableHotkeyCheckBox;
        internal TextBox ProxyBox;
        internal Button TestProxyButton;
        internal Button DetectButton;
        internal Button LogButton;
        internal Border LogBorder;
        internal Button OpenLogButton;
        internal Label LogPathLabel;
        internal Button ClearLogButton;
        internal Border AboutBorder;
        internal Button AboutLinkButton;
        internal CheckBox ExperimentalCheckBox;
        internal CheckBox ShowNotifyCheckBox;
        internal CheckBox LaunchAtStartCheckBox;
        internal CheckBox DebugCheckBox;
        internal CheckBox TelemetryCheckBox;
        internal Border UpdateBorder;
        internal CheckBox AutoUpdateCheckBox;
        internal Label UpdateStatusLabel;
        internal Border FooterBorder;
        internal Button FeedbackButton;
        internal StackPanel FooterPanel;
        internal TextBlock VersionText;

        /// <summary>
        /// Private, nested and sealed. It bundles one shortcut icon DTO and a fixed icon path with
        /// the Image, TextBlock and Button that show it, so one dictionary entry carries both the
        /// data and its controls.
        /// </summary>
        private sealed class ShortcutEntry
        {
            private MemberShortcutIconDto shortcutIconDto;
            private string fixedIconPath;

            private Image iconImage;

            private TextBlock hintTextBlock;

            private Button showIconButton;
        }
    }
}
