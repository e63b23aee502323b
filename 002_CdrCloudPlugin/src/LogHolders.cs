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
