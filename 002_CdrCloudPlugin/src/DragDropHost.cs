/// <summary>
/// Names the GongSolutions.Wpf.DragDrop assembly in a constant and keeps one static NLog logger.
/// </summary>
internal class DragDropHost
{
    private const string DragDropAssemblyName = "GongSolutions.Wpf.DragDrop";
    private static readonly NLog.Logger logger;
}
