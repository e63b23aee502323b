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
