/*
 * QR code generator window. Content, size, error level, format, margin and colour inputs feed a
 * preview image. It keeps a dispatcher timer for throttling, the original logo bitmap and a loaded
 * flag.
 */
using AllaVel.CdrCloudPlugin.Sdk;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmQrCodeTool.xaml 的交互逻辑
    /// </summary>
    public class FrmQrCodeTool : Window
    {
        /// <summary>
        /// Readonly, so the throttle timer reference cannot be replaced after construction.
        /// </summary>
        private readonly DispatcherTimer throttleTimer;
        /// <summary>
        /// A System.Drawing.Bitmap holds GDI+ resources that Dispose frees; garbage collection
        /// alone does not release them promptly.
        /// </summary>
        private Bitmap originalLogoImage;
        private bool isLoaded = false;

        internal TextBox ContentBox;
        internal TextBox SizeBox;
        internal ComboBox ErrorLevelCombo;
        internal ComboBox FormatCombo;
        internal TextBox MarginBox;
        internal TextBox ForegroundBox;
        internal TextBox BackgroundBox;
        internal TextBlock StatusText;
        /// <summary>
        /// Fully qualified because System.Drawing is also imported and defines its own Image type.
        /// </summary>
        internal System.Windows.Controls.Image PreviewImage;
        internal Button GenerateButton;
    }
}
