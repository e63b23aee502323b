/*
 * Keeps a ListBoxItem together with the outer StackPanel, WrapPanel and inner StackPanel that
 * belong to it.
 */
using System.Windows.Controls;

internal class ItemPanels
{
    private ListBoxItem item;
    private StackPanel outerPanel;
    private WrapPanel wrapPanel;
    private StackPanel innerPanel;
}
