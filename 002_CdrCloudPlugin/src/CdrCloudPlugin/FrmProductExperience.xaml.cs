/*
 * Product experience window with a product grid, search box, description, submit and close
 * buttons. It also holds state for an email input: its placeholder text, selection start and a
 * composition flag.
 */
using AllaVel.CdrCloudPlugin.Sdk;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmProductExperience.xaml 的交互逻辑
    /// </summary>
    public class FrmProductExperience : Window
    {
        private readonly string emailPlaceholder;
        /// <summary>
        /// The selection start and composition flag default to 0 and false.
        /// </summary>
        private int emailSelectionStart;
        private bool isEmailCompositing;

        internal Button PrevButton;
        internal UniformGrid ProductGrid;
        internal WrapPanel ProductPanel;
        internal Label CountLabel;
        internal TextBox SearchBox;
        internal TextBlock DescriptionText;
        internal Button SubmitButton;
        internal Button CloseButton;
    }
}
