/*
 * Keeps the GongSolutions.Wpf.DragDrop assembly name as a constant beside a static NLog logger.
 */
using NLog;

internal class DragDropConfig
{
    private const string DragDropAssembly = "GongSolutions.Wpf.DragDrop";
    private static readonly Logger logger;
}
