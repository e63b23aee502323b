/*
 * Holds one System.Threading.Timer, a lock object and a file path.
 */
using System.Threading;

internal static class TimerHolder
{
    private static readonly object syncRoot;
    private static readonly string filePath;
    private static Timer timer;
}
