/*
 * FreeToolImageItem is a list entry that raises PropertyChanged. It keeps URLs, titles,
 * descriptions, a plugin code, a display order and a loaded BitmapImage. Strings start empty,
 * order starts at 0 and the border starts with the brush from PluginListLoader.
 * FreeToolImageListControl is a ScrollViewer that stacks one ImageItemView per item in outerPanel.
 * It keeps the views in item2view, an ordered copy in sortedItems, the bound ObservableCollection
 * and a version counter. Each ImageItemView is disposable and holds its item, a TextBlock, a
 * Border and its change handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace CdrCloudPlugin
{
    /// <summary>
    /// 二次开发图片动态更新列表项
    /// </summary>
    public sealed partial class FreeToolImageItem : INotifyPropertyChanged
    {
        private string imageUrl = "";
        private string imageClickUrl = "";
        private Brush borderColor = PluginListLoader.Brushes_DimGray(false);
        private string subTitle = "";
        private string pluginDescribe = "";
        private string memberPluginCode = "";
        private long displayOrder = 0;
        private string bottomDescibe = "";
        private BitmapImage image;

        public event PropertyChangedEventHandler PropertyChanged;

    }

    /// <summary>
    /// 二次开发图片动态更新列表控件
    /// </summary>

    public sealed partial class FreeToolImageListControl : ScrollViewer
    {
        private static readonly Brush SubTitleForeground;
        private static readonly Brush BorderForegroundStrong;
        private static readonly Brush DescribeFontColor;
        private static readonly Brush BorderFloatLine;
        private static readonly Brush BorderFloatFont;
        private readonly StackPanel outerPanel;
        /// <summary>
        /// One view per item, keyed by the item object itself.
        /// </summary>
        private readonly Dictionary<FreeToolImageItem, ImageItemView> item2view = new Dictionary<FreeToolImageItem, ImageItemView>();
        private readonly List<FreeToolImageItem> sortedItems = new List<FreeToolImageItem>();

        private ObservableCollection<FreeToolImageItem> imageList;
        private int version;

        private sealed partial class ImageItemView : IDisposable
        {
            private readonly FreeToolImageItem item;
            private readonly TextBlock subText;
            /// <summary>
            /// Keeping the delegate in a field lets the same instance be unsubscribed later; a new
            /// lambda would not match it.
            /// </summary>
            private readonly PropertyChangedEventHandler handler;
            private Border child;
        }
    }
}
