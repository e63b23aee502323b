/*
 * Groups one ListBoxItem with a header StackPanel, a WrapPanel and a footer StackPanel.
 */
using System.Windows.Controls;

internal class ListItemPanels
{
    private ListBoxItem item;
    private StackPanel headerPanel;
    private WrapPanel wrapPanel;
    private StackPanel footerPanel;
}
