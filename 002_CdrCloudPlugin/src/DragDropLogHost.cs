/*
 * Keeps a static NLog logger beside a drag-and-drop library's assembly name.
 */
using NLog;

internal class DragDropLogHost
{
    private const string DragDropAssemblyName = "GongSolutions.Wpf.DragDrop";
    private static readonly Logger Logger;
}
