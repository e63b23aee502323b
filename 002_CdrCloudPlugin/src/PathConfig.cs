/*
 * Holds a static NLog logger and three static path strings, a root and two others.
 */
using NLog;

internal class PathConfig
{
    private static readonly Logger logger;
    private static string rootPath;
    private static string firstPath;
    private static string secondPath;
}
