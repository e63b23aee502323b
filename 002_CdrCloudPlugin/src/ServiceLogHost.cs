/*
 * A single private static NLog logger serves this class.
 */
using NLog;

internal class ServiceLogHost
{
    private static readonly Logger Logger;
}
