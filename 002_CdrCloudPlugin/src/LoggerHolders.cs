/*
 * Each class keeps its own static NLog logger; because the field is static readonly, it can be
 * assigned only by a static initializer or static constructor. LoggerHolderAc also has a mutable
 * static string, and all users of that class share it.
 */
using NLog;

internal class LoggerHolderP
{
    private static readonly Logger logger;
}

internal class LoggerHolderR
{
    private static readonly Logger logger;
}

internal class LoggerHolderI
{
    private static readonly Logger logger;
}

internal class LoggerHolderAc
{
    private static readonly Logger logger;
    private static string text;
}

internal class ClcLoggerHolder
{
    private static readonly Logger logger;
}

internal class LoggerHolderS
{
    private static readonly Logger logger;
}

internal class LoggerHolderJ
{
    private static readonly Logger logger;
}

internal class LoggerHolderO
{
    private static readonly Logger logger;
}

internal class LoggerHolderA
{
    private static readonly Logger logger;
}
