/*
 * Batch renewal window for plugins. It lists renewable plugins with search, price-range, paging,
 * select-all, clear and refresh controls. It also tracks icon file paths and an upload file path,
 * and keeps a check timer and a static price mapping.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Web;
using AllaVel.CdrCloudPlugin.Sdk;
using NLog;
using Newtonsoft.Json;

namespace CdrCloudPlugin
{
    public class FrmRenewPlugin : Window
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Starts as an empty list, and the upload path as an empty string, so neither is null
        /// before use.
        /// </summary>
        private List<string> iconFilePaths = new List<string>();
        private string uploadPluginFilePath = "";
        /// <summary>
        /// Starts null, unlike iconFilePaths, which starts empty.
        /// </summary>
        private List<CdrCloudPluginListVo> renewPluginList = null;
        private DispatcherTimer checkTimer;
        /// <summary>
        /// Public and static: one string-to-string mapping shared by all instances and reachable
        /// from other classes, so its entries outlive any single window.
        /// </summary>
        public static Dictionary<string, string> checkedPriceMapping = new Dictionary<string, string>();

        internal StackPanel MainPanel;
        internal Button BackButton;
        internal StackPanel HeaderPanel;
        /// <summary>
        /// Fully qualified because System.Drawing.Image is also in scope.
        /// </summary>
        internal System.Windows.Controls.Image LogoImage;
        internal Button SelectAllButton;
        internal Button ClearButton;
        internal Button RefreshButton;
        internal StackPanel SearchPanel;
        internal TextBox SearchBox;
        internal TextBox MinPriceBox;
        internal TextBox MaxPriceBox;
        internal Button SearchButton;
        internal StackPanel FilterPanel;
        internal WrapPanel PluginPanel;
        internal CheckBox AutoRenewCheckBox;
        internal Label CountLabel;
        internal Button PrevPageButton;
        internal Button NextPageButton;
        internal Button RenewButton;
        internal System.Windows.Controls.Image EmptyImage;
        internal System.Windows.Controls.Image LoadingImage;
    }
}
