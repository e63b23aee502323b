/*
 * Search window for plugins. It keeps a reference to the host drawing application's automation
 * object and the previous search text. It also has static placeholder icons for loading and error
 * states, beside the result, history, empty and load-more controls.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using AllaVel.CdrCloudPlugin.Sdk;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmSearch.xaml 的交互逻辑
    /// </summary>
    public class FrmSearch : Window
    {
        private Corel.Interop.VGCore.Application CorelApp;
        /// <summary>
        /// Starts as an empty string, not null.
        /// </summary>
        private string previousSearchText = "";
        /// <summary>
        /// Static, so one pair of placeholder icons is shared by all FrmSearch windows; both start
        /// null.
        /// </summary>
        private static BitmapImage placeholderLoadingIcon = null;
        private static BitmapImage placeholderErrorIcon = null;

        internal Button BackButton;
        internal Image LogoImage;
        internal StackPanel HeaderPanel;
        internal Border SearchBorder;
        internal Button SearchButton;
        internal Image ClearImage;
        internal TextBox SearchBox;
        internal StackPanel ResultPanel;
        internal Button ClearButton;
        internal ScrollViewer ResultScrollViewer;
        internal WrapPanel ResultWrapPanel;
        internal StackPanel EmptyPanel;
        internal Label EmptyLabel;
        internal Button LoadMoreButton;
        internal StackPanel FooterPanel;
        internal ListBox HistoryListBox;
    }
}
