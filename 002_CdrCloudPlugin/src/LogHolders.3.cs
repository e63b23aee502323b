using NLog;

internal class ReportLogHolder
{
    /// <summary>
    /// Static readonly with no initializer, so it stays null unless a static constructor assigns
    /// it.
    /// </summary>
    private static readonly Logger Logger;
}

internal class ExportLogHolder
{
    private static readonly Logger Logger;
    private static string _currentValue;
}

internal class ImportLogHolder
{
    private static readonly Logger Logger;
}

internal class SyncLogHolder
{
    private static readonly Logger Logger;
}

internal class GeneralLogHolder
{
    private static readonly Logger Logger;
}

internal class CacheLogHolder
{
    private static readonly Logger Logger;
}

internal class PrintLogHolder
{
    private static readonly Logger Logger;
}
