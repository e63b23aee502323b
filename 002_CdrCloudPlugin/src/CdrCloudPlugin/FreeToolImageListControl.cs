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
using System.Collections.Specialized;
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
        private string bottomDescribe = "";
        private BitmapImage image;

        public event PropertyChangedEventHandler PropertyChanged;

        public string SubTitle
        {
            get { return subTitle; }
            set
            {
                subTitle = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SubTitle)));
            }
        }

        public Brush BorderColor
        {
            get { return borderColor; }
        }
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

        public FreeToolImageListControl()
        {
            outerPanel = new StackPanel();
            Content = outerPanel;
            VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
        }

        /// <summary>
        /// 绑定图片列表，列表增删时同步更新视图
        /// </summary>
        public void SetItems(ObservableCollection<FreeToolImageItem> items)
        {
            if (imageList != null)
            {
                imageList.CollectionChanged -= ImageList_CollectionChanged;
            }
            imageList = items;
            imageList.CollectionChanged += ImageList_CollectionChanged;
            RefreshViews();
        }

        private void ImageList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RefreshViews();
        }

        /// <summary>
        /// Disposes the views of removed items, creates views for new ones and lays them out in the
        /// collection's order, so an item keeps one view while it stays in the list.
        /// </summary>
        private void RefreshViews()
        {
            version++;
            foreach (FreeToolImageItem item in new List<FreeToolImageItem>(item2view.Keys))
            {
                if (!imageList.Contains(item))
                {
                    item2view[item].Dispose();
                    item2view.Remove(item);
                }
            }

            sortedItems.Clear();
            sortedItems.AddRange(imageList);
            outerPanel.Children.Clear();
            foreach (FreeToolImageItem item in sortedItems)
            {
                if (!item2view.TryGetValue(item, out ImageItemView view))
                {
                    view = new ImageItemView(item);
                    item2view[item] = view;
                }
                outerPanel.Children.Add(view.Child);
            }
        }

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

            public ImageItemView(FreeToolImageItem item)
            {
                this.item = item;
                subText = new TextBlock { Text = item.SubTitle };
                child = new Border { BorderBrush = item.BorderColor, BorderThickness = new Thickness(1), Child = subText };
                handler = (sender, e) => subText.Text = item.SubTitle;
                item.PropertyChanged += handler;
            }

            public Border Child
            {
                get { return child; }
            }

            public void Dispose()
            {
                item.PropertyChanged -= handler;
            }
        }
    }
}
