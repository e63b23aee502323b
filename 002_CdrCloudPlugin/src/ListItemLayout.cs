using System.Windows.Controls;

internal class ListItemLayout
{
    /// <summary>
    /// A WPF element has one parent, so items cannot share these controls.
    /// </summary>
    private ListBoxItem item;
    private StackPanel outerPanel;
    private WrapPanel wrapPanel;
    private StackPanel innerPanel;
}
