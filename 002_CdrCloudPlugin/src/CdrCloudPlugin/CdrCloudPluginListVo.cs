/*
 * Flat row model for one list entry. It carries plugin data from the imported plugin DTO
 * namespaces together with display state: widths, brushes, visibilities, texts and flags. Every
 * member is a plain auto-property with no change notification, so a binding shows a new value only
 * after the item is bound again. Value-type members start at zero, false or Visible; reference
 * members start null.
 */
using System.Windows;
using System.Windows.Media;

namespace CdrCloudPlugin
{
    /// <summary>
    /// 插件列表适配
    /// </summary>
    public class CdrCloudPluginListVo
    {
        public long pluginId { get; set; }

        /// <summary>
        /// A second long identifier, separate from pluginId. Both default to 0 when unset.
        /// </summary>
        public long customPluginId { get; set; }

        public string pluginName { get; set; }

        public string pluginCode { get; set; }

        public string memberPluginCode { get; set; }

        public string groupName { get; set; }

        public string pluginDescribe { get; set; }

        public string pushVersion { get; set; }

        public string fixVersion { get; set; }

        public string plugVer { get; set; }

        public int pluginType { get; set; }

        public string versions { get; set; }

        public string updateTime { get; set; }

        public string createTime { get; set; }

        public double nameWidth { get; set; }

        public double describeWidth { get; set; }

        public double iconWidth { get; set; }

        public double iconHeight { get; set; }

        public double itemWidth { get; set; }

        public double itemHeight { get; set; }

        public double buttonWidth { get; set; }

        /// <summary>
        /// Holds a double, unlike the bool isPluginNameLengthOverLimit further down. The two are
        /// independent, and neither is derived from the other here.
        /// </summary>
        public double isPluginNameLengthOverLimitWidth { get; set; }

        public long memberId { get; set; }

        public long autoSaveTime { get; set; }

        public long downloadCount { get; set; }

        public string account { get; set; }

        public bool isAd { get; set; }

        public long favoriteCount { get; set; }

        public string adUrl { get; set; }

        public bool isWebViewAllowed { get; set; }

        /// <summary>
        /// Nullable: null is a third value beside true and false, and code that reads it must
        /// handle all three.
        /// </summary>
        public bool? isFavorite { get; set; }

        public bool? isInstalled { get; set; }

        public string cdrWebUrl { get; set; }

        public string cdrWebUrlTemp { get; set; }

        public string feedbackUrl { get; set; }

        public string feedbackPluginCode { get; set; }

        public double score { get; set; }

        public int status { get; set; }

        public bool isAutoSave { get; set; }

        public bool noPopUp { get; set; }

        public string statusCn { get; set; }

        public string statusBtn { get; set; }

        /// <summary>
        /// Visibility is stored directly, so callers set Visible or Collapsed themselves instead of
        /// relying on a converter.
        /// </summary>
        public Visibility isFavoriteImgVisibility { get; set; }

        public Visibility installVisibility { get; set; }

        public Visibility updateVisibility { get; set; }

        /// <summary>
        /// The favourite icon's colour and status are kept as strings, not as brushes or enums.
        /// </summary>
        public string isFavoriteImgColor { get; set; }

        public string isFavoriteImgStatus { get; set; }

        public string pluginDisplayName { get; set; }

        public string gxIcon { get; set; }

        public string statusInColor { get; set; }

        public string feedbackIndex { get; set; }

        public string clientVersion { get; set; }

        public string minCdrVersion { get; set; }

        public string im { get; set; }

        public string iconUrl { get; set; }

        /// <summary>
        /// loadingVisibility and isLoading are separate; setting one does not change the other.
        /// </summary>
        public Visibility loadingVisibility { get; set; }

        public bool isLoading { get; set; }

        public bool isListAreaBorderShow { get; set; }

        public bool justInstalled { get; set; }

        public bool isPluginNameLengthOverLimit { get; set; }

        public bool isPluginDescribeLengthOverLimit { get; set; }

        public bool isSelected { get; set; }

        /// <summary>
        /// Brush properties hold references, so assigning one SolidColorBrush to many items shares
        /// a single instance.
        /// </summary>
        public SolidColorBrush nameForeground { get; set; }

        public string tagText { get; set; }

        public string versionText { get; set; }

        public Visibility tagVisibility { get; set; }

        public bool isHovered { get; set; }

        public SolidColorBrush borderBrush { get; set; }

        public SolidColorBrush background { get; set; }

        public string tipText { get; set; }

        public SolidColorBrush tipForeground { get; set; }

        public Visibility tipVisibility { get; set; }

        public bool isEnabled { get; set; }

        public bool isChecked { get; set; }
    }
}
