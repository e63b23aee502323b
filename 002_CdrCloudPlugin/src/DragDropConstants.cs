/// <summary>
/// Names the GongSolutions.Wpf.DragDrop assembly as a constant, next to a logger.
/// </summary>
internal class DragDropConstants
{
    private const string AssemblyName = "GongSolutions.Wpf.DragDrop";
    private static readonly NLog.Logger logger;
}
