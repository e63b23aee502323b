using NLog;

/// <summary>
/// Each holder keeps its own logger, set only during type initialization.
/// </summary>
internal class LogHolderOne
{
    private static readonly NLog.Logger logger;
}

internal class LogHolderFive
{
    private static readonly NLog.Logger logger;
}

/// <summary>
/// Each holder keeps its own static readonly logger, fixed once the type is initialized.
/// </summary>
internal class ModuleLogHolder
{
    private static readonly NLog.Logger logger;
}

internal class LogHolder
{
    private static readonly NLog.Logger logger;
}

internal class ProgressLogHolder
{
    private static readonly NLog.Logger logger;
}

internal class ViewLogHolder
{
    private static readonly NLog.Logger logger;
}

internal class JobLogHolder
{
    private static readonly NLog.Logger logger;
}

internal class LogHolderB
{
    private static readonly NLog.Logger logger;
}

internal class LogHolderC
{
    private static readonly NLog.Logger logger;
}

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

/// <summary>
/// Each holder class has its own static logger, shared across all instances.
/// </summary>
internal class LogHolderTwo
{
    private static readonly Logger logger;
}

internal class LogHolderThree
{
    private static readonly Logger logger;
}

internal class LogHolderFour
{
    private static readonly Logger logger;
}
