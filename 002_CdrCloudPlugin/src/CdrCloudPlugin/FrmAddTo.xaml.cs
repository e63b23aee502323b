/*
 * Window state for choosing a target: the selected folder and target buttons, the selected path, a
 * creating flag and a string-to-string folder map.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmAddTo.xaml 的交互逻辑
    /// </summary>
    public partial class FrmAddTo : Window
    {
        private Button selectedFolderButton;
        private Button selectedTargetButton;
        private string selectedPath;
        private bool isCreating;
        private Dictionary<string, string> folderMap;
    }
}
