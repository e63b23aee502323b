/*
 * Holds shared theme state: brushes for the disabled background and foreground, and two primary
 * light colours kept as hex strings.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Win32;

namespace CdrCloudPlugin;

public class CcpTheme
{
    private static SolidColorBrush disableBackground;
    private static SolidColorBrush disableForeground;
    private static string primaryLightHex;
    private static string primaryLightVariantHex;
}
