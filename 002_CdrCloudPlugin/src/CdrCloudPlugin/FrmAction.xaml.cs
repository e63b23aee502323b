/*
 * Designer window state for custom plugin definitions: the loaded definition list, the definition
 * being edited, and the selected control, action and Border. It also keeps pointer state for
 * dragging, resizing and panning, modified and loading flags, a zoom factor and the last copied
 * control. All fields are private instance members, so each open designer keeps its own selection
 * and copied control.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LinearGradientBrush = System.Windows.Media.LinearGradientBrush;
using MediaColor = System.Windows.Media.Color;
using MediaBrushes = System.Windows.Media.Brushes;
using MediaImage = System.Windows.Controls.Image;
using MediaPoint = System.Windows.Point;
using MediaSize = System.Windows.Size;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmAction.xaml 的交互逻辑
    /// </summary>
    public partial class FrmAction : Window
    {
        /// <summary>
        /// Fixed step of 28; as a const, it is inlined wherever it is used.
        /// </summary>
        private const double GridStep = 28d;
        private List<CcpCustomPluginDefinition> definitions;
        private CcpCustomPluginDefinition currentDefinition;
        private CcpCustomPluginControlDefinition selectedControl;
        private CcpCustomPluginActionDefinition selectedAction;
        private Border selectedBorder;
        private MediaPoint dragStartPoint;
        private bool isDragging;
        private bool isResizing;
        private bool isPanning;
        private MediaPoint panStartPoint;
        private bool isModified;
        private bool isLoading;
        private double zoom;
        private CcpCustomPluginControlDefinition copiedControl;
    }
}
