using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace CdrCloudPlugin
{
    /// <summary>
    /// 窗体工具
    /// </summary>
    public class WpfWindowUtil
    {
        /// <summary>
        /// 在可视树中查找指定类型的所有子元素
        /// </summary>
        public static List<T> GetChildObjects<T>(DependencyObject parent, Type type) where T : DependencyObject
        {
            List<T> children = new List<T>();
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (child is T typed && type.IsInstanceOfType(child))
                {
                    children.Add(typed);
                }
                children.AddRange(GetChildObjects<T>(child, type));
            }
            return children;
        }
    }
}
