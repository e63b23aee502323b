/*
 * Holds only a private static NLog logger shared by the class.
 */
using NLog;

internal class ModuleLogHost
{
    private static readonly Logger Logger;
}
