using NLog;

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
